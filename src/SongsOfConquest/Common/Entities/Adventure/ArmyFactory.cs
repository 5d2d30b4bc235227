// Stand-in for the game's army factory: the editor runs no game and builds no armies; reward texts only take it along.
namespace SongsOfConquest.Common.Entities.Adventure
{
	public class ArmyFactory : IArmyFactory
	{
	}
}
