/*
 * Generator kinds passed to NewGeneratedLevel and listed by AllMapGeneratorTypes.
 */
namespace SongsOfConquest.LevelEditor
{
	public enum LevelEditorMapGeneratorType
	{ Empty, Island, RandomMap }
}
