using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A waypoint by name; the empty name refers to none.
	/// </summary>
	[Serializable]
	public class WaypointReference
	{
		public string name = string.Empty;
	}
}
