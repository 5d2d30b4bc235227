using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Dialogue;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The identifier of a stop sign.
	/// </summary>
	[Serializable]
	public class StopSignIdentifier
	{
		public string Identifier = string.Empty;
	}
}
