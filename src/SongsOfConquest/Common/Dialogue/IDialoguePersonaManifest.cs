namespace SongsOfConquest.Common.Dialogue
{
	/// <summary>
	/// The personas of dialogues.
	/// </summary>
	public interface IDialoguePersonaManifest
	{
		DialoguePersona GetDefinition(ushort id);
	}
}
