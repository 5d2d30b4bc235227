/*
 * Fills a menu component with items built from serialized command settings. Each item carries a
 * string command that names either a tool or an editor window. Validation and clicks both parse
 * that string, trying Tool first and LevelEditorWindowType second. A parsed tool switches the
 * toolbox tool, and a parsed window is opened. Listeners added during setup are removed again on
 * destroy.
 */
using System;
using System.Collections.Generic;
using Battlehub.UIControls.MenuControl;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class MenuBarCommandHandler : MonoBehaviour
    {
        [Inject]
        private ILocalizationHandler _localizationHandler;
        [Inject]
        private IToolbox _toolbox;
        [Inject]
        private ILevelEditorWindowManager _windowManager;

        [SerializeField]
        private List<CommandSettings> _settings = new List<CommandSettings>();
        private List<MenuItemInfo> _items = new List<MenuItemInfo>();

		private Menu _menu;
		/// <summary>
		/// Looks up the Menu component on first use and caches it.
		/// </summary>
		private Menu ActiveMenu
		{
			get
			{
                if (_menu == null)
                    _menu = GetComponent<Menu>();
					
				return _menu;
			}
		}
        /// <summary>
        /// Runs as a Zenject inject method, after the injected fields above are set, so the
        /// localization handler is available here.
        /// </summary>
        [Inject] private void Initialize()
        {
			gameObject.SetActive(true);

			foreach (CommandSettings cmdSetting in _settings)
			{
				MenuItemInfo menuItem = new MenuItemInfo();

				menuItem.Validate = new MenuItemValidationEvent();
				menuItem.Validate.AddListener(OnValidateCmd);

				menuItem.Action = new MenuItemEvent();
				menuItem.Action.AddListener(OnCmd);

				menuItem.Icon = cmdSetting.Icon;

				menuItem.Path = cmdSetting.Path;
				menuItem.Text = _localizationHandler.GetText(cmdSetting.LocalizationKey);

				// The command is the enum member's name, which GetTool or GetWindow later parse
				// back.
				if (cmdSetting.OpenWindow)
					menuItem.Command = cmdSetting.WindowToOpen.ToString();
				else
					menuItem.Command = cmdSetting.ToolToOpen.ToString();

				_items.Add(menuItem);
			}

			ActiveMenu.SetMenuItems(_items.ToArray(), true);
        }

		private void OnDestroy()
		{
			foreach (MenuItemInfo item in _items)
			{
				item.Validate.RemoveListener(OnValidateCmd);
				item.Action.RemoveListener(OnCmd);
			}

			_items.Clear();
		}

		public void OnValidateCmd(MenuItemValidationArgs args)
		{
			// Tool is tried first, so a name that exists in both enums is treated as a tool.
			if (GetTool(args.Command, out Tool t))
			{
				args.IsValid = true;
				return;
			}

			if (GetWindow(args.Command, out LevelEditorWindowType w))
			{
                args.IsValid = true;
				return;
			}

            args.IsValid = false;
		}

		public void OnCmd(string cmd)
		{
			if (GetTool(cmd, out Tool t))
			{
				_toolbox.Tool = t;
				return;
			}

			if (GetWindow(cmd, out LevelEditorWindowType w))
			{
				_windowManager.OpenWindow(w);
                return;
			}
		}

		/// <summary>
		/// Enum.Parse is case-sensitive here and throws on null or unknown names. Any exception
		/// becomes false, and the out value stays Tool.None. Numeric strings also parse.
		/// </summary>
		private bool GetTool(string command, out Tool tool)
		{
			tool = Tool.None;

			try
			{
				tool = (Tool)Enum.Parse(typeof(Tool), command);
				return true;
			}
			catch (Exception) { }

			return false;
		}

		/// <summary>
		/// Works the same way as GetTool. On failure, window stays ContentPicker, so callers must
		/// check the return value.
		/// </summary>
		private bool GetWindow(string command, out LevelEditorWindowType window)
		{
			window = LevelEditorWindowType.ContentPicker;

			try
			{
				window = (LevelEditorWindowType)Enum.Parse(typeof(LevelEditorWindowType), command);
				return true;
			}
			catch (Exception) { }

			return false;
		}

		[System.Serializable]
		public class CommandSettings
		{
			public string Path;
			public string LocalizationKey;
			public bool OpenWindow;
			public Tool ToolToOpen;
			public LevelEditorWindowType WindowToOpen;
			public Sprite Icon;
		}
    }
}
