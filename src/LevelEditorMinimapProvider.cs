/*
 * Feeds the minimap from the level editor. Initialize subscribes to the cartography rebuild and
 * update events, and each event raises OnMapChanged until Dispose unsubscribes.
 */
using System;
using Fennelia.Cartography;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorMinimapProvider : Minimap.IMinimapProvider, IInitializable, IDisposable
    {
        private ICartographyFacade _cartography;
        private ILevelEditorFacade _facade;

        public LevelEditorMinimapProvider(ICartographyFacade cartography, ILevelEditorFacade facade)
        {
            _cartography = cartography;
            _facade = facade;
        }
        
        /// <summary>
        /// Must be paired with Dispose so that the handlers are removed.
        /// </summary>
        public void Initialize()
        {
            _cartography.OnRebuilt += UpdateMinimap;
            _cartography.OnUpdated += UpdateMinimap;
        }

        public void Dispose()
        {
            _cartography.OnRebuilt -= UpdateMinimap;
            _cartography.OnUpdated -= UpdateMinimap;
        }

        public Action OnMapChanged { get; set; }
        /// <summary>
        /// Renders a new minimap on every read; no static base texture is provided.
        /// </summary>
        public Texture2D RealtimeBaseTexture => _facade.Render.GenerateMinimap();
        public Texture2D BaseTexture => null;

        private void UpdateMinimap()
        {
            OnMapChanged?.Invoke();
        }

    }
}
