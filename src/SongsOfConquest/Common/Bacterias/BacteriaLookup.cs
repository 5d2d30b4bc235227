using System;
using System.Collections.Generic;
using System.Linq;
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

		public IDetails GetDetails(BacteriaTypes type, BacteriaDurationType durationType, int duration, params object[] context) => null;
	}
}
