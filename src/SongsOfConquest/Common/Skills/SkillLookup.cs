using System;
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

		/// <summary>
		/// The skill's name and description; none for <see cref="SkillTypes.None"/>.
		/// </summary>
		public IDetails GetDetails(SkillReference skill, object stats) => skill.Skill != SkillTypes.None ? new PlainTextDetails { TitleKey = GetLocalizationNameKey(skill), TextKey = $"Skills/{skill.Skill}/Description" } : null;
	}
}
