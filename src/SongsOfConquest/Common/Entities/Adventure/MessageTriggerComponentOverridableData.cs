using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The older area trigger that shows a message.
	/// </summary>
	[Serializable]
	public class MessageTriggerComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public float Distance = 3;
		[LevelEditor] public string Message = string.Empty;
	}
}
