/*
 * Feeds the base static map cache with the editor's current map and with whether the editor is in
 * battle context. Both values are read from the facade on each access, and the base is constructed
 * with a zero offset.
 */
using Fennelia.Cartography;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Map.Cache;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorStaticMapCache : AbstractStaticMapCache
    {
        private ILevelEditorFacade _facade;

        public LevelEditorStaticMapCache(ICartographyManifest manifest, ILevelEditorFacade facade, ICartographyConverter converter)
            : base(manifest, Vector2Int.zero, converter)
        {
            _facade = facade;
        }
        
        protected override MapFormat Map => _facade.Serialization.GetMap();
        protected override bool IsBattle => _facade.CurrentContext == ContextIdentifier.Battle;
    }
}
