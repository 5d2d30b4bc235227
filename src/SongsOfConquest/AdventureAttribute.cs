using System;

namespace SongsOfConquest
{
	/// <summary>
	/// Marks a field or enum value as used on adventure maps only.
	/// </summary>
	[Serializable]
	public class AdventureAttribute : Attribute
	{
	}
}
