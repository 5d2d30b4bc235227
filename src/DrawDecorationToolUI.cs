/*
 * Panel logic for the decoration tool. It steps the tool's Value down or up by one, clamped to a
 * range that depends on whether the editor is in adventure or battle context. The Show, Hide,
 * tool-change and language hooks are left empty.
 */
using SongsOfConquest.Common.Localization;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public class DrawDecorationToolUI : DrawValueToolUI
	{
		private IDrawDecorationTool _tool;
		private ILevelEditorFacade _facade;
		const int _numberOfDecorations = 8;

		/// <summary>
		/// Adventure maps allow indices 1 to 8 and battle maps allow 3 to 8. Both upper bounds
		/// equal _numberOfDecorations.
		/// </summary>
		const int _minAdventureIndex = 1;
		const int _maxAdventureIndex = _numberOfDecorations;
		const int _minBattleIndex = 3;
		const int _maxBattleIndex = _numberOfDecorations;

		public DrawDecorationToolUI(IDrawDecorationTool tool, IToolbox toolbox, ILevelEditorHotkeys hotkeys, ILocalizationHandler localization, ILevelEditorFacade facade)
			: base(tool, toolbox, hotkeys, localization)
		{
			_tool = tool;
			_facade = facade;
		}

		protected override Tool GetTool()
		{
			return Tool.DrawDecoration;
		}

		protected override void PreviousValue()
		{
			// Only the lower bound is applied here. For example, in battle context at Value 3,
			// Max(3, 2) keeps it at 3, while in adventure context at Value 2 it becomes 1.
			_tool.Value = Mathf.Max(_facade.CurrentContext == ContextIdentifier.Adventure ? _minAdventureIndex : _minBattleIndex, _tool.Value - 1);
		}

		protected override void NextValue()
		{
			// Only the upper bound is applied here. For example, at Value 8, Min(8, 9) keeps it at
			// 8 in either context.
			_tool.Value = Mathf.Min(_facade.CurrentContext == ContextIdentifier.Adventure ? _maxAdventureIndex : _maxBattleIndex, _tool.Value + 1);
		}

		protected override void Show() { }

		protected override void Hide() { }

		protected override void HandleToolChanged() { }

		protected override void HandleLanguageChanged() { }
	}
}
