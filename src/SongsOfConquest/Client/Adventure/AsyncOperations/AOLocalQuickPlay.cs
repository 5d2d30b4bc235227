// Stand-in for the game's operation that starts a local quick-play adventure game: the session Play starts does not run.
namespace SongsOfConquest.Client.Adventure.AsyncOperations
{
    /// <summary>
    /// Starts a local adventure game from the bound LevelStartInfo, QuickPlaySettings and
    /// MapProviderData, then lets the bound IAdventureGamePostProcessor change it.
    /// </summary>
    public class AOLocalQuickPlay
    {
    }
}
