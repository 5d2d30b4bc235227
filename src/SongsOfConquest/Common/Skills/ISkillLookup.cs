using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common.Skills
{
	/// <summary>
	/// The skills of the game.
	/// </summary>
	public interface ISkillLookup
	{
		IDetails GetDetails(SkillReference skill, object stats);
	}
}
