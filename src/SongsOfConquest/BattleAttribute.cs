using System;

namespace SongsOfConquest
{
	/// <summary>
	/// Marks a field or enum value as used on battle maps only.
	/// </summary>
	[Serializable]
	public class BattleAttribute : Attribute
	{
	}
}
