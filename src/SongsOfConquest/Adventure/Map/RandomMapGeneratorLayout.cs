/*
 * Holds one random map layout's data in public fields for serialization and exposes each field
 * read-only through the lowercase properties that IRandomMapGeneratorLayout requires.
 */
using System;

namespace SongsOfConquest.Adventure.Map
{
    /// <summary>
    /// A random map layout as the layout data describes it.
    /// </summary>
    [Serializable]
    public class RandomMapGeneratorLayout : IRandomMapGeneratorLayout
    {
        public string Identifier;
        public string Name;
        public string Blueprint;
        /// <summary>
        /// The three arrays start empty, so an instance built without them has empty arrays rather
        /// than null ones.
        /// </summary>
        public RandomMapGeneratorLayoutArea[] Areas = Array.Empty<RandomMapGeneratorLayoutArea>();
        public RandomMapGeneratorLayoutContainer[] Layouts = Array.Empty<RandomMapGeneratorLayoutContainer>();
        public AdventureWinCondition[] WinConditions = Array.Empty<AdventureWinCondition>();

        public string identifier => Identifier;
        public string name => Name;
        public string blueprint => Blueprint;
        /// <summary>
        /// Returns the field's array itself, not a copy, so changes made through it reach the
        /// layout.
        /// </summary>
        public RandomMapGeneratorLayoutArea[] areas => Areas;
        public RandomMapGeneratorLayoutContainer[] layouts => Layouts;
        public AdventureWinCondition[] winConditions => WinConditions;
    }
}
