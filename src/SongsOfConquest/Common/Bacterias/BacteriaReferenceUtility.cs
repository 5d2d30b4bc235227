namespace SongsOfConquest.Common.Bacterias
{
	/// <summary>
	/// Localization keys of bacteria.
	/// </summary>
	public static class BacteriaReferenceUtility
	{
		/// <summary>
		/// The name key of the bacteria, e.g. "Bacterias/Blessed/Name".
		/// </summary>
		public static string GetLocalizationNameKey(BacteriaTypes type) => $"Bacterias/{type}/Name";
	}
}
