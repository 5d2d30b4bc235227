using System.Collections.Generic;

namespace SongsOfConquest
{
	/// <summary>
	/// The battle surroundings a battle can be fought in.
	/// </summary>
	public interface IBattleSurroundingLookup
	{
		IEnumerable<string> GetAllIdentifiers();
	}
}
