/*
 * Runs the level editor's map settings window as a set of tabs. Open resolves every content
 * provider from the container, adds a tab for each visible one and draws the first into the shared
 * content area. Contents call back into the Add helpers to place their controls. Drawing any tab
 * first clears the previous tab's widgets. Confirm, from the button or the confirm input, makes
 * every tab apply its changes and then closes. Cancel or exit only closes, which tears down the
 * tabs, cancels the tool and unregisters the input callbacks.
 */
namespace SongsOfConquest.LevelEditor
{
	using System;
	using UnityEngine;
	using SongsOfConquest.Common.Localization;
	using Fennelia.Utilities;
	using SongsOfConquest.Client;
	using SongsOfConquest.Client.InputManagement;
	using SongsOfConquest.Client.Menu.Utils;
	using SongsOfConquest.Client.UI;
	using Fennelia.UI.Menu;
	using Zenject;
	using System.Collections.Generic;
	using System.Linq;

	public class MapSettingsToolUI : IInitializable, IDisposable, IWindow
	{
		/// <summary>
		/// Builds a dropdown from an enum's values and keeps _lookup to map a dropdown index back
		/// to its value, since filtering and sorting make positions differ from enum order.
		/// </summary>
		public class EnumDropdownContainer<T> where T : Enum
		{

			private T[] _lookup;
			public IUITextMeshDropdown Dropdown;

			public EnumDropdownContainer(IMenuFactoryCollection factory, ILocalizationHandler localization, IEnumLocalizer enumLocalizer, UITransform parent, string textKey, string tooltipKey, T defaultValue, bool sort, Action<T> callback, Func<T, bool> shouldDisplay = null)
			{
				// With no shouldDisplay filter, every value is shown; each kept value is paired
				// with its localized name and tooltip.
				var entries = ((T[])Enum.GetValues(typeof(T)))
					.Where(x => shouldDisplay?.Invoke(x) ?? true)
					.Select(x => (value: x, translation: enumLocalizer.GetTranslation(typeof(T), x.ToString())));

				// entries is a deferred query, so _lookup and options each enumerate it again;
				// both use the same filter and stable ordering, so option i always corresponds to
				// _lookup[i].
				if (sort)
					entries = entries.OrderBy(x => x.translation.name);

				_lookup = entries.Select(x => x.Item1).ToArray();

				var options = entries.Select(x => new UITextMeshDropdown.Option(x.translation.name, x.translation.tooltip, null, x.translation.tooltipDetails)).ToList();
				// If defaultValue was filtered out, IndexOf gives -1 and Max clamps it to 0, so
				// the first option is selected.
				var defaultIndex = Mathf.Max(0, Array.IndexOf(_lookup, defaultValue));

				// The dropdown reports an index, and the callback translates it through _lookup
				// before passing the enum value on.
				Dropdown = factory.CreateTextMeshDropdown(parent, localization.TryGetText(textKey, textKey), localization.TryGetText(tooltipKey, tooltipKey), options, defaultIndex, val => callback(_lookup[val]));
			}
		}
		
		/// <summary>
		/// Serializable so the installer's inspector field can hold these scene references.
		/// </summary>
		[Serializable]
		public class Settings
		{
			public UITransform Parent;
			public UITransform TabParent;
			public UITransform ContentParent;
			public UIButton TabButtonPrefab;
			public Color SelectedTextColor;
			public Color BlankTextColor;
			public UITextMesh TitleText;
			public GameObject ActiveTab;
			public UIButton ConfirmButton;
			public UIButton CancelButton;
			public UIButton UIBlocker;
		}

		private Settings _settings;

		private IMenuFactoryCollection _factory;
		private ILocalizationHandler _localization;
		private DiContainer _container;
		private IMapSettingsTool _tool;

		private IAsyncTaskProcessor _taskProcessor;

		private readonly IInputManager _inputManager;
		private readonly IEnumLocalizer _enumLocalizer;

		/// <summary>
		/// Y position of the first tab and the vertical spacing between tabs, measured by
		/// SetSelectedTab and used to place the ActiveTab marker.
		/// </summary>
		private float firstY, gap;

		/// <summary>
		/// _tabs and _tabContents are parallel lists: the button at index i belongs to the content
		/// at index i.
		/// </summary>
		private List<UIButton> _tabs = new List<UIButton>();
		private List<IMapSettingsToolUIContent> _tabContents = new List<IMapSettingsToolUIContent>();
		private IMapSettingsToolUIContent _currentContent;

		public MapSettingsToolUI(Settings settings, IMenuFactoryCollection factory, ILocalizationHandler localization, DiContainer container, IMapSettingsTool tool, IAsyncTaskProcessor taskProcessor, IInputManager inputManager, IEnumLocalizer enumLocalizer)
		{
			_settings = settings;
			_factory = factory;
			_localization = localization;
			_container = container;
			_tool = tool;
			_taskProcessor = taskProcessor;
			_inputManager = inputManager;
			_enumLocalizer = enumLocalizer;
		}

		#region IInitializable

		public void Initialize()
		{
			_settings.Parent.FillParent();
			_settings.ConfirmButton.OnClicked += HandleConfirmButtonOnClicked;
			_settings.CancelButton.OnClicked += HandleCancelButtonOnClicked;
		}

		public void Dispose()
		{
			_settings.ConfirmButton.OnClicked -= HandleConfirmButtonOnClicked;
			_settings.CancelButton.OnClicked -= HandleCancelButtonOnClicked;
		}

		#endregion

		#region IWindow

		public Action OnClosed { get; set; }

		public bool ShowFromStart => false;

		public WindowType Type => WindowType.Closeable;

		public bool IsOpen => _settings.Parent.Active;

		#endregion

		/// <summary>
		/// Rebuilds everything on each open, so old tab buttons, drawn widgets and both lists are
		/// cleared before tabs are added again.
		/// </summary>
		public void Open()
		{
			_settings.Parent.Active = true;
			_settings.TabParent.DestroyAllChildren();

			Clear();

			_tabs.Clear();
			_tabContents.Clear();

			// Tabs appear in the order the container returns the bindings.
			var contents = _container.ResolveAll<IMapSettingsToolUIContent>().ToArray();

			for (var i = 0; i < contents.Length; ++i)
			{
				var content = contents[i];
				if (content.IsVisible)
				{
					// Index 0 makes the first visible content the active tab, drawn as soon as it
					// is added.
					AddTab(content, 0);
				}
			}

			_settings.TitleText.Text = GetText("Header");

			// Exit closes without applying; confirm applies first. Close removes both callbacks
			// through Unregister(this).
			_inputManager.AddInputCallback(InputLevel.UI, InputActions.UI.ExitMenu, Close);
			_inputManager.AddInputCallback(InputLevel.UI, InputActions.UI.Confirm, HandleConfirmButtonOnClicked);
		}

		public void Close()
		{
			Clear();
			_tabs.Clear();
			_tabContents.Clear();

			_settings.TabParent.DestroyAllChildren();
			_settings.Parent.Active = false;

			// The tool is cancelled on every close, including after confirm has already applied
			// the changes.
			_tool.Cancel();
			_inputManager.Unregister(this);

			OnClosed?.Invoke();
		}

		/// <summary>
		/// Lets the drawn content release its state, destroys its widgets and clears the factory
		/// before anything new is drawn.
		/// </summary>
		private void Clear()
		{
			_currentContent?.Clear();
			_currentContent = null;

			_settings.ContentParent.DestroyAllChildren();
			_factory.Clear();
		}

		private void HandleCancelButtonOnClicked()
		{
			Close();
		}

		private void HandleConfirmButtonOnClicked()
		{
			// Every tab applies, not only those that were drawn, because each content loaded its
			// values in AddTab.
			foreach (var tabContent in _tabContents)
			{
				tabContent.ApplyChanges();
			}

			Close();
		}

		private void AddTab(IMapSettingsToolUIContent content, int activeTabIndex)
		{
			var tabButton = UnityEngine.Object.Instantiate(_settings.TabButtonPrefab.gameObject).GetComponent<UIButton>();
			tabButton.transform.SetParent(_settings.TabParent.transform);
			// Reparenting keeps the world scale, so local scale is reset to one to match the
			// prefab.
			tabButton.transform.localScale = Vector3.one;

			// Each lambda captures this call's content and button, so a click draws that tab and
			// then highlights it.
			tabButton.OnClicked += () => { DrawContent(content); };
			tabButton.OnClicked += () => { SetSelectedTab(tabButton); };
			tabButton.Text = GetText(content.NameKey);
			_tabs.Add(tabButton);
			_tabContents.Add(content);
			// Initializing here lets content load values from the tool before any Draw or
			// ApplyChanges.
			content.Initialize();

			if (_tabs.Count == activeTabIndex + 1)
			{
				DrawContent(content);
				SetSelectedTab(_tabs[activeTabIndex]);
			}
		}

		private void SetSelectedTab(UIButton button)
		{
			// Measures once: gap 0 means not yet measured, so with one tab it stays 0 and is
			// retried. Tabs at y 500 and 460 give firstY 500 and gap 40, putting the third tab's
			// marker at 420.
			void SetGap()
			{
				if (gap != 0f)
					return;

				for (int i = 0; i < _tabs.Count; i++)
				{
					if (i == 0)
					{
						firstY = _tabs[i].transform.position.y;
					}
					else if (i == 1)
					{
						gap = firstY - _tabs[i].transform.position.y;
						return;
					}
				}
			}

			SetGap();

			for (int i = 0; i < _tabs.Count; i++)
			{
				if (button == _tabs[i])
				{
					// Building a colour from r, g and b only gives alpha 1, whatever alpha the
					// settings hold.
					button.TextColor = new Color(_settings.SelectedTextColor.r, _settings.SelectedTextColor.g, _settings.SelectedTextColor.b);
					// The marker's y comes from firstY and the index, not the button's own
					// position; it sits 13 units right of the button.
					_settings.ActiveTab.transform.position = new Vector3(button.transform.position.x + 13, firstY - (i * gap), 0);
				}
				else
				{
					_tabs[i].TextColor = new Color(_settings.BlankTextColor.r, _settings.BlankTextColor.g, _settings.BlankTextColor.b);
				}
			}
		}

		private void DrawContent(IMapSettingsToolUIContent content)
		{
			Clear();

			_currentContent = content;

			// Content is hidden while drawn and shown a frame later after a layout rebuild, so
			// controls appear already laid out.
			_settings.ContentParent.Active = false;
			_currentContent.Draw(this);
			_taskProcessor.WaitForNextFrame(1).Wait(() =>
			{
				_settings.ContentParent.RebuildLayout();
				_settings.ContentParent.Active = true;
			});
		}

		/// <summary>
		/// AddText uses the text as given; the other helpers look up full localization keys without
		/// the map settings prefix.
		/// </summary>
		public IUITextMesh AddText(string text)
		{
			return _factory.CreateTextMesh(_settings.ContentParent, text);
		}

		public IUISlider AddSlider(string textKey, string tooltipKey, float value, float minValue, float maxValue, Action<float> callback)
		{
			return _factory.CreateSlider(_settings.ContentParent, _localization.GetText(textKey), _localization.GetText(tooltipKey), value, minValue, maxValue, callback);
		}

		public IUIToggle AddToggle(string textKey, string tooltipKey, bool value, Action<bool> callback)
		{
			return _factory.CreateToggle(_settings.ContentParent, _localization.GetText(textKey), _localization.GetText(tooltipKey), value, callback);
		}

		public IUITextMeshDropdown AddEnumDropdown<T>(string textKey, string tooltipKey, T defaultValue, bool sort, Action<T> callback, Func<T, bool> shouldDisplay = null) where T : Enum
		{
			var container = new EnumDropdownContainer<T>(_factory, _localization, _enumLocalizer, _settings.ContentParent, textKey, tooltipKey, defaultValue, sort, callback, shouldDisplay);
			return container.Dropdown;
		}

		public IUITransform AddDivider(int height = 8)
		{
			return _factory.CreateDivider(_settings.ContentParent, height);
		}

		public IUITextMeshInputField AddInputField(string textKey, string tooltipKey, string value, Action<IUITextMeshInputField> callback = null)
		{
			return _factory.CreateTextMeshInputField(_settings.ContentParent, _localization.GetText(textKey), _localization.GetText(tooltipKey), value, callback);
		}
		
		/// <summary>
		/// Prefixes the key, e.g. "Header" becomes "LevelEditor/Tool/MapSettings/Header".
		/// </summary>
		private string GetText(string textKey)
		{
			return _localization.GetText("LevelEditor/Tool/MapSettings/" + textKey);
		}

		/// <summary>
		/// E.g. "Conditions" becomes "LevelEditor/Tool/MapSettings/Conditions/Tooltip".
		/// </summary>
		private string GetTooltip(string textKey)
		{
			return _localization.GetText("LevelEditor/Tool/MapSettings/" + textKey + "/Tooltip");
		}
	}
}
