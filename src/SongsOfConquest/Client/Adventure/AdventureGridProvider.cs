// Stand-in for the game's adventure grid provider: the editor binds it for adventure maps but reads nothing from it.
namespace SongsOfConquest.Client.Adventure
{
    public class AdventureGridProvider
    {
    }
}
