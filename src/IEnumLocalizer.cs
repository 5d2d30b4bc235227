/*
 * Returns a cached translation for one named field of an enum type.
 */
using System;

namespace SongsOfConquest.LevelEditor
{
    public interface IEnumLocalizer
    {
        CachedEnumTranslation GetTranslation(Type enumType, string fieldName);
    }
}
