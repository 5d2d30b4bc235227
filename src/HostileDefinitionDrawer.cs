/*
 * Edits a HostileDefinition through two text inputs, one for the troop faction and one for the
 * number of troops. Each input stores its integer value in the definition and writes the whole
 * definition back to the container. Create must follow SetContainer, and both inputs follow the
 * container's active state and the flag passed to Refresh.
 */
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using UnityEngine.Scripting;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawerAttribute(typeof(HostileDefinition))]
    [Preserve]
    public class HostileDefinitionDrawer : IFieldDrawer
    {
        private ILocalizationHandler _localizationHandler;
        private IFieldContainer _container;
        private IUITextMeshInputField _factionInput;
        private IUITextMeshInputField _sizeInput;

        public HostileDefinitionDrawer(ILocalizationHandler localizationHandler)
        {
            _localizationHandler = localizationHandler;
        }
        
        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }
        
        public void Create(IMenuFactoryCollection menuFactory)
        {
            // Both lambdas capture this one local, so an edit in one input keeps the other input's
            // earlier edit when the definition is written back.
            var definition = (HostileDefinition)_container.GetValue();
            _factionInput = menuFactory.CreateTextMeshInputField(_container.Parent, 
                _localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Faction"),
                _localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Faction/Tooltip"),
                definition.TroopFaction.ToString(), x =>
                {
                    definition.TroopFaction = x.InputFieldValueInt;
                    _container.SetValue(definition);
                });
            
            _sizeInput = menuFactory.CreateTextMeshInputField(_container.Parent, 
                _localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Size"),
                _localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Size/Tooltip"),
                definition.NumberOfTroops.ToString(), x =>
                {
                    definition.NumberOfTroops = x.InputFieldValueInt;
                    _container.SetValue(definition);
                });

            // Inputs start interactable only if the container is active.
            _factionInput.Interactable = _container.IsActive;
            _sizeInput.Interactable = _container.IsActive;
           
            // This subscription is removed in Destroy.
            _container.OnActiveChanged += HandleContainerActiveChanged;

        }

        /// <summary>
        /// Null checks cover activation changes that arrive before Create or after Destroy.
        /// </summary>
        private void HandleContainerActiveChanged(bool isActive)
        {
            if (_factionInput != null)
            {
                _factionInput.Interactable = isActive;
            }

            if (_sizeInput != null)
            {
                _sizeInput.Interactable = isActive;
            }
        }

        public void Refresh(bool shouldShow)
        {
            if (_factionInput != null)
            {
                _factionInput.Active = shouldShow;
            }

            if (_sizeInput != null)
            {
                _sizeInput.Active = shouldShow;
            }
        }
        
        /// <summary>
        /// Must follow Create, because the inputs are used without null checks. Callbacks are
        /// cleared before each input is destroyed so no late edit reaches the container.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _factionInput.OnInputFieldChanged = null;
            _factionInput.Destroy();
            _factionInput = null;
            
            _sizeInput.OnInputFieldChanged = null;
            _sizeInput.Destroy();
            _sizeInput = null;
        }
    }
}
