using System;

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
