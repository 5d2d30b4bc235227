/*
 * Level editor data for an AI sensor: its list of considerations, which starts empty.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The considerations the AI uses.
	/// </summary>
	[Serializable]
	public class AISensorComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public List<AISensorConsiderationData> Considerations = new List<AISensorConsiderationData>();
	}
}
