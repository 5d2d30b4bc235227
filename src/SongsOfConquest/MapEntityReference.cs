using System;

namespace SongsOfConquest
{
	/// <summary>
	/// A placed map entity by its editor name.
	/// </summary>
	[Serializable]
	public class MapEntityReference
	{
		public string name = string.Empty;
	}
}
