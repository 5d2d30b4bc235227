using System;
using System.Collections.Generic;
using System.Linq;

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
