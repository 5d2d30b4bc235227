/*
 * Draws one editable control for an int, float, bool or string field held by an IFieldContainer
 * and writes user edits back through SetValue. SetContainer must come first, because Create reads
 * the container's value type and attributes to choose the control. A bool gets a toggle, a field
 * with a MinMaxSliderFloat or MinMaxSlider attribute gets a slider, and anything else gets a text
 * input field. String fields also get a text line that shows the localized text when the entered
 * string is a known localization key. Refresh shows or hides whichever controls exist, the
 * container's OnActiveChanged event switches their interactivity, and Destroy unsubscribes and
 * releases the controls.
 */
using Fennelia.Utilities;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using System;
using Unity.Mathematics;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
	[FieldDrawer(typeof(int))]
	[FieldDrawer(typeof(float))]
	[FieldDrawer(typeof(bool))]
	[FieldDrawer(typeof(string))]
	[Preserve]
	public class PrimitiveDrawer : IFieldDrawer
	{
		ILocalizationHandler _localizationHandler;

		IFieldDrawerPool _fieldDrawerPool;

		IFieldContainer _container;
		/// <summary>
		/// Create sets at most one of the three controls below and leaves the others null, which is
		/// why every later method null-checks each one.
		/// </summary>
		private IUIToggle _boolToggle;
		private IUITextMeshInputField _inputField;
		private IUISlider _numberSlider;

		/// <summary>
		/// Created only for string fields, and kept hidden unless the current value is an existing
		/// localization key.
		/// </summary>
		private IUITextMesh _localizedTextMesh;

		[Preserve]
		public PrimitiveDrawer(
			ILocalizationHandler localizationHandler,
			IFieldDrawerPool fieldDrawerPool)
		{
			_localizationHandler = localizationHandler;
			_fieldDrawerPool = fieldDrawerPool;
		}

		public void SetContainer(IFieldContainer container)
		{
			_container = container;
		}

		public void Create(IMenuFactoryCollection menuFactory)
		{
			// Bool is tested first, so a bool field gets a toggle even if it carries a slider
			// attribute; the float slider attribute is checked before the int one.
			if (_container.ValueType == typeof(bool))
			{
				CreateBoolToggle(menuFactory, _container);
			}
			else if (_container.GetAttribute<MinMaxSliderFloatAttribute>() != null)
			{
				CreateSliderFloat(menuFactory, _container);
			}
			else if (_container.GetAttribute<MinMaxSliderAttribute>() != null)
			{
				CreateSliderInt(menuFactory, _container);
			}
			else
			{
				CreateInputField(menuFactory, _container);
			}

			if (_container.ValueType == typeof(string))
			{
				// The placeholder text is replaced by EvaluateLocalizedTextMesh before the line is
				// ever shown.
				_localizedTextMesh = menuFactory.CreateTextMesh(_container.Parent, "LOCALIZED!");
				_localizedTextMesh.Active = false;
				_localizedTextMesh.WordWrapping = true;
			}

			// Subscribed here and removed in Destroy, so Destroy must be called to stop this
			// drawer reacting to a container that outlives it.
			_container.OnActiveChanged += HandleContainerActiveChanged;
		}

		private void HandleContainerActiveChanged(bool isActive)
		{
			if (_boolToggle != null)
			{
				_boolToggle.Interactable = isActive;
			}
			if (_inputField != null)
			{
				_inputField.Interactable = isActive;
			}
			if (_numberSlider != null)
			{
				_numberSlider.Interactable = isActive;
			}
		}

		public void Refresh(bool shouldShow)
		{
			if (_boolToggle != null)
			{
				_boolToggle.Active = shouldShow;
			}
			if (_inputField != null)
			{
				_inputField.Active = shouldShow;
			}
			if (_numberSlider != null)
			{
				_numberSlider.Active = shouldShow;
			}
			if (_localizedTextMesh != null)
			{
				// Showing re-evaluates the key rather than just setting Active, so the line stays
				// hidden when the value is not a known key.
				if (shouldShow)
				{
					EvaluateLocalizedTextMesh();
				}
				else
				{
					_localizedTextMesh.Active = false;
				}
			}
		}

		public void Destroy()
		{
			_container.OnActiveChanged -= HandleContainerActiveChanged;

			// Callbacks are cleared before the toggle and input field go back to the pool; the
			// slider and text mesh are destroyed instead.
			if (_boolToggle != null)
			{
				_boolToggle.OnToggleValueChanged = null;
				_fieldDrawerPool.DespawnToggle(_boolToggle);
				_boolToggle = null;
			}
			if (_inputField != null)
			{
				_inputField.OnInputFieldChanged = null;
				_fieldDrawerPool.DespawnTextMeshInputField(_inputField);
				_inputField = null;
			}
			if (_numberSlider != null)
			{
				_numberSlider.OnSliderValueChanged = null;
				_numberSlider.Destroy();
				_numberSlider = null;
			}
			if (_localizedTextMesh != null)
			{
				_localizedTextMesh.Destroy();
				_localizedTextMesh = null;
			}
		}

		private void EvaluateLocalizedTextMesh()
		{
			if (_localizedTextMesh != null)
			{
				string localizedString = string.Empty;
				bool keyExists = false;
				// Only reached for string fields, since the text mesh exists only for them. If the
				// value is a key the handler has, its text is shown; any other string leaves the
				// line hidden and empty.
				string containerString = (string)_container.GetValue();
				if (_localizationHandler.HasKey(containerString))
				{
					keyExists = true;
					localizedString = _localizationHandler.GetText(containerString);
				}
				_localizedTextMesh.Text = localizedString;
				_localizedTextMesh.Active = keyExists;
			}
		}

		private void HandleInputFieldChanged(IUITextMeshInputField x)
		{
			// Strings are stored as typed and then checked again against the localization keys.
			if (_container.ValueType == typeof(string))
			{
				_container.SetValue(x.InputFieldValue);
				EvaluateLocalizedTextMesh();
			}
			else if (_container.ValueType == typeof(int))
			{
				// Conversion failures, for example while the text is empty or only a minus sign,
				// are swallowed, so the container keeps its last valid value.
				try
				{
					_container.SetValue(x.InputFieldValueInt);
				}
				catch (Exception) { }
			}
			else if (_container.ValueType == typeof(float))
			{
				try
				{
					_container.SetValue(x.InputFieldValueFloat);
				}
				catch (Exception) { }
			}
			else if (_container.ValueType == typeof(bool))
			{
				try
				{
					// bool.Parse accepts true or false in any letter case with surrounding
					// whitespace; other text throws and is ignored.
					_container.SetValue(bool.Parse(x.InputFieldValue));
				}
				catch (Exception) { }
			}
		}

		private void CreateBoolToggle(IMenuFactoryCollection menuFactory, IFieldContainer container)
		{
			// The pooled toggle writes each new state straight into the container.
			_boolToggle = _fieldDrawerPool.SpawnToggle(
				menuFactory, 
				container.Parent, 
				container.LocalizedName, 
				container.LocalizedTooltip, 
				(bool)container.GetValue(),
				(newValue) => { container.SetValue(newValue); }
			);
			_boolToggle.Interactable = container.IsActive;
		}

		private void CreateInputField(IMenuFactoryCollection menuFactory, IFieldContainer container)
		{
			// A null value, such as an unset string, is passed on as null text through the ?.
			// operator; every edit goes through HandleInputFieldChanged.
			_inputField = _fieldDrawerPool.SpawnTextMeshInputField(
				menuFactory,
				container.Parent,
				container.LocalizedName,
				container.LocalizedTooltip,
				container.GetValue()?.ToString(),
				HandleInputFieldChanged
			);
			// The content type limits what can be typed to match the value type.
			if(container.ValueType == typeof(string))
			{
				_inputField.SetContentType(InputFieldContentType.Standard);
			}
			if (container.ValueType == typeof(int))
			{
				_inputField.SetContentType(InputFieldContentType.IntegerNumber);
			}
			if (container.ValueType == typeof(float))
			{
				_inputField.SetContentType(InputFieldContentType.DecimalNumber);
			}
			_inputField.Interactable = container.IsActive;
		}

		private void CreateSliderFloat(IMenuFactoryCollection menuFactory, IFieldContainer container)
		{
			MinMaxSliderFloatAttribute minMaxAttribute = container.GetAttribute<MinMaxSliderFloatAttribute>();

			// The slider is bounded by the attribute's min and max, and each float it reports is
			// stored directly.
			_numberSlider = menuFactory.CreateSlider(
				container.Parent,
				container.LocalizedName,
				container.LocalizedTooltip,
				(float)container.GetValue(),
				minMaxAttribute.min,
				minMaxAttribute.max,
				(newValue) => { container.SetValue(newValue); }
			);
			_numberSlider.Interactable = container.IsActive;
		}

		private void CreateSliderInt(IMenuFactoryCollection menuFactory, IFieldContainer container)
		{
			MinMaxSliderAttribute minMaxAttribute = container.GetAttribute<MinMaxSliderAttribute>();

			// The slider reports floats, and each is rounded to the nearest whole number before
			// storing, e.g. 2.6 becomes 3; UseWholeNumbers below keeps the handle on whole steps.
			_numberSlider = menuFactory.CreateSlider(
				container.Parent,
				container.LocalizedName,
				container.LocalizedTooltip,
				(int)container.GetValue(),
				minMaxAttribute.min,
				minMaxAttribute.max,
				(newValue) => { container.SetValue((int)math.round(newValue)); }
			);
			_numberSlider.Interactable = container.IsActive;
			_numberSlider.UseWholeNumbers = true;
			_numberSlider.DrawAsPercent = false;
		}
	}
}
