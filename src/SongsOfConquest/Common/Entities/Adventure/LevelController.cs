using System;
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
