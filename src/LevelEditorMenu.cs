/*
 * Sets up the level editor menu and resets the cursor to the normal type when it is constructed.
 */
using SongsOfConquest.Client.View.Menu.Cursor;
using SongsOfConquest.Client.UI;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorMenu
    {
        private readonly ICursorManager _cursorManager;
        private IUITransform _transform;

        public LevelEditorMenu(IUITransform transform, ICursorManager cursorManager)
        {
            _transform = transform;

            _cursorManager = cursorManager;
            _cursorManager.SetCursor(CursorType.Normal);
        }
    }
}
