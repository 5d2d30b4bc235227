using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// One AI consideration.
	/// </summary>
	[Serializable]
	public class AISensorConsiderationData
	{
		public AISensorConsiderationType Type;
		public float Weight = 1;
	}
}
