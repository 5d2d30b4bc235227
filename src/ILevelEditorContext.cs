/*
 * Holds the current editor context and switches to another one by identifier.
 */
namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorContext
    {
        ContextIdentifier CurrentContext { get; }
        void SwitchContext(ContextIdentifier identifier);
    }
}
