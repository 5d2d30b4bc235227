using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Dialogue;
using UnityEngine;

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
