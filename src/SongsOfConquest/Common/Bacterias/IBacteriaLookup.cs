using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common.Bacterias
{
	/// <summary>
	/// The effects (bacteria) of the game.
	/// </summary>
	public interface IBacteriaLookup
	{
		string GetLocalizationNameKey(BacteriaTypes type);
		IDetails GetDetails(BacteriaTypes type, BacteriaDurationType durationType, int duration, params object[] context);
	}
}
