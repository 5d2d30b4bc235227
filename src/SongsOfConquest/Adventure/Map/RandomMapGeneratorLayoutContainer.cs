using System;

namespace SongsOfConquest.Adventure.Map
{
    /// <summary>
    /// A sub-layout of a random map layout, shown by its name (a localization key).
    /// </summary>
    [Serializable]
    public class RandomMapGeneratorLayoutContainer
    {
        public string name;
    }
}
