/*
 * Writes the tooltip for a hostile encounter whose troops are chosen at random. It starts with the
 * same battle map, encounter and surrounding lines as the fixed hostile drawer. It then shows the
 * random troop settings: faction, tier, gold value, troop count and upgrade. It ends with any
 * active area, pre-battle or post-battle trigger. Enum values are localized through EnumLocalizer
 * by their name string.
 */
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(IsRandomHostileComponent))]
    [Preserve]
    public class IsRandomHostileComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, 
            IMapEntityComponentBlueprint component)
        {
            // The data object is filled from the entity before any field is read, so the values
            // shown are this entity's.
            var data = component.CreateOverridableData() as IsRandomHostileComponentOverridableData;
            
            entity.Format.PopulateOverridableData(ObjectSerializer, data);

            if (!string.IsNullOrEmpty(data.BattleMapName))
            {
                details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsGuardedComponent/BattleMap")+ ": <hl>"+data.BattleMapName+"</hl>\n");
            }
            
            if (!string.IsNullOrEmpty(data.EncounterName))
            {
                details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsHostileComponent/EncounterName") + ": <hl>"+data.EncounterName+"</hl>\n");
            }
            
            // Only a non-empty identifier adds a line, and it shows the identifier as stored.
            if (!string.IsNullOrEmpty(data.BattleSurrounding.identifier))
            {
                details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsHostileComponent/BattleSurrounding")+ ": <hl>"+data.BattleSurrounding.identifier+"</hl>\n");
            }
            
            // The faction is looked up by its index. When the lookup returns null, the literal
            // "Unknown" is shown instead of a localized name.
            var faction = FactionLookup.GetFaction(data.RandomTroopReference.faction.FactionIndex);
            var factionText = "Unknown";

            if (faction != null)
            {
                factionText = LocalizationHandler.GetText(faction.NameKey);
            }

            // Tier and upgrade are turned into their enum names so EnumLocalizer can find the
            // matching translation entry.
            var tierTrans = EnumLocalizer.GetTranslation(typeof(TroopTier), data.RandomTroopReference.tier.ToString());
            var upgradeTrans = EnumLocalizer.GetTranslation(typeof(TroopUpgradeType), data.RandomTroopReference.upgrade.ToString());
            
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsRandomHostileComponent/Faction") +  ": <hl>"+factionText+"</hl>\n");
            // This tier label key is also used by the random artifact pickup drawer.
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsRandomHostileComponent/Tier") +  ": <hl>"+  tierTrans.name+"</hl>\n");
            // After the localized label come the fixed words " Value:" or " Count:", then the
            // highlighted number, e.g. label Value: <hl>500</hl>.
            details.Texts.Add($"{LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsRandomHostileComponent/GoldValue")} Value: <hl>{data.RandomTroopReference.goldValue}</hl>\n");
            details.Texts.Add($"{LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsRandomHostileComponent/TroopCount")} Count: <hl>{data.RandomTroopReference.troopCount}</hl>\n");
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsRandomHostileComponent/Upgrade") +  ": <hl>" + upgradeTrans.name +"</hl>\n");
            
            // The trigger blocks match the fixed hostile drawer: each appears only when Active,
            // and the area trigger adds its description and radius lines first.
            if (data.AreaTrigger.State == CommanderTriggerState.Active)
            {
                details.Texts.Add("\n" + LocalizationHandler.GetText("LevelEditor/Tooltip/AreaTrigger"));
                details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/AreaTrigger/Description") ?? "");
                details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/Radius", data.AreaTrigger.Distance) ?? "");
                AddTriggerData(details, data.AreaTrigger.TriggerIdentifier, data.AreaTrigger.TriggerData);
            }
            
            if (data.PreBattleTrigger.State == CommanderTriggerState.Active)
            {
                details.Texts.Add("\n<hl>"+LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/CommanderSpawnpointComponent/PreBattleTrigger")+"</hl>");
                AddTriggerData(details, data.PreBattleTrigger.TriggerIdentifier, data.PreBattleTrigger.TriggerData);
            }
            
            if (data.PostBattleTrigger.State == CommanderTriggerState.Active)
            {
                details.Texts.Add("\n<hl>"+LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/CommanderSpawnpointComponent/PostBattleTrigger")+"</hl>");
                AddTriggerData(details, data.PostBattleTrigger.TriggerIdentifier, data.PostBattleTrigger.TriggerData);
            }
        }
    }
}
