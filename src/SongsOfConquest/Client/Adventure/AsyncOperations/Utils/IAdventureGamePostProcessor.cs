namespace SongsOfConquest.Client.Adventure.AsyncOperations.Utils
{
    /// <summary>
    /// Runs on a newly started adventure game before it is played, to change its state.
    /// </summary>
    public interface IAdventureGamePostProcessor
    {
    }
}
