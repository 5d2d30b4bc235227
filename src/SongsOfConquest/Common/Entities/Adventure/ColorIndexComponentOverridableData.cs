using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The team colour of the entity's art.
	/// </summary>
	[Serializable]
	public class ColorIndexComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public TeamColor Color = TeamColor.Red;
	}
}
