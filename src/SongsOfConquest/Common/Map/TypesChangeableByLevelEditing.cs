namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Tile type values of the map's TypesArray that level editing may set. Type 0, the seabed, is
    /// not one of them.
    /// </summary>
    public enum TypesChangeableByLevelEditing : byte
    {
        Arid = 1,
    }
}
