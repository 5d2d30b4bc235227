using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Dialogue
{
	/// <summary>
	/// The personas of dialogues.
	/// </summary>
	public interface IDialoguePersonaManifest
	{
		DialoguePersona GetDefinition(ushort id);
		IEnumerable<DialoguePersona> GetAll();
	}
}
