/*
 * Edits the team of a StartingTeamInfo with a dropdown that lists every StartingTeamType value
 * with its localized name, tooltip and details. The enum values are read once at construction. The
 * dropdown index is turned into the enum and back by casting, so option i stands for the enum
 * value whose underlying number is i. A choice writes into the info object read at Create and
 * pushes it back to the container.
 */
namespace SongsOfConquest.LevelEditor
{
    using System.Collections.Generic;
    using SongsOfConquest.Client.Menu.Utils;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Entities;
    using UnityEngine.Scripting;

    [FieldDrawer(typeof(StartingTeamInfo))]
    [Preserve]
    public class StartingTeamInfoDrawer : IFieldDrawer
    {
        private StartingTeamType[] _allTeamTypes;
        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;

        private IEnumLocalizer _enumLocalizer;

        public StartingTeamInfoDrawer(IEnumLocalizer enumLocalizer)
        {
            _enumLocalizer = enumLocalizer;
            // Enum.GetValues returns the values sorted by their underlying number, which sets the
            // option order.
            _allTeamTypes = System.Enum.GetValues(typeof(StartingTeamType)) as StartingTeamType[];
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            StartingTeamInfo info = (StartingTeamInfo)_container.GetValue();
            var teamDropdownOptions = new List<UITextMeshDropdown.Option>();

            foreach (var team in _allTeamTypes)
            {
                var translation = _enumLocalizer.GetTranslation(typeof(StartingTeamType), team.ToString());

                teamDropdownOptions.Add(new UITextMeshDropdown.Option(translation.name, translation.tooltip, null, translation.tooltipDetails));
            }

            // The starting index is (int)info.Team, which matches the option position only when
            // the enum runs 0, 1, 2 with no gaps, so value 2 is the third option.
            _dropdown = menuFactory.CreateTextMeshDropdown(
                _container.Parent,
                _container.LocalizedName,
                _container.LocalizedTooltip,
                teamDropdownOptions,
                (int)info.Team,
                (x) =>
                {
                    // The same mapping applied in reverse: choosing option 2 stores
                    // (StartingTeamType)2.
                    info.Team = (StartingTeamType)x;
                    _container.SetValue(info);
                });
            _dropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }
    
        private void HandleContainerActiveChanged(bool isActive)
        {
            _dropdown.Interactable = isActive;
        }

        public void Refresh(bool shouldShow)
        {
            _dropdown.Active = shouldShow;
        }

        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            // The callback is cleared before destruction so teardown cannot write back to the
            // container.
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
