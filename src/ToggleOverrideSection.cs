/*
 * Drives one collapsible override section in the level editor. A toggle marks the field as
 * overridden and recolors the label, header and area, while an expand button shows or hides the
 * content. Clicking inside the content while the override is off switches it on. Initialize sets
 * the starting state without raising OnToggleChanged; later toggle changes pass the new value to
 * listeners.
 */
using System;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using Image = UnityEngine.UI.Image;

namespace SongsOfConquest.LevelEditor
{
	public class ToggleOverrideSection : MonoBehaviour
	{
		/// <summary>
		/// Receives the toggle state after each change and is nulled on destroy.
		/// </summary>
		public Action<bool> OnToggleChanged;

		[SerializeField]
		private UIToggle _toggle;

		public UITransform ContentParent
		{
			get => _contentParent;
			set => _contentParent = value;
		}
		
		[SerializeField]
		private UITransform _contentParent;

		[SerializeField]
		private UITextMesh _fieldName;

		[SerializeField]
		private UITextMesh _overrideLabel;
		
		[SerializeField]
		private UIButton _expandButton;

		[SerializeField]
		private UIImage _expandedImage;

		[SerializeField]
		private UIImage _notExpandedImage;

		[SerializeField]
		private Image _headerBackground;
		
		[SerializeField]
		private Image _areaBackground;
		
		[SerializeField]
		private Color _normalColor;

		[SerializeField]
		private Color _overrideColor;
		
		[SerializeField]
		private Color _normalTextColor;
		
		[SerializeField]
		private Color _overrideTextColor;
		
		[Inject]
		private LevelEditorFieldInput _fieldInput;

		[Inject]
		private ILocalizationHandler _localizationHandler;
		
		private bool _isExpanded;
		
		private bool _isAlwaysExpanded;

		/// <summary>
		/// Subscriptions last from enable to disable, so a disabled section ignores clicks.
		/// _fieldInput must already be injected when the object is enabled.
		/// </summary>
		private void OnEnable()
		{
			_toggle.OnToggleValueChanged += HandleToggleValueChanged;
			_expandButton.OnClicked += HandleExpandClicked;
			_fieldInput.OnTransformClicked += HandleTransformClicked;
		}

		private void OnDisable()
		{
			_toggle.OnToggleValueChanged -= HandleToggleValueChanged;
			_expandButton.OnClicked -= HandleExpandClicked;
			_fieldInput.OnTransformClicked -= HandleTransformClicked;
		}

		private void HandleTransformClicked(Transform otherTransform)
		{
			// This only turns the override on, never off, so a click while already overridden does
			// nothing.
			if (_toggle.ToggleValue)
				return;

			// Limits the reaction to clicks within the content parent's subtree.
			var isInside = otherTransform.IsChildOf(_contentParent.transform);
			if (!isInside)
				return;

			_toggle.ToggleValue = true;
			// Called directly so the colors update and OnToggleChanged is raised for this
			// programmatic change.
			HandleToggleValueChanged();

		}

		private void OnDestroy()
		{
			OnToggleChanged = null;
		}

		/// <summary>
		/// Needs injection done first because it reads _localizationHandler. The section starts
		/// expanded only when startValue is true, unless isAlwaysExpanded forces it open and blanks
		/// the field name.
		/// </summary>
		public void Initialize(string fieldName, bool startValue, bool isAlwaysExpanded, string localizedTooltip)
		{
			_isAlwaysExpanded = isAlwaysExpanded;
			_fieldName.Text = _isAlwaysExpanded ? string.Empty : fieldName;
			_fieldName.SetTooltip(localizedTooltip);
			_toggle.ToggleValue = startValue;
			_overrideLabel.SetTooltip(_localizationHandler.GetText("LevelEditor/Override/Tooltip"));
			SetExpanded(startValue);
			// Colors are set directly rather than through HandleToggleValueChanged, so listeners
			// are not told about the starting value.
			SetBackgroundColor();
		}

		private void ToggleExpanded()
		{
			SetExpanded(!_isExpanded);
		}

		/// <summary>
		/// With isAlwaysExpanded set, both arrow images stay hidden and the content stays shown
		/// whatever is requested.
		/// </summary>
		private void SetExpanded(bool isExpanded)
		{
			if (_isAlwaysExpanded)
			{
				isExpanded = true;
			}
			
			_isExpanded = isExpanded;
			_expandedImage.gameObject.SetActive(isExpanded && !_isAlwaysExpanded);
			_notExpandedImage.gameObject.SetActive(!isExpanded && !_isAlwaysExpanded);
			_contentParent.Active = isExpanded;
		}

		private void HandleToggleValueChanged()
		{
			SetBackgroundColor();
			OnToggleChanged?.Invoke(_toggle.ToggleValue);
		}

		/// <summary>
		/// Each graphic is recolored only when it is assigned.
		/// </summary>
		private void SetBackgroundColor()
		{
			if (_overrideLabel != null)
			{
				_overrideLabel.color = _toggle.ToggleValue ? _overrideTextColor : _normalTextColor;
			}
			if (_headerBackground != null)
			{
				_headerBackground.color = _toggle.ToggleValue ? _overrideColor : _normalColor;
			}
			
			if (_areaBackground != null)
			{
				_areaBackground.color = _toggle.ToggleValue ? _overrideColor : _normalColor;
			}
		}

		private void HandleExpandClicked()
		{
			ToggleExpanded();
		}
	}
}
