using System;
using System.Collections.Generic;

namespace SongsOfConquest.Utils
{
    /// <summary>
    /// Undo and redo stacks of executed commands. Executing a new command drops the redo stack,
    /// so redo only replays commands undone since the last new command.
    /// </summary>
    public class EditorCommandExecutor : IEditorCommandExecutor
    {
        private readonly Stack<IEditorCommand> _undoStack = new Stack<IEditorCommand>();
        private readonly Stack<IEditorCommand> _redoStack = new Stack<IEditorCommand>();

        public event Action OnCommandExecuted;

        public void Execute(IEditorCommand command)
        {
            if (command == null)
            {
                return;
            }

            command.Execute();
            _undoStack.Push(command);
            _redoStack.Clear();
            OnCommandExecuted?.Invoke();
        }

        /// <summary>
        /// Does nothing when there is nothing to undo.
        /// </summary>
        public void Undo()
        {
            if (_undoStack.Count == 0)
            {
                return;
            }

            IEditorCommand command = _undoStack.Pop();
            command.Undo();
            _redoStack.Push(command);
            OnCommandExecuted?.Invoke();
        }

        /// <summary>
        /// Does nothing when there is nothing to redo.
        /// </summary>
        public void Redo()
        {
            if (_redoStack.Count == 0)
            {
                return;
            }

            IEditorCommand command = _redoStack.Pop();
            command.Execute();
            _undoStack.Push(command);
            OnCommandExecuted?.Invoke();
        }

        public void Clear()
        {
            _undoStack.Clear();
            _redoStack.Clear();
        }
    }
}
