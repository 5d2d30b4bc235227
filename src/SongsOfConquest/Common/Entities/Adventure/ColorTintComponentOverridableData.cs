using System;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The tint colour of the entity's art.
	/// </summary>
	[Serializable]
	public class ColorTintComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public Vector4 Color = new Vector4(1, 1, 1, 1);
	}
}
