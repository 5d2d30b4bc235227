using System;

namespace SongsOfConquest.Common.Details
{
	/// <summary>
	/// The tooltip details of a blueprint: its name and description, and its requirements.
	/// </summary>
	[Serializable]
	public class BlueprintDetails : PlainTextDetails
	{
		public RequirementDetails RequirementDetails = new RequirementDetails();

		public BlueprintDetails(string nameKey, string descriptionKey)
		{
			TitleKey = nameKey;
			TextKey = descriptionKey;
		}
	}
}
