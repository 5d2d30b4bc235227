using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The name by which triggers and conditions refer to this broken map entity.
	/// </summary>
	[Serializable]
	public class IsRandomBrokenComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public string Identifier = string.Empty;
	}
}
