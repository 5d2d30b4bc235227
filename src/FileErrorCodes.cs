/*
 * Outcome codes for naming a map file; INewTool.Apply returns one of these.
 */
namespace SongsOfConquest.LevelEditor
{
    public enum FileErrorCodes
    {
        Success,
        NameTaken,
        NameInvalid,
    }
}
