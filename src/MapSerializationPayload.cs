/*
 * Groups a name, a LevelType and an IsInternal flag into one plain data object.
 */
using SongsOfConquest.Server.Adventure.Map.Provider;

namespace SongsOfConquest.LevelEditor
{
    public class MapSerializationPayload
    {
        public string          Name;
        public LevelType       LevelType;

        public bool IsInternal;
    }
}
