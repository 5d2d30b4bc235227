using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A town or settlement by identifier.
	/// </summary>
	[Serializable]
	public class TownOrSettlementReference
	{
		public string Identifier = string.Empty;
	}
}
