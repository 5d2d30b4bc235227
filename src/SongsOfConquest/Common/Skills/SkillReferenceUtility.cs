namespace SongsOfConquest.Common.Skills
{
	/// <summary>
	/// Localization keys of skills.
	/// </summary>
	public static class SkillReferenceUtility
	{
		/// <summary>
		/// The name key of the skill; it is the same at every level, e.g. "Skills/Archery/Name".
		/// </summary>
		public static string GetLocalizationNameKey(SkillReference skill) => $"Skills/{skill.Skill}/Name";
	}
}
