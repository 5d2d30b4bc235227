/*
 * Field drawer for a SkillReference that holds its services and container, then builds a
 * SkillReferenceDrawerInstance on Create to own the actual controls. Refresh and Destroy forward
 * to that instance. SetContainer must run before Create, because the container is handed to the
 * instance there.
 */
namespace SongsOfConquest.LevelEditor
{
    using SongsOfConquest.Client.Menu.Utils;
    using SongsOfConquest.Common.Localization;
    using SongsOfConquest.Common.Skills;
    using UnityEngine.Scripting;

    [FieldDrawer(typeof(SkillReference))]
    [Preserve]
    public class SkillReferenceDrawer : IFieldDrawer
    {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ISkillLookup _skillLookup;
        private IFieldContainer _container;
        private SkillReferenceDrawerInstance _drawer;
        private IEnumLocalizer _enumLocalizer;

        public SkillReferenceDrawer(
            ILocalizationHandler localizationHandler,
            ISkillLookup skillLookup,
            IEnumLocalizer enumLocalizer)
        {
            _localizationHandler = localizationHandler;
            _skillLookup = skillLookup;
            _enumLocalizer = enumLocalizer;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            _drawer = new SkillReferenceDrawerInstance(
                menuFactory, _container, _localizationHandler, _skillLookup, _enumLocalizer);
        }

        public void Refresh(bool shouldShow)
        {
            // Before Create or after Destroy there is no instance, so the call does nothing.
            _drawer?.Refresh(shouldShow);
        }

        public void Destroy()
        {
            _drawer?.Destroy();
            // Clearing the field turns a repeated Destroy or a later Refresh into a no-op instead
            // of a call on destroyed controls.
            _drawer = null;
        }
    }
}
