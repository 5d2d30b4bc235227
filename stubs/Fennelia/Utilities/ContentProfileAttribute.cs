// Replacement for the maker's framework attribute that tags an enum member or field with its content profile (the game's ContentProfileType).
using System;
using SongsOfConquest.Client.Settings;

namespace Fennelia.Utilities
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Property)]
    public class ContentProfileAttribute : Attribute
    {
        public ContentProfileType type;

        public ContentProfileAttribute(ContentProfileType type)
        {
            this.type = type;
        }
    }
}
