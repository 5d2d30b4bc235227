namespace SongsOfConquest.Common.Map
{
	/// <summary>
	/// The per-entity data of a map entity component; its fields can be overridden in the map.
	/// </summary>
	public interface IMapEntityComponentOverridableData
	{
	}
}
