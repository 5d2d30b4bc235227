/*
 * Lets the map settings tool edit which skills are banned for each of eight teams, keyed 0 to 7.
 * Initialize copies the tool's per-team sets into lists on a template object, and Draw builds one
 * editor field per team from it. ApplyChanges turns the lists back into sets and passes them to
 * the tool. The page is visible only when the debug content profile includes Tuning or the game
 * config returns true for the map editor key. Because || short-circuits, the config lookup runs
 * only when the profile check fails. Call Clear before drawing again, because each Draw appends
 * eight more mappings.
 */
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common;
using System.Collections.Generic;
using System.Linq;
using Fennelia.GameConfig;
using Fennelia.Utilities;

namespace SongsOfConquest.LevelEditor
   {
       /// <summary>
       /// Serializable holder with one list per team; the eight fields line up with keys 0 to 7 in
       /// Initialize and ApplyChanges. Its fields start as empty lists, so Draw has something to
       /// show before Initialize runs.
       /// </summary>
       [System.Serializable]
       public class BannedSkillsToDraw
       {
           public List<SongsOfConquest.SkillTypes> BannedSkillsForTeam0 = new();
           public List<SongsOfConquest.SkillTypes> BannedSkillsForTeam1 = new();
           public List<SongsOfConquest.SkillTypes> BannedSkillsForTeam2 = new();
           public List<SongsOfConquest.SkillTypes> BannedSkillsForTeam3 = new();
           public List<SongsOfConquest.SkillTypes> BannedSkillsForTeam4 = new();
           public List<SongsOfConquest.SkillTypes> BannedSkillsForTeam5 = new();
           public List<SongsOfConquest.SkillTypes> BannedSkillsForTeam6 = new();
           public List<SongsOfConquest.SkillTypes> BannedSkillsForTeam7 = new();
       }

       public class MapSettingsBannedSkillsContent : IMapSettingsToolUIContent
       {
           /// <summary>
           /// Working copy the editor fields are built on; the tool's data changes only when
           /// ApplyChanges reads this object back.
           /// </summary>
           private BannedSkillsToDraw _templateClass = new();

           private IMapSettingsTool _tool;
           private ILevelEditorFieldFactory _fieldFactory;
           private readonly IClientSettings _clientSettings;
           /// <summary>
           /// Read only by IsVisible, which casts it to ISimpleGameConfig; that cast throws if the
           /// given instance does not implement the interface.
           /// </summary>
           private readonly IGameConfig _gameConfig;

           /// <summary>
           /// Filled by Draw and emptied by Clear, which needs each entry to detach its handler and
           /// destroy its drawer.
           /// </summary>
           private List<FieldDrawerMapping> _drawerMappings = new();

           public string NameKey => "BannedSkills";

           /// <summary>
           /// Only allow this column to show up if the content profile is tuning, or if the game config explicitly allows bannign skills.
           /// </summary>
           public bool IsVisible => _clientSettings.Debug.ContentProfile.IsIncludedInProfile(ContentProfileType.Tuning) ||
                                    ((ISimpleGameConfig)_gameConfig).TryGetValue("mapEditor.allowBanningSkills", false);

           public MapSettingsBannedSkillsContent(IMapSettingsTool tool, ILevelEditorFieldFactory fieldFactory, IClientSettings clientSettings, IGameConfig gameConfig)
           {
               this._tool = tool;
               this._fieldFactory = fieldFactory;
               this._clientSettings = clientSettings;
               this._gameConfig = gameConfig;
           }

           public void Initialize()
           {
               // The dictionary indexer throws KeyNotFoundException if any key from 0 to 7 is
               // missing. ToList makes new lists, so the tool's sets stay as they are until
               // ApplyChanges.
               Dictionary<int, HashSet<SkillTypes>> dictionary = _tool.GetBannedSkillsPerTeam();
               _templateClass.BannedSkillsForTeam0 = dictionary[0].ToList();
               _templateClass.BannedSkillsForTeam1 = dictionary[1].ToList();
               _templateClass.BannedSkillsForTeam2 = dictionary[2].ToList();
               _templateClass.BannedSkillsForTeam3 = dictionary[3].ToList();
               _templateClass.BannedSkillsForTeam4 = dictionary[4].ToList();
               _templateClass.BannedSkillsForTeam5 = dictionary[5].ToList();
               _templateClass.BannedSkillsForTeam6 = dictionary[6].ToList();
               _templateClass.BannedSkillsForTeam7 = dictionary[7].ToList();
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
                   container.OnValueChanged += () => { mapping.RefreshVisibility(); };

                   mapSettingsMenu.AddDivider();
               }
           }

           public void Clear()
           {
               foreach (FieldDrawerMapping mapping in _drawerMappings)
               {
                   // The handler is removed before Destroy, so a later value change cannot refresh
                   // a destroyed drawer.
                   mapping.FieldContainer.OnValueChanged = null;
                   mapping.DataDrawer.Destroy();
               }

               _drawerMappings.Clear();
           }

           public void ApplyChanges()
           {
               // Every key from 0 to 7 gets a set, even when its list is empty, so the tool always
               // receives all eight teams.
               Dictionary<int, HashSet<SkillTypes>> dictionary = new();
               for (int i = 0; i < 8; ++i)
                   dictionary[i] = new HashSet<SkillTypes>();
            
               // A skill listed twice for team 0 is stored once, because a set keeps each value
               // only once.
               dictionary[0].AddRange(_templateClass.BannedSkillsForTeam0);
               dictionary[1].AddRange(_templateClass.BannedSkillsForTeam1);
               dictionary[2].AddRange(_templateClass.BannedSkillsForTeam2);
               dictionary[3].AddRange(_templateClass.BannedSkillsForTeam3);
               dictionary[4].AddRange(_templateClass.BannedSkillsForTeam4);
               dictionary[5].AddRange(_templateClass.BannedSkillsForTeam5);
               dictionary[6].AddRange(_templateClass.BannedSkillsForTeam6);
               dictionary[7].AddRange(_templateClass.BannedSkillsForTeam7);
            
               _tool.SetBannedSkillsPerTeam(dictionary);
           }
       }
   }
