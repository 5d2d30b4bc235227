using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common.Bacterias
{
	/// <summary>
	/// The effects (bacteria) of the game.
	/// </summary>
	public interface IBacteriaLookup
	{
		IDetails GetDetails(BacteriaTypes type, BacteriaDurationType durationType, int duration, params object[] context);
	}
}
