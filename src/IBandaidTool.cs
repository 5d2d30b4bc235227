/*
 * Describes a tool that is reduced to one Run call, with no arguments and no result.
 */
namespace SongsOfConquest.LevelEditor
{
    public interface IBandaidTool
    {
        void Run();
    }
}
