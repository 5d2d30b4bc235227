/*
 * Loads Personas.json on the first lookup and keeps the list; when two entries share an id, the
 * first one wins. An id with no persona gets a new persona with a built key each call; for
 * example, id 7 gives NameKey "Personas/7/Name".
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Dialogue
{
	/// <summary>
	/// The personas of Data/Personas.json.
	/// </summary>
	[Serializable]
	public class DialoguePersonaManifest : IDialoguePersonaManifest
	{
		[Serializable]
		public class PersonaData
		{
			public List<DialoguePersona> Personas = new List<DialoguePersona>();
		}

		private List<DialoguePersona> _personas;

		private List<DialoguePersona> Personas => _personas ??= ContentJson.Load<PersonaData>("Personas.json").Personas;

		public DialoguePersona GetDefinition(ushort id) => Personas.FirstOrDefault(x => x.Id == id) ?? new DialoguePersona { Id = id, NameKey = $"Personas/{id}/Name" };
	}
}
