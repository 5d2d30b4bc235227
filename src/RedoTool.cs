/*
 * Makes redo a one-shot tool: entering it redoes one step of the facade's command history and at
 * once returns the toolbox to the previous tool.
 */
namespace SongsOfConquest.LevelEditor
{
    public class RedoTool : AbstractTool, IRedoTool
    {
        private ILevelEditorFacade _facade;
        private IToolbox _toolbox;

        public override bool AllowChangingTool => false;

        public RedoTool(ILevelEditorFacade facade, IToolbox toolbox)
        {
            _facade = facade;
            _toolbox = toolbox;
        }

        protected override void HandleEnter()
        {
            _facade.Commands.Redo();

            _toolbox.ChangeToPreviousTool();
        }
    }
}
