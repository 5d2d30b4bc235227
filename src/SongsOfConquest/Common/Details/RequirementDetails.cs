using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Economy;

namespace SongsOfConquest.Common.Details
{
	/// <summary>
	/// The requirements of an upgrade and whether unmet ones are warned about.
	/// </summary>
	[Serializable]
	public class RequirementDetails
	{
		public bool DrawRequirementWarnings = true;
	}
}
