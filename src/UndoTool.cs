/*
 * Makes undo a one-shot tool: entering it undoes one step of the facade's command history and at
 * once returns the toolbox to the previous tool.
 */
namespace SongsOfConquest.LevelEditor
{
    public class UndoTool : AbstractTool, IUndoTool
    {
        private ILevelEditorFacade _facade;
        private IToolbox _toolbox;

        public override bool AllowChangingTool => false;
        
        public UndoTool(ILevelEditorFacade facade, IToolbox toolbox)
        {
            _facade = facade;
            _toolbox = toolbox;
        }

        protected override void HandleEnter()
        {
            _facade.Commands.Undo();
            
            _toolbox.ChangeToPreviousTool();
        }
    }
}
