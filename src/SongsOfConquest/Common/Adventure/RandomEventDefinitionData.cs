using System;
using System.Collections.Generic;

namespace SongsOfConquest.Common.Adventure
{
	/// <summary>
	/// A random event of an adventure map.
	/// </summary>
	[Serializable]
	public class RandomEventDefinitionData
	{
		public string Identifier = string.Empty;
		/// <summary>
		/// The event's name as the editor lists it.
		/// </summary>
		public string UniqueName = string.Empty;
		public int Turn;
		public List<TriggerData> Triggers = new List<TriggerData>();
	}
}
