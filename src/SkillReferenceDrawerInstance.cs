namespace SongsOfConquest.LevelEditor
{
    using SongsOfConquest.Client.Menu.Utils;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Localization;
    using SongsOfConquest.Common.Skills;
    using UnityEngine;

    /// <summary>
    /// Owns the level slider and skill dropdown for one skill reference.
    /// </summary>
    public class SkillReferenceDrawerInstance
    {
        private IUISlider _levelSlider;
        private IUITextMeshDropdown _skillDropdown;
        private IFieldContainer _container;

        /// <summary>
        /// Keeps both controls editable only while the container is active.
        /// </summary>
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

        /// <summary>
        /// Unsubscribes first so a later active change cannot touch controls that are already
        /// destroyed.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            // Callbacks are cleared before destroying so teardown cannot write a value back.
            _skillDropdown.OnDropdownValueChanged = null;
            _skillDropdown.Destroy();
            _skillDropdown = null;

            _levelSlider.OnSliderValueChanged = null;
            _levelSlider.Destroy();
            _levelSlider = null;
        }
    }
}
