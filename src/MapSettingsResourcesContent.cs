/*
 * Edits an amount for every ResourceType value. Initialize reads each amount from the tool into a
 * dictionary, Draw adds one integer input per type that writes edits back into it, and
 * ApplyChanges sends every stored amount to the tool. Draw indexes the dictionary by type, so
 * Initialize must run first.
 */
using System.Collections.Generic;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Economy;
using static SongsOfConquest.Common.Map.MapFormat;

namespace SongsOfConquest.LevelEditor
{
    public class MapSettingsResourcesContent : IMapSettingsToolUIContent
    {
        public MapSettingsResourcesContent(IMapSettingsTool tool)
        {
            _tool = tool;
        }
        
        // IMapSettingsToolUIContent
        public string NameKey => "Resources";
        public bool IsVisible => true;

        public void Initialize()
        {
            // Emptying the dictionary first stops a repeated Initialize from throwing on a
            // duplicate key in Add.
            _resourceAmounts.Clear();
            
            foreach (ResourceType type in System.Enum.GetValues(typeof(ResourceType)))
            {
                _resourceAmounts.Add(type, _tool.GetResourceAmount(type));
            }
        }
        
        public void Draw(MapSettingsToolUI mapSettingsMenu)
        {
            foreach (ResourceType type in System.Enum.GetValues(typeof(ResourceType)))
            {
                IUITextMeshInputField inputField = mapSettingsMenu.AddInputField($"Common/Resource/{type}", string.Empty, _resourceAmounts[type].ToString());
                inputField.SetContentType(InputFieldContentType.IntegerNumber);
                // Each foreach iteration has its own type variable, so each field updates only its
                // own resource's entry.
                inputField.OnInputFieldChanged += (inputChanged) =>
                {
                    _resourceAmounts[type] = inputChanged.InputFieldValueInt;
                };
            }
        }
        
        public void Clear()
        {
        }

        public void ApplyChanges()
        {
            foreach (var resource in _resourceAmounts)
            {
                _tool.SetResourceAmount(resource.Key, resource.Value);
            }
        }
        
        private IMapSettingsTool _tool;
        private Dictionary<ResourceType, int> _resourceAmounts = new();
    }
}
