using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Dialogue;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A broken map entity by identifier.
	/// </summary>
	[Serializable]
	public class IsBrokenReference
	{
		public string name = string.Empty;
	}
}
