using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Dialogue;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A dialogue shown to the player.
	/// </summary>
	[Serializable]
	public class DialogueDefinition
	{
		public List<DialogueDefinitionEntry> Entries = new List<DialogueDefinitionEntry>();
	}
}
