namespace SongsOfConquest.Adventure.Map
{
    /// <summary>
    /// One random map layout: its identifier, shown name (a localization key), the blueprint of
    /// the map it builds, the areas it is made of, its sub-layouts and the win conditions it
    /// supports.
    /// </summary>
    public interface IRandomMapGeneratorLayout
    {
        string identifier { get; }
        string name { get; }
        string blueprint { get; }
        RandomMapGeneratorLayoutArea[] areas { get; }
        RandomMapGeneratorLayoutContainer[] layouts { get; }
        AdventureWinCondition[] winConditions { get; }
    }
}
