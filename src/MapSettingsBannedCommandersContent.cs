/*
 * Lets the map settings tool edit which commanders are banned for each of eight teams, keyed 0 to
 * 7. Initialize copies the tool's per-team sets into lists on a template object, and Draw builds
 * one editor field per team from that object. ApplyChanges turns the lists back into sets and
 * hands them to the tool. Call Initialize before Draw so the fields show current data. Call Clear
 * before drawing again, because each Draw appends eight more mappings.
 */
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common;
using SongsOfConquest.UI;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.LevelEditor
{
    public class MapSettingsBannedCommandersContent : IMapSettingsToolUIContent
    {
        /// <summary>
        /// Working copy that the editor fields are built on; the tool only sees it again when
        /// ApplyChanges reads it back.
        /// </summary>
        private BannedCommandersToDraw _templateClass = new();

        private IMapSettingsTool _tool;
        private ILevelEditorFieldFactory _fieldFactory;
        private readonly IClientSettings _clientSettings;

        /// <summary>
        /// Filled by Draw and emptied by Clear, which needs each mapping to detach its handler and
        /// destroy its drawer.
        /// </summary>
        private List<FieldDrawerMapping> _drawerMappings = new();

        public string NameKey => "BannedCommanders";

        public bool IsVisible => true;

        public MapSettingsBannedCommandersContent(IMapSettingsTool tool, ILevelEditorFieldFactory fieldFactory, IClientSettings clientSettings)
        {
            this._tool = tool;
            this._fieldFactory = fieldFactory;
            this._clientSettings = clientSettings;
        }

        public void Initialize()
        {
            // The dictionary indexer throws KeyNotFoundException if any key from 0 to 7 is
            // missing. ToList makes new lists, so edits in the fields leave the tool's sets
            // untouched until ApplyChanges.
            Dictionary<int, HashSet<CommanderReference>> dictionary = _tool.GetBannedCommandersPerTeam(); 
            _templateClass.BannedCommandersForTeam0 = dictionary[0].ToList();
            _templateClass.BannedCommandersForTeam1 = dictionary[1].ToList();
            _templateClass.BannedCommandersForTeam2 = dictionary[2].ToList();
            _templateClass.BannedCommandersForTeam3 = dictionary[3].ToList();
            _templateClass.BannedCommandersForTeam4 = dictionary[4].ToList();
            _templateClass.BannedCommandersForTeam5 = dictionary[5].ToList();
            _templateClass.BannedCommandersForTeam6 = dictionary[6].ToList();
            _templateClass.BannedCommandersForTeam7 = dictionary[7].ToList();
        }

        public void Draw(MapSettingsToolUI mapSettingsMenu)
        {
            var drawers = LevelEditorFieldDrawer.GetFor(_clientSettings, _templateClass);

            // drawers[i] throws unless GetFor returns at least eight drawers for the template
            // object.
            for (int i = 0; i < 8; i++)
            {
                var container = _fieldFactory.CreateContainer(drawers[i]);
                var mapping = _fieldFactory.CreateDrawer(_templateClass, container);
                mapping.DataDrawer.Create(mapping.MenuFactory);

                _drawerMappings.Add(mapping);

                mapping.RefreshVisibility();
                
                // The lambda captures this iteration's mapping, so a change refreshes only the
                // field that changed.
                container.OnValueChanged += () =>
                {
                    mapping.RefreshVisibility();
                };
                
                mapSettingsMenu.AddDivider();
            }
        }

        public void Clear()
        {
            foreach (FieldDrawerMapping mapping in _drawerMappings)
            {
                // Detaching the handler before Destroy stops a later value change from refreshing
                // a drawer that is already destroyed.
                mapping.FieldContainer.OnValueChanged = null;
                mapping.DataDrawer.Destroy();
            }

            _drawerMappings.Clear();
        }

        public void ApplyChanges()
        {
            // Every key from 0 to 7 gets a set, even when its list is empty, so the tool always
            // receives all eight teams. A commander listed twice for one team is stored once in
            // the set.
            Dictionary<int, HashSet<CommanderReference>> dictionary = new();
            for (int i = 0; i < 8; ++i)
                dictionary[i] = new HashSet<CommanderReference>();
            
            dictionary[0].AddRange(_templateClass.BannedCommandersForTeam0);
            dictionary[1].AddRange(_templateClass.BannedCommandersForTeam1);
            dictionary[2].AddRange(_templateClass.BannedCommandersForTeam2);
            dictionary[3].AddRange(_templateClass.BannedCommandersForTeam3);
            dictionary[4].AddRange(_templateClass.BannedCommandersForTeam4);
            dictionary[5].AddRange(_templateClass.BannedCommandersForTeam5);
            dictionary[6].AddRange(_templateClass.BannedCommandersForTeam6);
            dictionary[7].AddRange(_templateClass.BannedCommandersForTeam7);
            
            _tool.SetBannedCommandersPerTeam(dictionary);
        }
    }
}
