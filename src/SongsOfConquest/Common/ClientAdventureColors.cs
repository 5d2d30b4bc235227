using System;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// The colours of the adventure client's markers.
	/// </summary>
	[Serializable]
	public class ClientAdventureColors : UnityEngine.ScriptableObject
	{
	}
}
