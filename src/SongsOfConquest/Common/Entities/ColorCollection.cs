using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The colours of a team.
	/// </summary>
	[Serializable]
	public class ColorCollection
	{
		public TeamColor Primary;
	}
}
