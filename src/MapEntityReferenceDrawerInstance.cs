/*
 * Builds a dropdown, inside its own vertical layout, that lets a MapEntityReference field pick one
 * of the names found on the map's entities. The options and a parallel values list hold a None
 * entry followed by the distinct entity names in sorted order. A selection writes the matching
 * value into the reference's name and stores it through the container. Destroy unsubscribes from
 * the active-changed event before it destroys the dropdown and its group.
 */
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Client.Menu.Utils;
using UnityEngine.Scripting;
using SongsOfConquest.Client.UI;

namespace SongsOfConquest.LevelEditor
{
    public class MapEntityReferenceDrawerInstance
    {
        private IUITransform _group;

        private IUITextMeshDropdown _dropdown;

        private readonly IFieldContainer _container;

        public MapEntityReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container, ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade)
        {
            _container = container;

            MapEntityReference reference = (MapEntityReference)container.GetValue();

            var options = new List<UITextMeshDropdown.Option>();
            var values = new List<string>();

            options.Add(new UITextMeshDropdown.Option(localizationHandler.GetText("LevelEditor/None"),
                localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)));
            // Slot 0 holds this sentinel, so a stored name that matches no entity leaves the
            // selection on None.
            values.Add("NoReference");

            int defaultDropdownValue = 0;
            levelEditorFacade.MapEntities.All
                .Select(x => x.Format.Name)
                .Where(name => !string.IsNullOrEmpty(name) && name != "NoReference")
                .Distinct()
                .OrderBy(x => x)
                .ForEach((i, name) =>
            {
                options.Add(new UITextMeshDropdown.Option(name, ""));
                values.Add(name);

                if (reference.name == name)
                    defaultDropdownValue = i + 1;
            });

            _group = menuFactory.CreateVerticalLayout(container.Parent, 8f);
            _dropdown = menuFactory.CreateTextMeshDropdown(_group, container.LocalizedName, container.LocalizedTooltip, options.ToList(), defaultDropdownValue,
                x =>
                {
                    reference.name = values[x];
                    container.SetValue(reference, true);
                });
            _dropdown.Interactable = container.IsActive;

            _container.OnActiveChanged += HandleActiveChanged;
        }

        private void HandleActiveChanged(bool isActive)
        {
            if (_dropdown != null)
                _dropdown.Interactable = isActive;
        }

        public void Refresh(bool shouldShow)
        {
            if (_group != null)
                _group.Active = shouldShow;
        }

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
