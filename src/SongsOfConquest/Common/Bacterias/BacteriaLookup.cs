using System;
using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common.Bacterias
{
	/// <summary>
	/// Effect names by key; effects carry no further data here.
	/// </summary>
	[Serializable]
	public class BacteriaLookup : IBacteriaLookup
	{
		public string GetLocalizationNameKey(BacteriaTypes type) => BacteriaReferenceUtility.GetLocalizationNameKey(type);

		/// <summary>
		/// The effect's name (the first line) and description; none for <see cref="BacteriaTypes.None"/>.
		/// </summary>
		public IDetails GetDetails(BacteriaTypes type, BacteriaDurationType durationType, int duration, params object[] context) => type != BacteriaTypes.None ? new PlainTextDetails { TitleKey = GetLocalizationNameKey(type), TextKey = $"Bacterias/{type}/Description" } : null;
	}
}
