/*
 * Builds localized option lists for level editor dropdowns: factions, hostile units of a faction,
 * troop upgrade types, commanders, battle surroundings and plain enum values. Every builder except
 * the enum one also returns a map array through an out parameter, where map[i] is the value behind
 * option i, and the index of the option matching a given default. That index stays 0 when nothing
 * matches. The faction, unit and commander builders read an optional reference attribute from the
 * field container to decide whether None or Random entries go first, and show them when the
 * attribute is absent. Faction, unit and upgrade entries outside the debug content profile are
 * skipped before being added to either list, so options and map stay aligned.
 */
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.LevelEditor
{
    public static class FieldDrawerUtils
    {
        /// <summary>
        /// Faction options follow the lookup's index order, each labelled with its localized name
        /// and an empty tooltip. The None and Random entries come first when shown, so each one
        /// present shifts every later option index up by one.
        /// </summary>
        public static List<UITextMeshDropdown.Option> GetFactionDropdownOptions(IFactionLookup factionLookup, ILocalizationHandler localizationHandler, int defaultFaction, out int[] map, out int defaultDropdownValue, IFieldContainer container, IClientSettings clientSettings)
        {
            var factionAttribute = container.GetAttribute<FactionReferenceAttribute>();

            // With no FactionReferenceAttribute on the field, None, Random and the index-0 faction
            // are all offered.
            var showNone = factionAttribute?.ShowNone ?? true;
            var showRandom = factionAttribute?.ShowRandom ?? true;
            var showNeutral = factionAttribute == null || factionAttribute.ShowNeutral;

            var mapList = new List<int>();
            var optionsList = new List<UITextMeshDropdown.Option>();
            defaultDropdownValue = 0;

            if (showNone)
            {
                // The None entry carries 100 in the map and Random carries 99, so a picked option
                // index must be translated through map rather than used as a faction index.
                mapList.Add(100);
                optionsList.Add(new UITextMeshDropdown.Option(localizationHandler.GetText("Factions/None/Name"), localizationHandler.GetText("Factions/None/Description"), null, null));
            }
            if (showRandom)
            {
                mapList.Add(99);
                optionsList.Add(new UITextMeshDropdown.Option(localizationHandler.GetText("Factions/Random/Name"), localizationHandler.GetText("Factions/Random/Description"), null, null));
            }

            // Range(start, count) covers every faction index when showNeutral is true; otherwise
            // it starts at 1. For example, FactionCount 5 gives indexes 0 to 4, or 1 to 4 without
            // neutral.
            var factionDefs = Enumerable.Range(showNeutral ? 0 : 1, factionLookup.FactionCount - (showNeutral ? 0 : 1)).Select(factionLookup.GetFaction).ToArray();

            foreach (var faction in factionDefs)
            {
                if (!clientSettings.Debug.ContentProfile.IsIncludedInProfile(faction.ContentProfile))
                    continue;

                mapList.Add(faction.FactionIndex);
                optionsList.Add(new UITextMeshDropdown.Option(localizationHandler.GetText(faction.NameKey), "", null, null));

                if (defaultFaction == faction.FactionIndex)
                {
                    // Example: with None and Random shown and the matching faction as the first
                    // included one, map is [100, 99, index] and the default becomes 2.
                    // defaultFaction is compared only with faction indexes, so a default of 100 or
                    // 99 leaves the value at 0.
                    defaultDropdownValue = mapList.Count - 1;
                }
            }

            map = mapList.ToArray();

            return optionsList;
        }

        /// <summary>
        /// Unit options list the lookup's hostile units for factionIndex. Each option's details
        /// come from GetTroopDetails at the Normal upgrade, with the unit's max troop size passed
        /// for both size arguments.
        /// </summary>
        public static List<UITextMeshDropdown.Option> GetUnitDropdownOptions(IFactionLookup factionLookup, ILocalizationHandler localizationHandler, IClientSettings clientSettings, int factionIndex, int defaultUnit, out int[] map, out int defaultDropdownValue, IFieldContainer container)
        {
            var unitAttribute = container.GetAttribute<TroopReferenceAttribute>();

            var showRandom = unitAttribute?.ShowRandom ?? true;

            var mapList = new List<int>();
            var optionsList = new List<UITextMeshDropdown.Option>();
            defaultDropdownValue = 0;

            if (showRandom)
            {
                // The Random entry maps to -1, ahead of all unit indexes.
                mapList.Add(-1);
                optionsList.Add(new UITextMeshDropdown.Option(localizationHandler.GetText("Factions/Random/Name"), "", null, null));
            }

            var unitDefs = factionLookup.GetHostileUnits(factionIndex);

            for (var i = 0; i < unitDefs.Count; i++)
            {
                var unit = unitDefs[i];

                if (!clientSettings.Debug.ContentProfile.IsIncludedInProfile(unit.ContentProfile))
                    continue;

                mapList.Add(unit.UnitIndex);
                optionsList.Add(new UITextMeshDropdown.Option(localizationHandler.GetText(unit.NameKey), "", null, factionLookup.GetTroopDetails(unit.FactionIndex, unit.UnitIndex, unit.Stats.MaxTroopSize.GetValue(), TroopUpgradeType.Normal, unit.Stats.MaxTroopSize.GetValue())));

                if (unit.UnitIndex == defaultUnit)
                {
                    // IndexOf returns the first map position holding this unit index, which is the
                    // entry just added when no earlier entry has the same value.
                    defaultDropdownValue = mapList.IndexOf(unit.UnitIndex);
                }
            }

            map = mapList.ToArray();

            return optionsList;
        }

        /// <summary>
        /// Unlike the other builders, map is sized to every enum value, but it is filled in option
        /// order, so only the first entries (one per listed option) are meaningful.
        /// </summary>
        public static List<UITextMeshDropdown.Option> GetTroopUpgradeDropdownOptions(IFactionLookup factionLookup, IClientSettings clientSettings, TroopReference troopReference, IEnumLocalizer enumLocalizer, out TroopUpgradeType[] map, out int defaultDropdownValue)
        {
            var optionsList = new List<UITextMeshDropdown.Option>();
            defaultDropdownValue = 0;

            // Each upgrade type is tried in the order Enum.GetValues returns them, and each one
            // that passes becomes the next option.
            var troopUpgradeTypes = (TroopUpgradeType[])Enum.GetValues(typeof(TroopUpgradeType));

            map = new TroopUpgradeType[troopUpgradeTypes.Length];

            for (var i = 0; i < troopUpgradeTypes.Length; i++)
            {
                var type = troopUpgradeTypes[i];

                // Types for which GetUnit reports no exact upgrade match, or no unit at all, are
                // skipped.
                var unitDef = factionLookup.GetUnit(troopReference.FactionIndex, troopReference.UnitIndex, type, out var foundExactUpgradeType);

                // The content profile checked next belongs to the unit found for this upgrade
                // type, not to the base unit.
                if (unitDef == null || !foundExactUpgradeType)
                    continue;

                if (!clientSettings.Debug.ContentProfile.IsIncludedInProfile(unitDef.ContentProfile))
                    continue;

                // Writing at optionsList.Count before the Add keeps map[i] paired with option i.
                // Slots beyond the option count keep default(TroopUpgradeType).
                map[optionsList.Count] = type;

                var translation = enumLocalizer.GetTranslation(typeof(TroopUpgradeType), type.ToString());
                optionsList.Add(new UITextMeshDropdown.Option(translation.name, translation.tooltip, null, translation.tooltipDetails));

                if (type == troopReference.UpgradeType)
                {
                    // This stores the index of the option just added.
                    defaultDropdownValue = optionsList.Count - 1;
                }
            }

            return optionsList;
        }

        public static List<UITextMeshDropdown.Option> GetWielderDropdownOptions(IWielderLookup wielderLookup, ILocalizationHandler localizationHandler, CommanderReference defaultCommander, out CommanderReference[] map, out int defaultDropdownValue, IFieldContainer container)
        {
            // Only wielders flagged SelectableInTheLevelEditor are listed; there is no content
            // profile filter here. With no CommanderReferenceAttribute, Random is offered and maps
            // to CommanderReference.Random.
            var commanderAttribute = container.GetAttribute<CommanderReferenceAttribute>();

            var showRandom = commanderAttribute?.ShowRandom ?? true;

            var mapList = new List<CommanderReference>();
            var optionsList = new List<UITextMeshDropdown.Option>();
            defaultDropdownValue = 0;

            if (showRandom)
            {
                mapList.Add(CommanderReference.Random);
                optionsList.Add(new UITextMeshDropdown.Option(localizationHandler.GetText("Factions/Random/Name"), "", null, null));
            }

            var allWielders = wielderLookup.GetAll(false);

            foreach (var definition in allWielders)
            {
                if (!definition.SelectableInTheLevelEditor)
                    continue;

                var reference = new CommanderReference(definition.UniqueName);

                mapList.Add(reference);
                optionsList.Add(new UITextMeshDropdown.Option(localizationHandler.GetText(definition.NameKey), "", null, wielderLookup.GetDetails(reference, true, null)));

                // The default is matched with the == operator against a reference newly built from
                // the definition's UniqueName.
                if (defaultCommander == reference)
                {
                    defaultDropdownValue = mapList.Count - 1;
                }
            }

            map = mapList.ToArray();

            return optionsList;
        }

        public static List<UITextMeshDropdown.Option> GetBattleSurroundingDropdownOptions(IBattleSurroundingLookup lookup, ILocalizationHandler localizationHandler, string defaultValue, out BattleSurroundingReference[] map, out int defaultDropdownValue, IFieldContainer container)
        {
            // The Auto option is always first and maps to a reference with an empty identifier.
            // Every identifier from the lookup follows in the order the lookup yields them.
            defaultDropdownValue = 0;

            var optionList = new List<UITextMeshDropdown.Option>()
            {
                new UITextMeshDropdown.Option(localizationHandler.GetText("LevelEditor/Auto"), "", null, null)
            };
            var list = new List<BattleSurroundingReference>()
            {
                new BattleSurroundingReference() { identifier = string.Empty }
            };

            foreach (var identifier in lookup.GetAllIdentifiers())
            {
                var localLangKey = "LevelEditor/BattleSurroundings/" + identifier;

                list.Add(new BattleSurroundingReference() { identifier = identifier });
                // The name is looked up under "LevelEditor/BattleSurroundings/" plus the
                // identifier, with the identifier itself as the alternative text. The tooltip uses
                // the same key plus "/Tooltip", with an empty string as the alternative.
                optionList.Add(new UITextMeshDropdown.Option(localizationHandler.TryGetText(localLangKey, identifier), localizationHandler.TryGetText(localLangKey + "/Tooltip", string.Empty), null, null));

                if (defaultValue == identifier)
                {
                    defaultDropdownValue = list.Count - 1;
                }
            }

            map = list.ToArray();

            return optionList;
        }

        public static List<UITextMeshDropdown.Option> GetEnumDropdownOptions<T>(T currentValue, out int defaultDropdownValue, IEnumLocalizer enumLocalizer)
        {
            // The runtime type of currentValue is checked, and any non-enum value throws
            // InvalidOperationException before any options are built.
            var enumType = currentValue.GetType();
            if (!enumType.IsEnum)
                throw new InvalidOperationException("Cannot get enum dropdown options of a type that's not an ENUM!");

            var valuesList = ((T[])Enum.GetValues(typeof(T))).ToList();

            var optionsList = valuesList.Select(x =>
            {
                var translation = enumLocalizer.GetTranslation(enumType, x.ToString());
                return new UITextMeshDropdown.Option(translation.name, translation.tooltip, null, translation.tooltipDetails);
            }).ToList();

            // Option i corresponds to valuesList[i], so no map is returned. A value that is not a
            // declared member, such as a combination of flags, yields -1 here.
            defaultDropdownValue = valuesList.IndexOf(currentValue);

            return optionsList;
        }
    }
}
