using System.Collections.Generic;

namespace SongsOfConquest.Adventure.Map
{
    /// <summary>
    /// The layouts the random map generator can build a map from.
    /// </summary>
    public interface IRandomMapGeneratorLayoutManifest
    {
        IEnumerable<IRandomMapGeneratorLayout> GetAll();
    }
}
