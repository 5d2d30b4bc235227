namespace SongsOfConquest.Common.GameActions
{
	/// <summary>
	/// Something a map entity offers to a visiting wielder, such as research to buy. In the data
	/// each provider names its class in "Type".
	/// </summary>
	public interface IActionProvider
	{
	}
}
