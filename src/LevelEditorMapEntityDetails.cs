/*
 * Holds a title and text lines for a details panel that uses the view frame. Draw adds the title
 * through localization and the lines as given, skipping any that are null or empty, with the title
 * in the default colour and the lines in the text colour.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Client;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Localization;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorMapEntityDetails : IDetails
    {
        public string Title;
        public List<string> Texts = new List<string>();

        public DetailsFrame Frame => DetailsFrame.View;
        public bool IsSecondary { get; set; }
        
        public void Draw(IDetailsDrawer drawer, ILocalizationHandler loc)
        {
            if (!String.IsNullOrEmpty(Title))
            {
                drawer.AddText(loc.GetText(Title), FontType.Standard32, HorizontalAlignment.Flush, VerticalAlignment.Middle, FontColor.Default);
            }

            foreach (var text in Texts)
            {
                if (!String.IsNullOrEmpty(text))
                {
                    drawer.AddText(text, FontType.Standard32, HorizontalAlignment.Flush, VerticalAlignment.Middle, FontColor.Text);
                }
            }
        }
    }
}
