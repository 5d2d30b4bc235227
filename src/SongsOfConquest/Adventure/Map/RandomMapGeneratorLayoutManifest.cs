using System.Collections.Generic;

namespace SongsOfConquest.Adventure.Map
{
    /// <summary>
    /// The random map layouts of the content data, in the order the data lists them.
    /// </summary>
    public class RandomMapGeneratorLayoutManifest : IRandomMapGeneratorLayoutManifest
    {
        public const string DataFile = "RandomMapLayouts.json";

        private readonly List<RandomMapGeneratorLayout> _layouts = ContentJson.Load<List<RandomMapGeneratorLayout>>(DataFile);

        public IEnumerable<IRandomMapGeneratorLayout> GetAll()
        {
            return _layouts;
        }
    }
}
