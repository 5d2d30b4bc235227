using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Settings;

namespace SongsOfConquest
{
	public enum SkillTypes
	{
		None,
		Swordsmanship,
		Archery,
		Leadership,
		Logistics,
		Spellcraft,
		Scouting,
		Economy,
		Defense,
	}
}
