using System;

namespace SongsOfConquest.Common.Dialogue
{
	/// <summary>
	/// One line of a dialogue and who says it.
	/// </summary>
	[Serializable]
	public class DialogueDefinitionEntry
	{
		public PersonaTypes Person;
		public string Message = string.Empty;
	}
}
