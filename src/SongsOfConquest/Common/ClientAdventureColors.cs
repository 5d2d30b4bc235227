using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// The colours of the adventure client's markers.
	/// </summary>
	[Serializable]
	public class ClientAdventureColors : UnityEngine.ScriptableObject
	{
		public UnityEngine.Color Highlight = UnityEngine.Color.yellow;
	}
}
