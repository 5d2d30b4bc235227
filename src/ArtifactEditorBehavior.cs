/*
 * Spawns the artifact model chosen on an artifact map entity in the level editor and respawns it
 * on every entity change. It prefers ArtifactPickupComponent data and falls back to the older
 * IsArtifactComponent data only when the blueprint lacks the first. Each Recreate destroys the
 * previous model, refills the chosen data from the entity, instantiates the looked-up prefab as a
 * child and injects the entity into it.
 */
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine;
using Object = UnityEngine.Object;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class ArtifactEditorBehavior : MonoBehaviour, ILevelEditorInjectable
    {
        [SerializeField]
        private GameObject _previewSprite;

        [Inject]
        private IObjectSerializer _objectSerializer;
        [Inject]
        private IArtifactLookup _lookup;
        [Inject]
        private ILevelEditorMapEntity _entity;
        [Inject]
        private ILevelEditorMapEntityInjector _injector;

        private ArtifactPickupComponentOverridableData _data;
        private IsArtifactComponentOverridableData _deprecatedData;
        private GameObject _prefab;

        [Inject]
        public void Initialize()
        {
            // The authoring preview is hidden so only the spawned model shows.
            if (_previewSprite != null)
            {
                _previewSprite.gameObject.SetActive(false);
            }

            // Either call may yield null when the blueprint lacks that component, which decides
            // the branch Recreate takes.
            _data = _entity.Blueprint.TryCreateOverridableData<ArtifactPickupComponent, ArtifactPickupComponentOverridableData>();
            _deprecatedData = _entity.Blueprint.TryCreateOverridableData<IsArtifactComponent, IsArtifactComponentOverridableData>();

            _entity.OnEntityChanged += Recreate;

            Recreate();
        }

        private void OnDestroy()
        {
            if (_entity != null)
            {
                _entity.OnEntityChanged -= Recreate;
            }
        }

        private void Recreate()
        {
            if (_entity == null)
                return;
            
            if (_prefab != null)
            {
                Object.Destroy(_prefab);
                _prefab = null;
            }

            if (_data != null)
            {
                _entity.Format.PopulateOverridableData(_objectSerializer, _data);
                
                // Placed at this object's position with no rotation and parented to it, so it
                // moves and is removed with the entity.
                _prefab = Object.Instantiate(_lookup.GetPrefab(_data.Reference.type), transform.position, Quaternion.identity, transform);
            }
            else if (_deprecatedData != null)
            {
                _entity.Format.PopulateOverridableData(_objectSerializer, _deprecatedData);
                
                _prefab = Object.Instantiate(_lookup.GetPrefab(_deprecatedData.Artifact), transform.position, Quaternion.identity, transform);
            }

            // Skipped when neither kind of data exists and nothing was spawned.
            if(_prefab != null)
            {
                _injector.Inject(_entity, _prefab);
            }
        }
    }
}
