using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Gives resources each turn.
	/// </summary>
	[Serializable]
	public class IncomeGeneratorComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
