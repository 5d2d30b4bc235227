/*
 * Adds a percentage line to a tooltip for a multiplier, but only when that multiplier overrides
 * its default. The label key is built from a prefix given once at construction and a name given on
 * each call.
 */
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Localization;

namespace SongsOfConquest.LevelEditor
{
    public class MultiplierDetailsDrawerUtil
    {
        private readonly LevelEditorMapEntityDetails _details;
        private readonly ILocalizationHandler _localizationHandler;
        private readonly string _languagePrefix;
        
        public MultiplierDetailsDrawerUtil(LevelEditorMapEntityDetails details, ILocalizationHandler localizationHandler, string languagePrefix)
        {
            _details = details;
            _localizationHandler = localizationHandler;
            _languagePrefix = languagePrefix;
        }
        
        public void TryDraw(string name, MapEntityMultiplier multiplier)
        {
            // A multiplier still at its default value adds no line.
            if (!multiplier.overrideDefaultValue)
            {
                return;
            }

            // The key is prefix and name joined by a slash; prefix "A" with name "B" looks up
            // "A/B".
            var multiplierName = _localizationHandler.GetText($"{_languagePrefix}/{name}");
            // P0 formats the value as a whole percentage, so 1.5 shows as 150 percent. The exact
            // spacing and sign follow the current culture.
            _details.Texts.Add($"{multiplierName}: <hl>{multiplier.value:P0}</hl>");
        }

    }
}
