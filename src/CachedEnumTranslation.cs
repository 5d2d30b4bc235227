/*
 * Holds one enum value's localized display name and tooltip text, plus optional details.
 * EnumLocalizer builds these and caches them per language, and the artifact drawer uses name for
 * both the option label and its sort order.
 */
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Bacterias;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Dialogue;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Gamestate.Commander;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Research;
using SongsOfConquest.Common.Skills;
using SongsOfConquest.Common.Economy;
using UnityEngine;
using UnityEngine.Scripting;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class CachedEnumTranslation
    {
        public string name;
        public string tooltip;
        public IDetails tooltipDetails;
    }
}
