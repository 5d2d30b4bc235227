namespace SongsOfConquest.Common.Details
{
    using System.Collections.Generic;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Localization;

    /// <summary>
    /// Turns details into plain text for places that show text only.
    /// </summary>
    public static class DetailUtilities
    {
        /// <summary>
        /// The text of a bacteria's details: its first line (the name) alone, or every line joined
        /// by line breaks when detailed. Empty when there are no details. The details drawn here
        /// carry no duration line of their own, so hideDuration leaves the text as it is.
        /// </summary>
        public static string GetBacteriaDescription(IDetails details, ILocalizationHandler localizationHandler, bool detailed, bool hideDuration)
        {
            if (details == null)
            {
                return string.Empty;
            }

            var collector = new LineCollector();
            details.Draw(collector, localizationHandler);

            if (collector.Lines.Count == 0)
            {
                return string.Empty;
            }

            return detailed ? string.Join("\n", collector.Lines) : collector.Lines[0];
        }

        private class LineCollector : IDetailsDrawer
        {
            public readonly List<string> Lines = new List<string>();

            public void AddText(string text, FontType fontType, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, FontColor fontColor)
            {
                Lines.Add(text);
            }
        }
    }
}
