using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common.Skills
{
	/// <summary>
	/// The skills of the game.
	/// </summary>
	public interface ISkillLookup
	{
		string GetLocalizationNameKey(SkillReference skill);
		IDetails GetDetails(SkillReference skill, object stats);
	}
}
