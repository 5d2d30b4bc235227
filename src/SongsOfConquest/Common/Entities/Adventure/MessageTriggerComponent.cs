using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The older area trigger that shows a message.
	/// </summary>
	[Serializable]
	public class MessageTriggerComponent : AbstractMapEntityComponentBlueprint<MessageTriggerComponentOverridableData>
	{
	}
}
