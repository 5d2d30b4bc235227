// Stand-in for the editor's entity ambient sound manager: no audio is played, so it keeps no state.
namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Bound once for the editor scene; the entities' ambient sounds would be managed here.
	/// </summary>
	public class LevelEditorMapEntityAmbientSoundManager
	{
	}
}
