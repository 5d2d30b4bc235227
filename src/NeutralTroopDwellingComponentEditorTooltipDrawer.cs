/*
 * Registers a drawer for NeutralTroopDwellingComponent that overrides nothing and relies on
 * inherited behaviour.
 */
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(NeutralTroopDwellingComponent))]
    [Preserve]
    public class NeutralTroopDwellingComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
    }
}
