/*
 * Recycles dropdowns, input fields and toggles instead of building new ones for every field. Each
 * Spawn method takes an inactive widget of its kind from a queue, or creates one through the menu
 * factory. It then reapplies parent, label, tooltip, value and callback and activates the widget.
 * Each Despawn method queues the widget, clears its callback and parent, parks it under a hidden
 * holder object and deactivates it. Until Initialize creates the holder, and after Dispose,
 * Despawn calls return without pooling anything.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Client.Container;
using SongsOfConquest.Client.Container.FolderSelector;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;

namespace SongsOfConquest.LevelEditor
{
    public class FieldDrawerPool : IFieldDrawerPool, Zenject.IInitializable, IDisposable
    {
        /// <summary>
        /// Each queue holds deactivated widgets parked under _inactiveObjectParent, reused first-in
        /// first-out.
        /// </summary>
        private readonly Queue<IUITextMeshDropdown> _inactiveDropdowns = new Queue<IUITextMeshDropdown>();
        private readonly Queue<IUITextMeshInputField> _inactiveInputFields = new Queue<IUITextMeshInputField>();
        private readonly Queue<IUIToggle> _inactiveToggles = new Queue<IUIToggle>();
        /// <summary>
        /// Created in Initialize and destroyed in Dispose. Every Despawn method checks it before
        /// pooling.
        /// </summary>
        private UnityEngine.GameObject _inactiveObjectParent;
        
        public IUITextMeshDropdown SpawnTextMeshDropdown(IMenuFactoryCollection menuFactory, IUITransform parent, string text, string tooltip, List<UITextMeshDropdown.Option> options, int startValue, Action<int> callback)
        {
            IUITextMeshDropdown spawnedDropdown = null;
            if (_inactiveDropdowns.Count > 0)
            {
                spawnedDropdown = _inactiveDropdowns.Dequeue();
            }
            else
            {
                // Created with a null callback, because both new and reused dropdowns get their
                // handler wired below.
                spawnedDropdown = menuFactory.CreateTextMeshDropdown(parent, text, tooltip, options, startValue, null);
            }
            
            spawnedDropdown.Parent = parent;
            spawnedDropdown.Text = text;
            spawnedDropdown.Tooltip = new Client.Menu.Tooltip.TooltipDescription(tooltip);
            // Options are always replaced, because a reused dropdown still carries the previous
            // field's list.
            spawnedDropdown.SetDropdownOptions(options);
            spawnedDropdown.DropdownValue = startValue;
            // This adds a handler rather than assigning one. DespawnTextMeshDropdown nulls the
            // event, so a reused dropdown starts with only this handler. The value is read when
            // the event fires.
            spawnedDropdown.OnDropdownValueChanged += () => callback.SafeInvoke(spawnedDropdown.DropdownValue);
            spawnedDropdown.MonoTransform.gameObject.SetActive(true);

            return spawnedDropdown;
        }

        public void DespawnTextMeshDropdown(IUITextMeshDropdown dropdown)
        {
            if ( _inactiveObjectParent == null || dropdown == null)
            {
                return;
            }
            _inactiveDropdowns.Enqueue(dropdown);
            // Clearing the handler means the previous owner's callback cannot fire once the widget
            // is reused elsewhere.
            dropdown.OnDropdownValueChanged = null;
            dropdown.Parent = null;
            dropdown.MonoTransform.SetParent(_inactiveObjectParent.transform);
            // The rename is not undone by Spawn, so a reused widget keeps this name.
            dropdown.MonoTransform.name = "Inactive Dropdown";
            dropdown.MonoTransform.gameObject.SetActive(false);
        }
        
        public IUITextMeshInputField SpawnTextMeshInputField(IMenuFactoryCollection menuFactory, IUITransform parent, string text, string tooltip, string value, Action<IUITextMeshInputField> callback)
        {
            // Same reuse-or-create rule as the dropdown, written as a single expression.
            IUITextMeshInputField spawnedInputField = _inactiveInputFields.Count > 0 ? _inactiveInputFields.Dequeue() : menuFactory.CreateTextMeshInputField(parent, text, tooltip, value, null);
            spawnedInputField.Parent = parent;
            spawnedInputField.Text = text;
            spawnedInputField.Tooltip = new Client.Menu.Tooltip.TooltipDescription(tooltip);
            spawnedInputField.InputFieldValue = value;
            // Assigned rather than added, so the new callback replaces any earlier one.
            spawnedInputField.OnInputFieldChanged = callback;
            spawnedInputField.MonoTransform.gameObject.SetActive(true);
            return spawnedInputField;
        }

        public void DespawnTextMeshInputField(IUITextMeshInputField inputField)
        {
            if ( _inactiveObjectParent == null || inputField == null)
            {
                return;
            }
            _inactiveInputFields.Enqueue(inputField);
            inputField.OnInputFieldChanged = null;
            inputField.Parent = null;
            inputField.MonoTransform.SetParent(_inactiveObjectParent.transform);
            inputField.MonoTransform.name = "Inactive Input Field";
            inputField.MonoTransform.gameObject.SetActive(false);
        }
        
        public IUIToggle SpawnToggle(IMenuFactoryCollection menuFactory, IUITransform parent, string text, string tooltip, bool startValue, Action<bool> callback)
        {
            IUIToggle spawnedToggle = null;
            if (_inactiveToggles.Count > 0)
            {
                spawnedToggle = _inactiveToggles.Dequeue();
            }
            else
            {
                spawnedToggle = menuFactory.CreateToggle(parent, text, tooltip, startValue, null);
            }

            spawnedToggle.Parent = parent;
            spawnedToggle.Text = text;
            spawnedToggle.Tooltip = new Client.Menu.Tooltip.TooltipDescription(tooltip);
            spawnedToggle.ToggleValue = startValue;
            // Assigned rather than added, so any previous toggle handler is replaced. The current
            // ToggleValue is read when the change fires.
            spawnedToggle.OnToggleValueChanged = () => callback.SafeInvoke(spawnedToggle.ToggleValue);
            spawnedToggle.MonoTransform.gameObject.SetActive(true);

            return spawnedToggle;
        }
        
        public void DespawnToggle(IUIToggle toggle)
        {
            if ( _inactiveObjectParent == null || toggle == null)
            {
                return;
            }
            _inactiveToggles.Enqueue(toggle);
            toggle.OnToggleValueChanged = null;
            toggle.Parent = null;
            toggle.MonoTransform.SetParent(_inactiveObjectParent.transform);
            toggle.MonoTransform.name = "Inactive Toggle";
            toggle.MonoTransform.gameObject.SetActive(false);
        }
        
        public void Initialize()
        {
            // Stash things in an inactive parent so they don't get deleted when destroying flows
            _inactiveObjectParent = new UnityEngine.GameObject("FieldDrawerPool-InactiveObjectParent");
            // DontDestroyOnLoad keeps the holder, and the widgets parked under it, across scene
            // loads.
            UnityEngine.Object.DontDestroyOnLoad(_inactiveObjectParent);
        }

        public void Dispose()
        {
            // The queues are emptied before the holder goes, so no later Spawn can take a widget
            // that is being destroyed with it.
            _inactiveDropdowns.Clear();
            _inactiveInputFields.Clear();
            _inactiveToggles.Clear();
            
            if ( _inactiveObjectParent != null )
            {
                // Destroying the holder also destroys the widgets parked under it. Nulling the
                // field makes later Despawn calls return immediately.
                UnityEngine.Object.Destroy(_inactiveObjectParent);
                _inactiveObjectParent = null;
            }
        }


    }
}
