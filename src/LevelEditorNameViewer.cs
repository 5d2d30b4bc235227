/*
 * Shows name labels over map entity views in the level editor. On initialize it labels every
 * existing entity. It then follows the view manager, so labels appear when a view is added and
 * disappear when one is removed. Holding the info mode toggle forces name nodes to be created, and
 * releasing it turns that off. Dispose detaches the view and input handlers before base cleanup.
 */
using SongsOfConquest.Client;
using SongsOfConquest.Client.Entities;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Client.View.Effects;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Localization;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorNameViewer : AbstractNameViewer
    {
        private ILevelEditorFacade _facade;
        private ILocalizationHandler _localizationHandler;
        private IMapEntityManifest _manifest;
        private IInputManager _inputManager;
        private IMapEntityViewManager _viewManager;
        
        public LevelEditorNameViewer(IUIPool<INameView> pool, ILevelEditorFacade levelEditorFacade, IMapEntityViewManager viewManager, ILocalizationHandler localizationHandler, IMapEntityManifest manifest, IInputManager inputManager, Canvas canvas) : base(canvas, pool, false)
        {
            _facade = levelEditorFacade;
            _localizationHandler = localizationHandler;
            _manifest = manifest;
            _inputManager = inputManager;
            _viewManager = viewManager;
        }

        public override void Initialize()
        {
            base.Initialize();
            // Spawning before subscribing covers entities whose views already exist. Views created
            // later arrive through HandleViewAdded.
            SpawnAll();

            _viewManager.OnViewAdded += HandleViewAdded;
            _viewManager.OnViewRemoved += HandleViewRemoved;
            
            // Registered at global input level, with one callback for the press and one for the
            // release.
            _inputManager.AddInputCallback(InputLevel.Global, new BasicCallback(InputActions.Adventure.ToggleInfoMode, HandleButtonDown), new BasicCallback(InputActions.Adventure.ToggleInfoMode, HandleButtonUp, InputPhase.Up));
        }

        public override void Dispose()
        {
            _viewManager.OnViewAdded -= HandleViewAdded;
            _viewManager.OnViewRemoved -= HandleViewRemoved;
            
            // Removes the input callbacks registered in Initialize.
            _inputManager.Unregister(this);
            base.Dispose();
        }

        protected override void SpawnAll()
        {
            foreach(var entity in _facade.MapEntities.All)
            {
                SpawnName(entity);
            }
        }
        
        private void SpawnName(ILevelEditorMapEntity entity)
        {
            // A custom name on the entity wins. When that name is null or empty, the text for the
            // blueprint's localized name key is used instead.
            var name = string.IsNullOrEmpty(entity.Format.Name) ? _localizationHandler.GetText(_manifest.GetBlueprint(entity.Format.Id).NameKey) : entity.Format.Name;
            // Entities without a view get no label here. HandleViewAdded labels them once their
            // view appears.
            if(_viewManager.HasView(entity.Id))
            {
                var nameNode = _viewManager.GetView(entity.Id).WorldTransform.GetNameNode(ForceCreateNameNodes, out var recent);
                SpawnName(entity.Id, name, nameNode, recent, Color.white);
            }
        }
        
        private void HandleViewAdded(int entityId)
        {
            // When the facade returns null for this id, no label is made.
            var entity = _facade.MapEntities.Get(entityId);
            if(entity != null)
            {
                SpawnName(entity);
            }
        }

        private void HandleViewRemoved(int entityId)
        {
            DespawnName(entityId);
        }

        private void HandleButtonDown()
        {
            ToggleForceCreateNames(true);
        }

        private void HandleButtonUp()
        {
            ToggleForceCreateNames(false);
        }
    }
}
