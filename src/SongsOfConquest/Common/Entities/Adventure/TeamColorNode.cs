using System;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A part of the entity's art that takes the team colour; Color holds the TeamColor value as a number.
	/// </summary>
	[Serializable]
	public class TeamColorNode : MonoBehaviour
	{
		public int Color;
	}
}
