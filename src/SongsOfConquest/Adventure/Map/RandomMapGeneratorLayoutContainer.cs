using System;

namespace SongsOfConquest.Adventure.Map
{
    /// <summary>
    /// A sub-layout of a random map layout, shown by its name (a localization key), with the
    /// areas it adds to the layout's own.
    /// </summary>
    [Serializable]
    public class RandomMapGeneratorLayoutContainer
    {
        public string name;
        public RandomMapGeneratorLayoutArea[] areas = Array.Empty<RandomMapGeneratorLayoutArea>();
    }
}
