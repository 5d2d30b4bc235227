/*
 * Provides the tab for win conditions and custom win text. Initialize copies the tool's current
 * conditions into a working list, the toggles edit that list, and ApplyChanges writes it back on
 * confirm. The custom text field instead writes to the tool as soon as its callback fires.
 */
namespace SongsOfConquest.LevelEditor
{
	using SongsOfConquest.Client.UI;
	using SongsOfConquest.Common.Localization;
	using SongsOfConquest.Common.Map;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class MapSettingsWinConditionsContent : IMapSettingsToolUIContent
	{
		private IMapSettingsTool _tool;
		private ILocalizationHandler _localization;
		private List<AdventureWinCondition> _selectedWinConditions = new List<AdventureWinCondition>();

		public MapSettingsWinConditionsContent(IMapSettingsTool tool, ILocalizationHandler localization)
		{
			_tool = tool;
			_localization = localization;
		}

		public string NameKey => "Conditions";

		public bool IsVisible => true;

		public void Initialize()
		{
			_selectedWinConditions = _tool.GetWinConditions().ToList();
		}

		public void Draw(MapSettingsToolUI mapSettingsMenu)
		{
			mapSettingsMenu.AddText(_localization.GetText("Adventure/MapFormat/WinCondition"));

			mapSettingsMenu.AddInputField(
				"Custom text", string.Empty, _tool.CustomWinText, field =>
				{
					_tool.CustomWinText = field.InputFieldValue;
				}
				).SetContentType(InputFieldContentType.Standard);

			// Custom gets no toggle; every other enum value does.
			var winConditions = ((AdventureWinCondition[])Enum.GetValues(typeof(AdventureWinCondition))).ToList();
			winConditions.Remove(AdventureWinCondition.Custom);

			foreach (var winCondition in winConditions)
			{
				mapSettingsMenu.AddToggle(
					_localization.GetText($"GameModes/{winCondition}/Name"), string.Empty, _selectedWinConditions.Contains(winCondition), enabledWinCondition =>
					{
						// Remove drops only one occurrence, so duplicates can remain; ApplyChanges
						// removes them with Distinct.
						if (enabledWinCondition)
							_selectedWinConditions.Add(winCondition);
						else
							_selectedWinConditions.Remove(winCondition);
					}
				);
			}

			mapSettingsMenu.AddDivider(8);
		}

		public void ApplyChanges()
		{
			_tool.SetWinConditions(_selectedWinConditions.Distinct().ToArray());
		}

		/// <summary>
		/// The working list is kept across redraws, so switching tabs keeps pending edits;
		/// Initialize reloads it when the window opens again.
		/// </summary>
		public void Clear()
		{
		}
	}
}
