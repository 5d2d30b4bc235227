using System;

namespace SongsOfConquest
{
	/// <summary>
	/// A message shown by a trigger.
	/// </summary>
	[Serializable]
	public class MessageData
	{
		public string MessageType = string.Empty;
		public string TextKey = string.Empty;
	}
}
