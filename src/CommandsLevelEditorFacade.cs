/*
 * Forwards undo, redo, command execution and history clearing to the injected editor command
 * executor. Each method makes exactly one call to the executor and adds no logic of its own.
 */
using SongsOfConquest.Utils;

namespace SongsOfConquest.LevelEditor
{
    public class CommandsLevelEditorFacade : ICommandsLevelEditorFacade
    {
        private IEditorCommandExecutor _commandExecutor;

        public CommandsLevelEditorFacade(IEditorCommandExecutor commandExecutor)
        {
            _commandExecutor = commandExecutor;
        }
        
        public void Undo()
        {
            _commandExecutor.Undo();
        }

        public void Redo()
        {
            _commandExecutor.Redo();
        }

        public void ExecuteCommand(IEditorCommand command)
        {
            _commandExecutor.Execute(command);
        }
        
        public void Clear()
        {
            _commandExecutor.Clear();
        }
    }
}
