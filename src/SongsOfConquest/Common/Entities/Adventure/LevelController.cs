using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Dialogue;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Switches a building's art to its level; the art is blank here, so it only keeps the level.
	/// </summary>
	[Serializable]
	public class LevelController : MonoBehaviour
	{
		public int Level { get; private set; }

		public void HandleLevelSet(int previousLevel, int level)
		{
			Level = level;
		}
	}
}
