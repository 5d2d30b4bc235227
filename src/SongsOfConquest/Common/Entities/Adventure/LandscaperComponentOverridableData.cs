using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The landscaper's name and the radius it reshapes.
	/// </summary>
	[Serializable]
	public class LandscaperComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public string Name = string.Empty;
		[LevelEditor] public float Radius = 4;
	}
}
