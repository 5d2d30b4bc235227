/*
 * Lets an editor user view and change each of eight teams' lose conditions, plus a custom lose
 * text. Initialize copies the tool's per-team sets into the eight lists of a shared
 * LoseConditionsToDraw holder, and Draw builds one field container per team over that holder.
 * ApplyChanges turns the lists back into sets and hands them to the tool. Initialize has to run
 * before Draw so the fields show the tool's current data. Clear detaches and destroys every drawer
 * that Draw created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using static SongsOfConquest.Common.Map.MapFormat;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Holds one public list per team so field drawers can build editable fields for each list.
    /// Team indices 0 to 7 map to the eight list fields.
    /// </summary>
    [Serializable]
    public class LoseConditionsToDraw
    {
        public List<AdventureMapMetadata.LoseCondition> LoseConditionsForTeam0 = new();
        public List<AdventureMapMetadata.LoseCondition> LoseConditionsForTeam1 = new();
        public List<AdventureMapMetadata.LoseCondition> LoseConditionsForTeam2 = new();
        public List<AdventureMapMetadata.LoseCondition> LoseConditionsForTeam3 = new();
        public List<AdventureMapMetadata.LoseCondition> LoseConditionsForTeam4 = new();
        public List<AdventureMapMetadata.LoseCondition> LoseConditionsForTeam5 = new();
        public List<AdventureMapMetadata.LoseCondition> LoseConditionsForTeam6 = new();
        public List<AdventureMapMetadata.LoseCondition> LoseConditionsForTeam7 = new();

        /// <summary>
        /// Overwrites Team on every condition with the index of the list holding it. A condition
        /// moved between lists in the UI then takes its new list's team. For example, a condition
        /// sitting in LoseConditionsForTeam3 gets Team = 3 whatever it held before.
        /// </summary>
        public void SetCorrectTeams()
        {
            foreach(AdventureMapMetadata.LoseCondition loseCondition in LoseConditionsForTeam0) loseCondition.Team = 0;
            foreach(AdventureMapMetadata.LoseCondition loseCondition in LoseConditionsForTeam1) loseCondition.Team = 1;
            foreach(AdventureMapMetadata.LoseCondition loseCondition in LoseConditionsForTeam2) loseCondition.Team = 2;
            foreach(AdventureMapMetadata.LoseCondition loseCondition in LoseConditionsForTeam3) loseCondition.Team = 3;
            foreach(AdventureMapMetadata.LoseCondition loseCondition in LoseConditionsForTeam4) loseCondition.Team = 4;
            foreach(AdventureMapMetadata.LoseCondition loseCondition in LoseConditionsForTeam5) loseCondition.Team = 5;
            foreach(AdventureMapMetadata.LoseCondition loseCondition in LoseConditionsForTeam6) loseCondition.Team = 6;
            foreach(AdventureMapMetadata.LoseCondition loseCondition in LoseConditionsForTeam7) loseCondition.Team = 7;
        }
    }
    
    public class MapSettingsLoseConditionsContent : IMapSettingsToolUIContent
    {
        public MapSettingsLoseConditionsContent(IMapSettingsTool tool, ILevelEditorFieldFactory fieldFactory, IClientSettings clientSettings)
        {
            _tool = tool;
            _fieldFactory = fieldFactory;
            _clientSettings = clientSettings;
        }

        // IMapSettingsToolUIContent
        public string NameKey => "LoseConditions";
        public bool IsVisible => true;

        /// <summary>
        /// The tool's dictionary must contain keys 0 through 7, or the indexer throws
        /// KeyNotFoundException. ToList gives each team a new list, so adding or removing entries
        /// does not touch the tool's sets. The condition objects are still shared references,
        /// because LoseCondition is a class, as the Team assignment in foreach shows.
        /// </summary>
        public void Initialize()
        {
            Dictionary<int, HashSet<AdventureMapMetadata.LoseCondition>> loseConditionsPerTeam = _tool.GetLoseConditionsPerTeam();
            _templateClass.LoseConditionsForTeam0 = loseConditionsPerTeam[0].ToList();
            _templateClass.LoseConditionsForTeam1 = loseConditionsPerTeam[1].ToList();
            _templateClass.LoseConditionsForTeam2 = loseConditionsPerTeam[2].ToList();
            _templateClass.LoseConditionsForTeam3 = loseConditionsPerTeam[3].ToList();
            _templateClass.LoseConditionsForTeam4 = loseConditionsPerTeam[4].ToList();
            _templateClass.LoseConditionsForTeam5 = loseConditionsPerTeam[5].ToList();
            _templateClass.LoseConditionsForTeam6 = loseConditionsPerTeam[6].ToList();
            _templateClass.LoseConditionsForTeam7 = loseConditionsPerTeam[7].ToList();
        }
        
        /// <summary>
        /// drawers[i] is read for i from 0 to 7, so GetFor must return at least eight drawers for
        /// the holder.
        /// </summary>
        public void Draw(MapSettingsToolUI mapSettingsMenu)
        {
            // Prepare
            List<LevelEditorFieldDrawer> drawers = LevelEditorFieldDrawer.GetFor(_clientSettings, _templateClass);

            // Custom
            IUITextMeshInputField customTextInput = mapSettingsMenu.AddInputField("Custom text", "", _tool.CustomLoseText, (x) => { _tool.CustomLoseText = x.InputFieldValue; });
            customTextInput.SetContentType(InputFieldContentType.Standard);
            
            const int amountOfTeams = 8;
            for (int i = 0; i < amountOfTeams; i++)
            {
                IFieldContainer container = _fieldFactory.CreateContainer(drawers[i]);
                // Every mapping is built over the whole holder and only differs by the container
                // for team i.
                FieldDrawerMapping drawerMapping = _fieldFactory.CreateDrawer(_templateClass, container);
                
                drawerMapping.DataDrawer.Create(drawerMapping.MenuFactory);
                // Kept so Clear can later unhook and destroy these drawers.
                _drawerMappings.Add(drawerMapping);

                drawerMapping.RefreshVisibility();
                // drawerMapping is declared inside the loop, so each handler refreshes its own
                // team's mapping and not the last one created.
                container.OnValueChanged += () => { drawerMapping.RefreshVisibility(); };
                
                mapSettingsMenu.AddDivider();
            }
        }
        
        /// <summary>
        /// Assigning null removes all handlers on the container, including the visibility refresh
        /// added in Draw, before the drawer is destroyed.
        /// </summary>
        public void Clear()
        {
            foreach (FieldDrawerMapping drawerMapping in _drawerMappings)
            {
                drawerMapping.FieldContainer.OnValueChanged = null;
                drawerMapping.DataDrawer.Destroy();
            }
            
            _drawerMappings.Clear();
        }

        /// <summary>
        /// Team values are restamped before the sets are built, so the tool receives conditions
        /// whose Team matches the list they were edited in. Adding to a HashSet collapses
        /// duplicates within one team, using LoseCondition's equality.
        /// </summary>
        public void ApplyChanges()
        {
            // Lose conditions
            Dictionary<int, HashSet<AdventureMapMetadata.LoseCondition>> afterChangedConditions = new();
            for (int i = 0; i < 8; i++) afterChangedConditions[i] = new HashSet<AdventureMapMetadata.LoseCondition>();
            _templateClass.SetCorrectTeams();
            afterChangedConditions[0].AddRange(_templateClass.LoseConditionsForTeam0);
            afterChangedConditions[1].AddRange(_templateClass.LoseConditionsForTeam1);
            afterChangedConditions[2].AddRange(_templateClass.LoseConditionsForTeam2);
            afterChangedConditions[3].AddRange(_templateClass.LoseConditionsForTeam3);
            afterChangedConditions[4].AddRange(_templateClass.LoseConditionsForTeam4);
            afterChangedConditions[5].AddRange(_templateClass.LoseConditionsForTeam5);
            afterChangedConditions[6].AddRange(_templateClass.LoseConditionsForTeam6);
            afterChangedConditions[7].AddRange(_templateClass.LoseConditionsForTeam7);
            
            _tool.SetLoseConditionsPerTeam(afterChangedConditions);
        }
        
        private IMapSettingsTool _tool;
        private ILevelEditorFieldFactory _fieldFactory;
        private readonly IClientSettings _clientSettings;
        /// <summary>
        /// The editor fields write straight into this holder, and Initialize replaces its lists.
        /// </summary>
        private LoseConditionsToDraw _templateClass = new();
        private List<FieldDrawerMapping> _drawerMappings = new();
    }
}
