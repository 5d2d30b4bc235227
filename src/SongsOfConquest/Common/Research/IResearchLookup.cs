using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common.Research
{
	/// <summary>
	/// The research of the game.
	/// </summary>
	public interface IResearchLookup
	{
		ResearchDefinition GetDefinition(ResearchTypes type);
		IDetails GetDetails(ResearchTypes type);
	}
}
