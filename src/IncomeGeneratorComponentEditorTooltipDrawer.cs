/*
 * Registers a drawer for IncomeGeneratorComponent that overrides nothing, so its tooltip comes
 * entirely from the inherited AbstractMapEntityEditorTooltipDrawer behaviour.
 */
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(IncomeGeneratorComponent))]
    [Preserve]
    public class IncomeGeneratorComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
    }
}
