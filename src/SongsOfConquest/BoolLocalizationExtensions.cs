using SongsOfConquest.Common.Localization;

namespace SongsOfConquest
{
	/// <summary>
	/// The localized wording of a yes/no value.
	/// </summary>
	public static class BoolLocalizationExtensions
	{
		/// <summary>
		/// "Common/Yes" for true and "Common/No" for false, in the current language.
		/// </summary>
		public static string Localize(this bool value, ILocalizationHandler localizationHandler)
		{
			return localizationHandler.GetText(value ? "Common/Yes" : "Common/No");
		}
	}
}
