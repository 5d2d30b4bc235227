using System;
using Fennelia.AtmosphereNS;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The atmosphere around the entity and how far it blends.
	/// </summary>
	[Serializable]
	public class AtmosphereComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public AtmosphereCondition Condition;
		[LevelEditor] public float Radius = 5;
		[LevelEditor] public float BlendDistance = 2;
	}
}
