/*
 * Loads the battle surrounding identifiers when an instance is constructed, through the field
 * initializer, and hands them out unchanged.
 */
using System;
using System.Collections.Generic;

namespace SongsOfConquest
{
	/// <summary>
	/// The battle surroundings of Data/BattleSurroundings.json.
	/// </summary>
	[Serializable]
	public class BattleSurroundingLookup : IBattleSurroundingLookup
	{
		[Serializable]
		public class SurroundingData
		{
			public List<string> Identifiers = new List<string>();
		}

		private readonly List<string> _identifiers = ContentJson.Load<SurroundingData>("BattleSurroundings.json").Identifiers;

		/// <summary>
		/// Returns the loaded list itself rather than a copy.
		/// </summary>
		public IEnumerable<string> GetAllIdentifiers() => _identifiers;
	}
}
