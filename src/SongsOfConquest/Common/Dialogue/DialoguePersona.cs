using System;

namespace SongsOfConquest.Common.Dialogue
{
	/// <summary>
	/// A persona that speaks in dialogues.
	/// </summary>
	[Serializable]
	public class DialoguePersona
	{
		public ushort Id;
		public string NameKey;
	}
}
