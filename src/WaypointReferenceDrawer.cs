/*
 * Shows a dropdown for choosing a waypoint by name in the level editor. WaypointReferenceDrawer
 * holds the injected services and, in Create, builds a WaypointReferenceDrawerInstance that does
 * the work. Its Refresh and Destroy forward to that instance and do nothing before Create. The
 * instance lists the names of objects flagged as waypoints, writes the chosen name into the
 * container's WaypointReference and sends it back with SetValue. A list drawer registers lists of
 * these references with horizontal layout.
 */
using SongsOfConquest.Client.Context;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Map;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(Common.Entities.Adventure.WaypointReference))]
    [Preserve]
    public class WaypointReferenceDrawer : IFieldDrawer
    {
        public WaypointReferenceDrawer(Common.Localization.ILocalizationHandler localizationHandler,
            ILevelEditorFacade levelEditorFacade, IObjectSerializer objectSerializer)
        {
            _localizationHandler = localizationHandler;
            _levelEditorFacade = levelEditorFacade;
            _objectSerializer = objectSerializer;
        }

        private readonly Common.Localization.ILocalizationHandler _localizationHandler;
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly IObjectSerializer _objectSerializer;

        private IFieldContainer _container;
        private WaypointReferenceDrawerInstance _drawer;

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            _drawer = new WaypointReferenceDrawerInstance(menuFactory, _container, _localizationHandler, _levelEditorFacade, _objectSerializer);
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

    public class WaypointReferenceDrawerInstance 
    {
        public WaypointReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container, 
            Common.Localization.ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade, 
             IObjectSerializer objectSerializer)
        {
            _container = container;
            _layoutParent = menuFactory.CreateHorizontalLayout(container.Parent);

            Common.Entities.Adventure.WaypointReference reference = container.GetValue() as Common.Entities.Adventure.WaypointReference;

            // Names are collected from every object with is_waypoint set, and an empty entry is
            // inserted at index 0 so that a blank name can be chosen. For example, waypoints A and
            // B give ["", A, B]. A reference named B starts at index 2, and picking index 1 stores
            // A.
            List<string> values = levelEditorFacade.GetObjects(x => x.is_waypoint)
                .DeterministicSelect(x => x.name).ToList();
            values.Insert(0, string.Empty);

            int index = values.IndexOf(reference.name);

            _dropdown = menuFactory.CreateTextMeshDropdown(_layoutParent, values, index);
            // The dropdown index maps straight back into values, so that list must stay as it was
            // when the dropdown was built. The same reference object is changed and then
            // resubmitted.
            _dropdown.OnDropdownIndexChanged = (x) =>
            {
                reference.name = values[x];
                container.SetValue(reference, true);
            };
            _dropdown.Interactable = container.IsActive;

            container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            _dropdown.Interactable = isActive;
        }

        private IFieldContainer _container;

        private IUITransform _layoutParent;

        private IUITextMeshDropdown _dropdown;

        public void Refresh(bool shouldShow)
        {
            _layoutParent.Active = shouldShow;
        }

        public void Destroy()
        {
            // Unsubscribes from the container before destroying the dropdown, then destroys the
            // row.
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;

            _layoutParent.Destroy();
            _layoutParent = null;
        }
    }

    [FieldDrawer(typeof(System.Collections.Generic.List<Common.Entities.Adventure.WaypointReference>))]
    [Preserve]
    public class WaypointReferenceListDrawer : GenericListDrawer
    {
        public WaypointReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
