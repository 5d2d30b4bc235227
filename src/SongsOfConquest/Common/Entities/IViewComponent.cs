namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The view of a running map entity.
	/// </summary>
	public interface IViewComponent
	{
	}
}
