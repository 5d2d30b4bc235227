using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A town that is built as the owner's faction's town.
	/// </summary>
	[Serializable]
	public class AgnosticTownComponent : AbstractMapEntityComponentBlueprint<AgnosticTownComponentOverridableData>
	{
		public ConvertTownBuildingType BuildingType;
	}
}
