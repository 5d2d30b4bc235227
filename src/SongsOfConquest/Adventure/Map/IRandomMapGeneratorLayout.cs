namespace SongsOfConquest.Adventure.Map
{
    /// <summary>
    /// One random map layout: its identifier, shown name (a localization key), the blueprint of
    /// the map it builds, its sub-layouts and the win conditions it supports.
    /// </summary>
    public interface IRandomMapGeneratorLayout
    {
        string identifier { get; }
        string name { get; }
        string blueprint { get; }
        RandomMapGeneratorLayoutContainer[] layouts { get; }
        AdventureWinCondition[] winConditions { get; }
    }
}
