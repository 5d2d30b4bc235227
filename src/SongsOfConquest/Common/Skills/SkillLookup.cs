using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common.Skills
{
	/// <summary>
	/// Skill names by key; skills carry no further data here.
	/// </summary>
	[Serializable]
	public class SkillLookup : ISkillLookup
	{
		public string GetLocalizationNameKey(SkillReference skill) => SkillReferenceUtility.GetLocalizationNameKey(skill);

		public IDetails GetDetails(SkillReference skill, object stats) => null;
	}
}
