using System;

namespace SongsOfConquest.Common.Skills
{
	/// <summary>
	/// A skill at a level.
	/// </summary>
	[Serializable]
	public struct SkillReference
	{
		public SkillTypes Skill;
		public int Level;

		public SkillReference(SkillTypes skill, int level)
		{
			Skill = skill;
			Level = level;
		}
	}
}
