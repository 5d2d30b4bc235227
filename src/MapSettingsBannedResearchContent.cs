/*
 * Lets the map settings tool edit which research types are banned for each of eight teams, keyed 0
 * to 7. Initialize reads the tool's per-team sets and wraps each ResearchTypes value in a
 * ResearchWrapper inside a list on the template object. Draw builds one editor field per team from
 * that object. ApplyChanges unwraps the lists back into sets and passes them to the tool. Call
 * Initialize before Draw. Call Clear before drawing again, because each Draw appends eight more
 * mappings to the same list.
 */
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Settings;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Serializable holder with one list per team; the eight fields line up with keys 0 to 7 in
    /// Initialize and ApplyChanges. Its fields are created empty, so Draw still has lists to show
    /// if Initialize has not run.
    /// </summary>
    [System.Serializable]
    public class BannedResearchToDraw
    {
        public List<ResearchWrapper> BannedResearchForTeam0 = new();
        public List<ResearchWrapper> BannedResearchForTeam1 = new();
        public List<ResearchWrapper> BannedResearchForTeam2 = new();
        public List<ResearchWrapper> BannedResearchForTeam3 = new();
        public List<ResearchWrapper> BannedResearchForTeam4 = new();
        public List<ResearchWrapper> BannedResearchForTeam5 = new();
        public List<ResearchWrapper> BannedResearchForTeam6 = new();
        public List<ResearchWrapper> BannedResearchForTeam7 = new();
    }

    public class MapSettingsBannedResearchContent : IMapSettingsToolUIContent
    {
        /// <summary>
        /// Working copy the editor fields are built on; the tool's data changes only when
        /// ApplyChanges reads this object back.
        /// </summary>
        private BannedResearchToDraw _templateClass = new();
        
        private IMapSettingsTool _tool;
        private ILevelEditorFieldFactory _fieldFactory;
        private readonly IClientSettings _clientSettings;

        /// <summary>
        /// Filled by Draw and emptied by Clear, which uses each entry to detach its handler and
        /// destroy its drawer.
        /// </summary>
        private List<FieldDrawerMapping> _drawerMappings = new();

        public string NameKey => "BannedResearch";

        public bool IsVisible => true;
        
        public MapSettingsBannedResearchContent(IMapSettingsTool tool, ILevelEditorFieldFactory fieldFactory, IClientSettings clientSettings)
        {
            this._tool = tool;
            this._fieldFactory = fieldFactory;
            this._clientSettings = clientSettings;
        }
        
        public void Initialize()
        {
            // The dictionary indexer throws KeyNotFoundException if any key from 0 to 7 is
            // missing.
            Dictionary<int, HashSet<ResearchTypes>> dictionary = _tool.GetBannedResearchPerTeam();
            // Each value gets a new wrapper in a new list, so edits in the fields do not touch the
            // tool's sets until ApplyChanges.
            _templateClass.BannedResearchForTeam0 = dictionary[0].Select(x => new ResearchWrapper(x)).ToList();
            _templateClass.BannedResearchForTeam1 = dictionary[1].Select(x => new ResearchWrapper(x)).ToList();
            _templateClass.BannedResearchForTeam2 = dictionary[2].Select(x => new ResearchWrapper(x)).ToList();
            _templateClass.BannedResearchForTeam3 = dictionary[3].Select(x => new ResearchWrapper(x)).ToList();
            _templateClass.BannedResearchForTeam4 = dictionary[4].Select(x => new ResearchWrapper(x)).ToList();
            _templateClass.BannedResearchForTeam5 = dictionary[5].Select(x => new ResearchWrapper(x)).ToList();
            _templateClass.BannedResearchForTeam6 = dictionary[6].Select(x => new ResearchWrapper(x)).ToList();
            _templateClass.BannedResearchForTeam7 = dictionary[7].Select(x => new ResearchWrapper(x)).ToList();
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
                
                // Each lambda captures the mapping from its own iteration, so a change refreshes
                // only that field's visibility.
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
                // Assigning null removes the handler added in Draw before the drawer is destroyed,
                // so no refresh reaches a destroyed drawer.
                mapping.FieldContainer.OnValueChanged = null;
                mapping.DataDrawer.Destroy();
            }

            _drawerMappings.Clear();
        }
        
        public void ApplyChanges()
        {
            // Every key from 0 to 7 gets a set, even when its list is empty, so the tool always
            // receives all eight teams.
            Dictionary<int, HashSet<ResearchTypes>> dictionary = new();
            for (int i = 0; i < 8; ++i)
                dictionary[i] = new HashSet<ResearchTypes>();

            // Each wrapper is unwrapped to its ResearchType. For example, two wrappers holding the
            // same value for team 0 give one entry in that set.
            dictionary[0].AddRange(_templateClass.BannedResearchForTeam0.Select(x => x.ResearchType));
            dictionary[1].AddRange(_templateClass.BannedResearchForTeam1.Select(x => x.ResearchType));
            dictionary[2].AddRange(_templateClass.BannedResearchForTeam2.Select(x => x.ResearchType));
            dictionary[3].AddRange(_templateClass.BannedResearchForTeam3.Select(x => x.ResearchType));
            dictionary[4].AddRange(_templateClass.BannedResearchForTeam4.Select(x => x.ResearchType));
            dictionary[5].AddRange(_templateClass.BannedResearchForTeam5.Select(x => x.ResearchType));
            dictionary[6].AddRange(_templateClass.BannedResearchForTeam6.Select(x => x.ResearchType));
            dictionary[7].AddRange(_templateClass.BannedResearchForTeam7.Select(x => x.ResearchType));
            
            _tool.SetBannedResearchPerTeam(dictionary);
        }
    }
}
