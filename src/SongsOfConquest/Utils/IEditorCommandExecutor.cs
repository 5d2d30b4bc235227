using System;

namespace SongsOfConquest.Utils
{
    /// <summary>
    /// Runs editor commands and keeps their undo and redo history.
    /// </summary>
    public interface IEditorCommandExecutor
    {
        /// <summary>
        /// Raised after a command has run, been undone or been redone.
        /// </summary>
        event Action OnCommandExecuted;

        void Execute(IEditorCommand command);
        void Undo();
        void Redo();

        /// <summary>
        /// Forgets the whole history.
        /// </summary>
        void Clear();
    }
}
