/*
 * Tracks the editor's current context identifier and persists it in player prefs as an int so it
 * survives restarts. The constructor reads it back, defaulting to Server when nothing is stored.
 */
namespace SongsOfConquest.LevelEditor
{
    using Fennelia.Utilities;

    public class LevelEditorContext : ILevelEditorContext
    {
        public static string ContextIdentifierKey = "LevelEditor_ContextIdentifier";

        private IPlayerPrefs _playerPrefs;
        private ContextIdentifier _currentContext;

        public LevelEditorContext(IPlayerPrefs playerPrefs)
        {
            _playerPrefs = playerPrefs;

            SetupContext();
        }

        public ContextIdentifier CurrentContext => _currentContext;
        
        public void SwitchContext(ContextIdentifier identifier)
        {
            // Switching to the context already active skips the prefs write and save.
            if (identifier == _currentContext)
            {
                return;
            }
            
            _currentContext = identifier;
            // Save runs right after the write so the choice is flushed immediately.
            _playerPrefs.SetInt(ContextIdentifierKey, (int)identifier);
            _playerPrefs.Save();
        }

        private void SetupContext()
        {
            _currentContext = (ContextIdentifier) _playerPrefs.GetInt(ContextIdentifierKey, (int)ContextIdentifier.Server);
        }
    }
}
