// Stand-in for the game's enum of map entity component kinds: the editor only names it in a using alias, so it lists no kinds.
namespace SongsOfConquest.Common.Entities
{
    public enum ComponentType
    {
    }
}
