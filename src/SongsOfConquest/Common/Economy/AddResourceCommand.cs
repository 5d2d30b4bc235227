// Stand-in for the adventure game server's command that adds resources to a team: the request holds its values; the stand-in session runs nothing.

namespace SongsOfConquest.Common.Economy
{
	public class AddResourceCommand
	{
		/// <summary>
		/// Adds amount of one resource to a team.
		/// </summary>
		public class Request
		{
			public int TeamId;
			public ResourceType Type;
			public int Amount;
			public ResourceOrigin Origin;

			public Request(int teamId, ResourceType type, int amount, ResourceOrigin origin)
			{
				TeamId = teamId;
				Type = type;
				Amount = amount;
				Origin = origin;
			}
		}
	}
}
