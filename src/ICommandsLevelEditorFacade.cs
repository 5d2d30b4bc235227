/*
 * Editor command entry point that executes commands, undoes and redoes them, and clears.
 */
using SongsOfConquest.Utils;

namespace SongsOfConquest.LevelEditor
{
    public interface ICommandsLevelEditorFacade
    {
        void Undo();
        void Redo();
        void ExecuteCommand(IEditorCommand command);
        void Clear();
    }
}
