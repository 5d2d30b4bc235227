/*
 * Registers the drawer for CommanderReference fields. It keeps the container from SetContainer
 * and, in Create, passes it with the localization handler and wielder lookup to a new
 * CommanderReferenceDrawerInstance. Refresh and Destroy forward to that instance and do nothing
 * before Create has run.
 */
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Localization;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(CommanderReference))]
    [Preserve]
    public class CommanderReferenceDrawer : IFieldDrawer {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly IWielderLookup _wielderLookup;
        
        private IFieldContainer _container;
        private CommanderReferenceDrawerInstance _drawer;

        public CommanderReferenceDrawer(ILocalizationHandler localizationHandler, IWielderLookup wielderLookup) {
            _localizationHandler = localizationHandler;
            _wielderLookup = wielderLookup;
        }

        public void SetContainer(IFieldContainer container) {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory) {
            _drawer = new CommanderReferenceDrawerInstance(menuFactory, _container, _localizationHandler, _wielderLookup);
        }

        public void Refresh(bool shouldShow) {
            _drawer?.Refresh(shouldShow);
        }

        /// <summary>
        /// Clearing the instance afterwards makes any later Refresh or Destroy do nothing until
        /// Create runs again.
        /// </summary>
        public void Destroy() {
            _drawer?.Destroy();
            _drawer = null;
        }
    }
}
