/*
 * Edits per-team building bans in the map settings tool for eight teams. Initialize copies the
 * tool's banned (entity, level) pairs into the eight lists of a BannedBuildingsToDraw template.
 * Draw builds field drawers over that template, so UI edits change those lists directly.
 * ApplyChanges turns the lists back into per-team sets and hands them to the tool, and Clear
 * detaches and destroys the drawers made by Draw. If Initialize has not run, the lists start
 * empty.
 */
using Fennelia.UI;
using SongsOfConquest.Client.Menu.Loading;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using SongsOfConquest.Client.Utilities.TinyCoroutine;
using Zenject;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Applications.Client;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Draw indexes the drawers that LevelEditorFieldDrawer returns for this object from 0 to 7,
	/// one per team list.
	/// </summary>
	[Serializable]
	public class BannedBuildingsToDraw
	{
		public List<BannedBuildingReference> BannedBuildingsForTeam0 = new();
		public List<BannedBuildingReference> BannedBuildingsForTeam1 = new();
		public List<BannedBuildingReference> BannedBuildingsForTeam2 = new();
		public List<BannedBuildingReference> BannedBuildingsForTeam3 = new();
		public List<BannedBuildingReference> BannedBuildingsForTeam4 = new();
		public List<BannedBuildingReference> BannedBuildingsForTeam5 = new();
		public List<BannedBuildingReference> BannedBuildingsForTeam6 = new();
		public List<BannedBuildingReference> BannedBuildingsForTeam7 = new();
	}

	public class MapSettingsBannedBuildingsContent : IMapSettingsToolUIContent
	{
		private IMapSettingsTool _tool;
		private ILevelEditorFieldFactory _fieldFactory;
		private readonly IClientSettings _clientSettings;

		/// <summary>
		/// This template is the live backing store: drawers edit its lists, and ApplyChanges reads
		/// them back.
		/// </summary>
		private BannedBuildingsToDraw _templateClass = new();

		/// <summary>
		/// Mappings are kept so that Clear can detach handlers and destroy the drawers created in
		/// Draw.
		/// </summary>
		private List<FieldDrawerMapping> _drawerMappings = new();
		
		public MapSettingsBannedBuildingsContent(IMapSettingsTool tool, ILevelEditorFieldFactory fieldFactory, IClientSettings clientSettings)
		{
			_tool = tool;
			_fieldFactory = fieldFactory;
			_clientSettings = clientSettings;
		}

		public string NameKey => "BannedBuildings";

		public bool IsVisible => true;
		
		public void Initialize()
		{
			// The result must have entries for indices 0 through 7. Each element's Item1 and Item2
			// become the two constructor arguments of a BannedBuildingReference.
			var banned = _tool.GetBannedBuildingsPerTeam();
			
			_templateClass.BannedBuildingsForTeam0 = banned[0].Select(e => new BannedBuildingReference(e.Item1, e.Item2)).ToList();
			_templateClass.BannedBuildingsForTeam1 = banned[1].Select(e => new BannedBuildingReference(e.Item1, e.Item2)).ToList();
			_templateClass.BannedBuildingsForTeam2 = banned[2].Select(e => new BannedBuildingReference(e.Item1, e.Item2)).ToList();
			_templateClass.BannedBuildingsForTeam3 = banned[3].Select(e => new BannedBuildingReference(e.Item1, e.Item2)).ToList();
			_templateClass.BannedBuildingsForTeam4 = banned[4].Select(e => new BannedBuildingReference(e.Item1, e.Item2)).ToList();
			_templateClass.BannedBuildingsForTeam5 = banned[5].Select(e => new BannedBuildingReference(e.Item1, e.Item2)).ToList();
			_templateClass.BannedBuildingsForTeam6 = banned[6].Select(e => new BannedBuildingReference(e.Item1, e.Item2)).ToList();
			_templateClass.BannedBuildingsForTeam7 = banned[7].Select(e => new BannedBuildingReference(e.Item1, e.Item2)).ToList();
		}
		
		public void Draw(MapSettingsToolUI mapSettingsMenu)
		{
			var fieldDrawers = LevelEditorFieldDrawer.GetFor(_clientSettings, _templateClass);

			// The count 8 matches the template's eight team lists, so fieldDrawers needs at least
			// eight entries.
			int divs = 8;
			
			for (int i = 0; i < divs; i++)
			{
				IFieldContainer parent = _fieldFactory.CreateContainer(fieldDrawers[i]);
		
				var drawerMapping = _fieldFactory.CreateDrawer(_templateClass, parent);
				drawerMapping.DataDrawer.Create(drawerMapping.MenuFactory);
				_drawerMappings.Add(drawerMapping);
				
				// Visibility is set once before any value changes, so the initial state is correct
				// too.
				drawerMapping.RefreshVisibility(true);
				
				//Update visibility based value behaviours
				parent.OnValueChanged += () =>
				{
					// The lambda captures this iteration's drawerMapping, because the variable is
					// declared inside the loop body, so each container refreshes only its own
					// drawer.
					drawerMapping.RefreshVisibility(true);
				};
				
				// A divider follows every team section, including the last one.
				mapSettingsMenu.AddDivider(8);
			}
		}

		public void Clear()
		{
			foreach (var mapping in _drawerMappings)
			{
				// Assigning null removes all handlers on the container at once, not only one
				// subscriber.
				mapping.FieldContainer.OnValueChanged = null;
				mapping.DataDrawer.Destroy();
			}
			// Emptying the list keeps a later Clear from destroying the same drawers twice.
			_drawerMappings.Clear();
		}
		
		public void ApplyChanges()
		{
			// A set is created for every team first, so all eight keys exist even when a list is
			// empty. HashSet merges duplicates: two references to the same building at level 2
			// become one entry.
			var banned = new Dictionary<int, HashSet<(AdventureMapEntities, int)>>();
			for (int i = 0; i < 8; i++)
			{
				banned[i] = new();
			}
			
			//Fill dictionary
			banned[0].AddRange(_templateClass.BannedBuildingsForTeam0.Select(b => (b.Building.Building, b.Level)));
			banned[1].AddRange(_templateClass.BannedBuildingsForTeam1.Select(b => (b.Building.Building, b.Level)));
			banned[2].AddRange(_templateClass.BannedBuildingsForTeam2.Select(b => (b.Building.Building, b.Level)));
			banned[3].AddRange(_templateClass.BannedBuildingsForTeam3.Select(b => (b.Building.Building, b.Level)));
			banned[4].AddRange(_templateClass.BannedBuildingsForTeam4.Select(b => (b.Building.Building, b.Level)));
			banned[5].AddRange(_templateClass.BannedBuildingsForTeam5.Select(b => (b.Building.Building, b.Level)));
			banned[6].AddRange(_templateClass.BannedBuildingsForTeam6.Select(b => (b.Building.Building, b.Level)));
			banned[7].AddRange(_templateClass.BannedBuildingsForTeam7.Select(b => (b.Building.Building, b.Level)));
			
			// The tool gets the newly built sets; the template lists themselves are left as they
			// are.
			_tool.SetBannedBuildingsPerTeam(banned);
		}
	}
}
