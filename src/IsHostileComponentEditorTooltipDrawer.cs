/*
 * Writes the tooltip for a hostile encounter. It shows the battle map, encounter name and
 * surrounding when they are set, then each of nine troop slots with a positive size, then the most
 * valuable troop. It ends with the details of any active area, pre-battle or post-battle trigger.
 * A local function formats one troop reference, either as a random placeholder or as a pluralized
 * unit name with its troop value. Lines go into details.Texts in the order written here, so the
 * tooltip reads top to bottom in that order.
 */
using System;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(IsHostileComponent))]
    [Preserve]
    public class IsHostileComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, 
            IMapEntityComponentBlueprint component)
        {
            // Formats one slot as its size followed by a name. For example, a concrete reference
            // of size 12 gives "12 <hl>plural name</hl> (Value: v)", where v is the value
            // FactionLookup returns for that reference.
            string GetUnitText(TroopReference reference)
            {
                // A random reference has no concrete unit to look up, so only its size and a
                // highlighted random label are shown.
                if (reference.IsRandom)
                {
                    var randomText = "<hl>"+ LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsHostileComponent/Random")+"</hl>";
                    return $"{reference.Size} {randomText}";
                }
                
                var unit =
                    FactionLookup.GetUnit(reference);

                // GetPluralText picks the plural form from the troop size, so a size of 1 and a
                // size of 12 can use different forms.
                return $"{reference.Size} <hl>{LocalizationHandler.GetPluralText(unit.NameKey, reference.Size)}</hl>" +
                       $" ({LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsHostileComponent/Value")}: {FactionLookup.GetTroopValue(reference)})"; 
            }

            // The data object is created fresh and then filled from the entity, so every field
            // read below reflects this entity's settings.
            var data = component.CreateOverridableData() as IsHostileComponentOverridableData;
            
            entity.Format.PopulateOverridableData(ObjectSerializer, data);

            if (!string.IsNullOrEmpty(data.BattleMapName))
            {
                // The battle map label reuses the IsGuardedComponent localization key.
                details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsGuardedComponent/BattleMap")+ ": <hl>"+data.BattleMapName+"</hl>\n");
            }
            
            if (!string.IsNullOrEmpty(data.EncounterName))
            {
                details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsHostileComponent/EncounterName") + ": <hl>"+data.EncounterName+"</hl>\n");
            }

            // The surrounding line appears only when its identifier is non-empty, and it shows the
            // raw identifier rather than a translated name.
            if (!string.IsNullOrEmpty(data.BattleSurrounding.identifier))
            {
                details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsHostileComponent/BattleSurrounding")+ ": <hl>"+data.BattleSurrounding.identifier+"</hl>\n");
            }
            
            // Slots are checked one by one in fixed order. A slot whose size is zero or less is
            // treated as empty and gets no line.
            if (data.Troop1.Size > 0) { details.Texts.Add(GetUnitText(data.Troop1)+ "\n"); }
            if (data.Troop2.Size > 0) { details.Texts.Add(GetUnitText(data.Troop2)+ "\n"); }
            if (data.Troop3.Size > 0) { details.Texts.Add(GetUnitText(data.Troop3)+ "\n"); }
            if (data.Troop4.Size > 0) { details.Texts.Add(GetUnitText(data.Troop4)+ "\n"); }
            if (data.Troop5.Size > 0) { details.Texts.Add(GetUnitText(data.Troop5)+ "\n"); }
            if (data.Troop6.Size > 0) { details.Texts.Add(GetUnitText(data.Troop6)+ "\n"); }
            if (data.Troop7.Size > 0) { details.Texts.Add(GetUnitText(data.Troop7)+ "\n"); }
            if (data.Troop8.Size > 0) { details.Texts.Add(GetUnitText(data.Troop8)+ "\n"); }
            if (data.Troop9.Size > 0) { details.Texts.Add(GetUnitText(data.Troop9)+ "\n"); }

            // All nine slots, empty ones included, go to GetMostValuableTroop. Its result is
            // formatted with the same helper.
            var mostValuableTroop =
                FactionLookup.GetMostValuableTroop(new[] { data.Troop1, data.Troop2, data.Troop3,
                    data.Troop4, data.Troop5, data.Troop6, data.Troop7, data.Troop8, data.Troop9 });
            
            // This line is added unconditionally, whatever the slots hold.
            details.Texts.Add("\n"+ LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsHostileComponent/MostValuable") +  ": <hl>"+GetUnitText(mostValuableTroop)+"</hl>\n");

            // Each trigger block appears only when its state is Active. The area trigger adds a
            // description line and a radius line before its trigger data.
            if (data.AreaTrigger.State == CommanderTriggerState.Active)
            {
                details.Texts.Add("\n" + LocalizationHandler.GetText("LevelEditor/Tooltip/AreaTrigger"));
                // The ?? turns a null lookup result into an empty line instead of adding null.
                details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/AreaTrigger/Description") ?? "");
                // The trigger distance is passed as a format argument into the radius text.
                details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/Radius", data.AreaTrigger.Distance) ?? "");
                AddTriggerData(details, data.AreaTrigger.TriggerIdentifier, data.AreaTrigger.TriggerData);
            }
            
            if (data.PreBattleTrigger.State == CommanderTriggerState.Active)
            {
                // The pre-battle and post-battle headings reuse the CommanderSpawnpointComponent
                // localization keys.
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
