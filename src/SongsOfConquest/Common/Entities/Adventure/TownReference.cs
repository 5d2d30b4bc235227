using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Dialogue;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A town by identifier.
	/// </summary>
	[Serializable]
	public class TownReference
	{
		public string Identifier = string.Empty;
	}
}
