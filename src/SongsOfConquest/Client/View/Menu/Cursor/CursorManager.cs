// Stand-in for the game's cursor manager: it keeps the chosen cursor; no cursor image is drawn.
namespace SongsOfConquest.Client.View.Menu.Cursor
{
    public class CursorManager : ICursorManager
    {
        public CursorType Current { get; private set; } = CursorType.Default;

        public void SetCursor(CursorType cursorType)
        {
            Current = cursorType;
        }

        public void ClearCursor()
        {
            Current = CursorType.Default;
        }
    }
}
