/*
 * Turns an enum type and a field name into a CachedEnumTranslation for editor dropdowns.
 * GetTranslation first checks a cache keyed by (type, field name), which is wiped whenever the
 * localization handler's language code changes. On a miss, GetEnumTranslationData picks a name
 * key, a description key and details, and these are localized and stored. Each supported enum type
 * has a branch that consults its lookup or manifest. A parse or lookup exception, or a type with
 * no branch, falls back to the key "DataTypes/{TypeName}/{field}". A commander state and a
 * resource state are built once in the constructor and fed to the skill and upgrade detail
 * builders.
 */
using System;
using System.Collections.Generic;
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
using Zenject;
using UnityEngine.Scripting;
using SongsOfConquest.Common.Economy;

namespace SongsOfConquest.LevelEditor
{
    [Preserve]
    public class EnumLocalizer : IEnumLocalizer
    {
        private readonly IBacteriaLookup _bacteriaLookup;
        /// <summary>
        /// Used only to supply Stats when building skill details.
        /// </summary>
        private readonly CommanderState _tempCommanderState;
        /// <summary>
        /// Entries are valid only for the language in _currentLanguage, and GetTranslationFromCache
        /// clears them when it changes.
        /// </summary>
        private Dictionary<(Type, string), CachedEnumTranslation> _translationCache = new Dictionary<(Type, string), CachedEnumTranslation>();
        private string _currentLanguage = string.Empty;
        private IArtifactLookup _artifactLookup;
        private IDialoguePersonaManifest _personaManifest;
        private IResearchLookup _researchLookup;
        private SongsOfConquest.Common.Details.IMapEntityManifestRetriever _mapEntityManifestRetriever;
        private ISkillLookup _skillLookup;
        private ILocalizationHandler _localizationHandler;
        /// <summary>
        /// Each of the six resources is set to 999999 in the constructor. This state is passed as
        /// the team resources when building details for Upgrade map entities.
        /// </summary>
        private TeamResourcesState _fakeResourceState;

        [Preserve]
        public EnumLocalizer(ILocalizationHandler localizationHandler, IArtifactLookup artifactLookup, IDialoguePersonaManifest personaManifest, IResearchLookup researchLookup, SongsOfConquest.Common.Details.IMapEntityManifestRetriever mapEntityManifestRetriever, ISkillLookup skillLookup, IBacteriaLookup bacteriaLookup)
        {
            _localizationHandler = localizationHandler;
            _artifactLookup = artifactLookup;
            _personaManifest = personaManifest;
            _researchLookup = researchLookup;
            _mapEntityManifestRetriever = mapEntityManifestRetriever;
            _skillLookup = skillLookup;
            _bacteriaLookup = bacteriaLookup;
            _tempCommanderState = new CommanderState(870333);
            
            _fakeResourceState = new TeamResourcesState();
            _fakeResourceState.Gold.Amount = 999999;
            _fakeResourceState.Stone.Amount = 999999;
            _fakeResourceState.Wood.Amount = 999999;
            _fakeResourceState.Glimmerweave.Amount = 999999;
            _fakeResourceState.AncientAmber.Amount = 999999;
            _fakeResourceState.CelestialOre.Amount = 999999;
        }

        public CachedEnumTranslation GetTranslation(Type enumType, string fieldName)
        {
            // This call also resets the cache on a language change, so the Add below goes into the
            // current language's cache.
            var metaTranslation = GetTranslationFromCache(enumType, fieldName);
            if (metaTranslation != null)
            {
                return metaTranslation;
            }

            (string nameKey, string descKey, IDetails details) = GetEnumTranslationData(enumType, fieldName);
            CachedEnumTranslation cachedEnumTranslation = new CachedEnumTranslation()
            {
                name = _localizationHandler.TryGetText(nameKey, fieldName),
                tooltip = (!string.IsNullOrEmpty(descKey)) ? _localizationHandler.TryGetText(descKey) : string.Empty,
                tooltipDetails = details,
            };
            
            // Add is safe here: a cached key returns early above, so each key is added at most
            // once per language.
            _translationCache.Add((enumType, fieldName), cachedEnumTranslation);
            
            return cachedEnumTranslation;
        }

        private (string nameKey, string descKey, IDetails details) GetEnumTranslationData(Type enumType, string fieldName)
        {
            string nameTranslationKey = null;
            string descriptionTranslationKey = null;
            IDetails details = null;
            
            // Each branch parses the name back into its enum. Enum.Parse throws for a name not in
            // the enum, and the catch turns that, or any lookup failure, into the default key.
            if (enumType == typeof(BacteriaTypes))
            {
                try
                {
                    var bacteriaType = Enum.Parse<BacteriaTypes>(fieldName);
                    nameTranslationKey = BacteriaReferenceUtility.GetLocalizationNameKey(bacteriaType);
                    // Details are built for an INFINITE duration with an UNDEFINED caster.
                    details = _bacteriaLookup.GetDetails(bacteriaType, BacteriaDurationType.INFINITE, 0,
                        BacteriaCasterInformation.UNDEFINED);
                }
                catch (Exception e)
                {
                    nameTranslationKey = GetDefaultTranslationKey(enumType, fieldName);
                }
            }
            else if (enumType == typeof(SkillTypes))
            {
                try
                {
                    SkillReference skillRef = new SkillReference(Enum.Parse<SkillTypes>(fieldName),1);
                    nameTranslationKey = SkillReferenceUtility.GetLocalizationNameKey(skillRef);
                    // The placeholder commander's stats feed the skill details.
                    details = _skillLookup.GetDetails(skillRef, _tempCommanderState.Stats);
                }
                catch (Exception e)
                {
                    nameTranslationKey = GetDefaultTranslationKey(enumType, fieldName);
                }
            }
            else if (enumType == typeof(ArtifactTypes))
            {
                try
                {
                    var parsedType = Enum.Parse<ArtifactTypes>(fieldName);
                    nameTranslationKey = _artifactLookup.GetLocalizationNameKey(parsedType);
                    // Artifact details are requested with null as the second argument.
                    details = _artifactLookup.GetDetails(parsedType, null);
                }
                catch (Exception e)
                {
                    nameTranslationKey = GetDefaultTranslationKey(enumType, fieldName);
                }
            }
            else if (enumType == typeof(PersonaTypes))
            {
                try
                {
                    var parsedType = Enum.Parse<PersonaTypes>(fieldName);
                    // The persona's enum value, cast to ushort, is the manifest key.
                    nameTranslationKey = _personaManifest.GetDefinition((ushort)parsedType).NameKey;
                }
                catch (Exception e)
                {
                    nameTranslationKey = GetDefaultTranslationKey(enumType, fieldName);
                }
            }
            else if (enumType == typeof(ResearchTypes))
            {
                try
                {
                    var parsedType = Enum.Parse<ResearchTypes>(fieldName);
                    nameTranslationKey = _researchLookup.GetDefinition(parsedType).NameKey;
                    details = _researchLookup.GetDetails(parsedType);
                }
                catch (Exception e)
                {
                    nameTranslationKey = GetDefaultTranslationKey(enumType, fieldName);
                }
            }
            else if (enumType == typeof(AdventureMapEntities))
            {
                try
                {
                    var parsedType = Enum.Parse<AdventureMapEntities>(fieldName);
                    var blueprint = _mapEntityManifestRetriever.GetAdventureBlueprint(parsedType);
                    nameTranslationKey = blueprint.NameKey;

                    // Upgrade entities get full details built with the constructor's resource
                    // state and empty research and building lists. All other entity categories use
                    // the blueprint's description key instead.
                    if (blueprint.Category == MapEntityCategory.Upgrade)
                    {
                        var upgradeDetails = _mapEntityManifestRetriever.GetAdventureDetailsFromBlueprint((ushort)parsedType, _fakeResourceState, new List<ResearchTypes>(), new List<BuildingRequirementBuilding>(), false);
                        // Requirement warnings are switched off on these details.
                        upgradeDetails.RequirementDetails.DrawRequirementWarnings = false;
                        // Setting details here also stops the "/Tooltip" fallback below from
                        // applying.
                        details = upgradeDetails;
                    }
                    else
                    {
                        descriptionTranslationKey = blueprint.DescriptionKey;
                    }
                }
                catch (Exception e)
                {
                    nameTranslationKey = GetDefaultTranslationKey(enumType, fieldName);
                }
            }
            else if (enumType == typeof(BattleMapEntities))
            {
                try
                {
                    var parsedType = Enum.Parse<BattleMapEntities>(fieldName);
                    nameTranslationKey = _mapEntityManifestRetriever.GetBattleBlueprint(parsedType).NameKey;
                    details = _mapEntityManifestRetriever.GetBattleDetailsFromBlueprint(parsedType, BacteriaCasterInformation.UNDEFINED);
                }
                catch (Exception e)
                {
                    nameTranslationKey = GetDefaultTranslationKey(enumType, fieldName);
                }
            }
            else if (enumType == typeof(ResourceType))
            {
                try
                {
                    var parsedType = Enum.Parse<ResourceType>(fieldName);
                    // A Resource with amount 1 is built only to ask it for its localization key.
                    nameTranslationKey = new Resource(parsedType, 1).GetLocalizationKey();
                }
                catch (Exception e)
                {
                    nameTranslationKey = GetDefaultTranslationKey(enumType, fieldName);
                }
            }
            else if (enumType == typeof(FactionTypes))
            {
                try
                {
                    // The parsed value is not used. Parsing only confirms the name exists, because
                    // the keys are built from fieldName itself.
                    var parsedType = Enum.Parse<FactionTypes>(fieldName);
                    // For a value named Alpha, this gives "Factions/Alpha/Name" and
                    // "Factions/Alpha/Description".
                    nameTranslationKey = $"Factions/{fieldName}/Name";
                    descriptionTranslationKey = $"Factions/{fieldName}/Description";
                }
                catch (Exception e)
                {
                    nameTranslationKey = GetDefaultTranslationKey(enumType, fieldName);
                }
            }
            else
            {
                nameTranslationKey = GetDefaultTranslationKey(enumType, fieldName);
            }

            // With neither a description key nor details, the tooltip key is derived from the name
            // key. For an enum Foo value Bar with no branch, the keys are "DataTypes/Foo/Bar" and
            // "DataTypes/Foo/Bar/Tooltip".
            if (descriptionTranslationKey == null && details == null)
            {
                descriptionTranslationKey = $"{nameTranslationKey}/Tooltip";
            }

            return (nameTranslationKey, descriptionTranslationKey, details);
        }
        
        private static string GetDefaultTranslationKey(Type enumType, string fieldName)
        {
            // Type.Name has no namespace, so enums with the same short name in different
            // namespaces share keys.
            return $"DataTypes/{enumType.Name}/{fieldName}";
        }
        
        private CachedEnumTranslation GetTranslationFromCache(Type enumType, string fieldName)
        {
            // A language change wipes the whole cache, so every translation is rebuilt on demand
            // in the new language.
            if (_localizationHandler.CurrentLanguage.LanguageCode != _currentLanguage)
            {
                _currentLanguage = _localizationHandler.CurrentLanguage.LanguageCode;
                _translationCache.Clear();
            }
            
            if (!_translationCache.TryGetValue((enumType, fieldName), out var metaTranslation))
            {
                return null;
            }
            
            return metaTranslation;
        }
    }
}
