namespace SongsOfConquest.Utils
{
    /// <summary>
    /// One undoable change made in the editor. Execute applies it, Undo puts back what was there
    /// before, and Execute again after Undo applies it once more (redo).
    /// </summary>
    public interface IEditorCommand
    {
        void Execute();
        void Undo();
    }
}
