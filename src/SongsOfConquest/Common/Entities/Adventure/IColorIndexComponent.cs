namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The team colour of a running map entity.
	/// </summary>
	public interface IColorIndexComponent
	{
		TeamColor Color { get; }
	}
}
