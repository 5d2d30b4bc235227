using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A building of a town.
	/// </summary>
	[Serializable]
	public class IsBuildingComponent : AbstractStaticDataComponentBlueprint<IsBuildingComponentStaticData>
	{
	}
}
