/*
 * Builds and owns the two controls that edit a SkillReference. Both callbacks write into the same
 * reference object read from the container at construction and push it back with SetValue, so a
 * skill change and a level change add up on one value. Whether the controls can be used follows
 * the container's active flag through a subscribed handler, which Destroy removes.
 */
namespace SongsOfConquest.LevelEditor
{
    using SongsOfConquest.Client.Menu.Utils;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Localization;
    using SongsOfConquest.Common.Skills;
    using UnityEngine;

    public class SkillReferenceDrawerInstance
    {
        private IUISlider _levelSlider;
        private IUITextMeshDropdown _skillDropdown;
        private IFieldContainer _container;

        /// <summary>
        /// A dropdown of every skill and a whole-number slider for its level, 1 to 3.
        /// </summary>
        public SkillReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container,
            ILocalizationHandler localizationHandler, ISkillLookup skillLookup, IEnumLocalizer enumLocalizer)
        {
            _container = container;
            var reference = (SkillReference)container.GetValue();
            // The dropdown's selected index is used directly as an index into this array, so the
            // option order must match the enum value order.
            var skills = (SkillTypes[])System.Enum.GetValues(typeof(SkillTypes));

            _skillDropdown = menuFactory.CreateTextMeshDropdown(container.Parent, container.LocalizedName, container.LocalizedTooltip,
                FieldDrawerUtils.GetEnumDropdownOptions(reference.Skill, out int skillIndex, enumLocalizer), skillIndex, x =>
                {
                    reference.Skill = skills[x];
                    container.SetValue(reference);
                });
            // The stored level is clamped to 1..3 only for the slider's starting position. A
            // stored 0 shows as 1 but is not written back until the slider moves.
            _levelSlider = menuFactory.CreateSlider(container.Parent, localizationHandler.GetText("LevelEditor/SkillReferenceDrawer/Level"),
                string.Empty, Mathf.Clamp(reference.Level, 1, 3), 1, 3, x =>
                {
                    // Rounding turns the slider's float into the integer level, so 2.0 becomes 2.
                    reference.Level = Mathf.RoundToInt(x);
                    container.SetValue(reference);
                });
            _levelSlider.UseWholeNumbers = true;

            _skillDropdown.Interactable = container.IsActive;
            _levelSlider.Interactable = container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            _levelSlider.Interactable = isActive;
            _skillDropdown.Interactable = isActive;
        }

        public void Refresh(bool shouldShow)
        {
            _levelSlider.Active = shouldShow;
            _skillDropdown.Active = shouldShow;
        }

        public void Destroy()
        {
            // Unsubscribing first keeps the handler from reaching controls that are about to be
            // nulled.
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            // Each callback is cleared before its control is destroyed, so teardown cannot write a
            // value back to the container.
            _skillDropdown.OnDropdownValueChanged = null;
            _skillDropdown.Destroy();
            _skillDropdown = null;

            _levelSlider.OnSliderValueChanged = null;
            _levelSlider.Destroy();
            _levelSlider = null;
        }
    }
}
