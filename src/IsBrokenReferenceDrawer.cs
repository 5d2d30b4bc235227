/*
 * Lets the user point an IsBrokenReference at a broken object on the current map by picking its
 * identifier from a dropdown. As in the hostile drawer, the IFieldDrawer wrapper hands all UI to
 * an instance created in Create. That instance collects identifiers from entities with a broken or
 * random-broken component through HostileReferenceDrawerInstance.TryGetIdentifier. Unlike the
 * hostile drawer, it creates the dropdown directly through the menu factory and destroys it
 * instead of returning it to a pool.
 */
using System.Collections.Generic;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor.Components;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(IsBrokenReference))]
    [Preserve]
    public class IsBrokenReferenceDrawer : IFieldDrawer
    {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly IObjectSerializer _objectSerializer;

        private IFieldContainer _container;
        private IsBrokenReferenceDrawerInstance _drawer;

        public IsBrokenReferenceDrawer(ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade, IObjectSerializer objectSerializer)
        {
            _localizationHandler = localizationHandler;
            _levelEditorFacade = levelEditorFacade;
            _objectSerializer = objectSerializer;
        }
        
        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            // The wrapper keeps no UI itself; Refresh and Destroy do nothing until this instance
            // exists.
            _drawer  = new IsBrokenReferenceDrawerInstance(menuFactory, _container, _localizationHandler, _levelEditorFacade, 
                _objectSerializer);
        }
        
        public void Refresh(bool shouldShow)
        {
            _drawer?.Refresh(shouldShow);
        }

        public void Destroy()
        {
            _drawer?.Destroy();
            _drawer = null;
        }
    }

    public class IsBrokenReferenceDrawerInstance
    {
        private IUITransform _group;
        private IUITextMeshDropdown _dropdown;
        private IFieldContainer _container;

        public IsBrokenReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container, 
            ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade, 
            IObjectSerializer objectSerializer)
        {
            _container = container;
          
            // Read once and mutated by the selection callback before being written back through
            // the container.
            var reference = (IsBrokenReference) container.GetValue();

            var options = new List<UITextMeshDropdown.Option>();
            var values = new List<string>();

            // Index 0 is None with the value NoReference; options and values grow together, so a
            // selected index maps straight into values.
            options.Add(new UITextMeshDropdown.Option(localizationHandler.GetText("LevelEditor/None"), 
                localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)));
            values.Add("NoReference");
            
            var selectedOption = 0;
            var index = 1;
            foreach (var component in levelEditorFacade.MapEntities.All)
            {
                string identifier;
                // The broken component is tried first; the random-broken lookup runs only if the
                // first one fails.
                if (HostileReferenceDrawerInstance.TryGetIdentifier<IsBrokenComponent, 
                        IsBrokenComponentOverridableData>(component, objectSerializer, out identifier) ||
                    HostileReferenceDrawerInstance.TryGetIdentifier<IsRandomBrokenComponent,
                        IsRandomBrokenComponentOverridableData>(component, objectSerializer, out identifier))
                {
                    // Example: identifiers X, X, Y yield None, X, Y; a reference named Y selects
                    // index 2, and an unknown name keeps None at 0.
                    if (!values.Contains(identifier))
                    {
                        options.Add(new UITextMeshDropdown.Option(identifier));
                        values.Add(identifier);

                        if (reference.name == identifier)
                        {
                            selectedOption = index;
                        }
                        index++;
                    }
                }
            }

            // The vertical group (argument 8) is what Refresh shows and hides.
            _group = menuFactory.CreateVerticalLayout(container.Parent, 8);
            _dropdown = menuFactory.CreateTextMeshDropdown(_group,
                container.LocalizedName, container.LocalizedTooltip, options, selectedOption, 
                x =>
                {
                    reference.name = values[x];
                    container.SetValue(reference);
                });
            
            // Removed again at the start of Destroy.
            _container.OnActiveChanged += HandleActiveChanged;
        }

        private void HandleActiveChanged(bool isActive)
        {
            if (_dropdown != null)
            {
                _dropdown.Interactable = isActive;
            }
        }

        public void Refresh(bool shouldShow)
        {
            if (_group != null)
            {
                _group.Active = shouldShow;
            }
        }

        /// <summary>
        /// Must follow a completed constructor, because the dropdown and group are destroyed
        /// without null checks.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleActiveChanged;
            _dropdown.Destroy();
            _group.Destroy();
            _dropdown = null;
            _group = null;
        }
    }
}
