/*
 * Gives a hostile map entity in the level editor its visual: the adventure prefab of its leading
 * troop, or a placeholder icon when that troop has no faction or unit. On each entity change the
 * overridable data is refilled from the entity's format, the previous prefab is destroyed, and a
 * new one is instantiated, flipped and injected before an ancestor raycaster is refreshed.
 */
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Client.View;
using SongsOfConquest.Client.View.Animation;
using SongsOfConquest.Client.View.VisualDefinitions;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using System.Linq;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class HostileEditorBehavior : MonoBehaviour, ILevelEditorInjectable
    {
        [Inject] private readonly IObjectSerializer _objectSerializer;
        [Inject] private readonly IFactionLookup _lookup;
        [Inject] private readonly ILevelEditorMapEntity _entity;
        [Inject] private readonly ILevelEditorMapEntityInjector _injector;

        [SerializeField] private GameObject _icon;

        /// <summary>
        /// Created once from the blueprint in Initialize and refilled in place on each change, so
        /// Recreate depends on Initialize having run.
        /// </summary>
        private IsHostileComponentOverridableData _data;
        private GameObject _prefab;

        [Inject]
        public void Initialize()
        {
            var blueprint = _entity.Blueprint.GetComponentBlueprint<IsHostileComponent>();
            _data = blueprint.CreateOverridableData() as IsHostileComponentOverridableData;

            _entity.OnEntityChanged += Recreate;
            Recreate();
        }

        private void Recreate()
        {
            if (_entity == null)
            {
                return;
            }
            if (_prefab != null)
            {
                Destroy(_prefab);
                _prefab = null;
            }
            // Overwrites the reused data object with the values currently stored on the entity.
            _entity.Format.PopulateOverridableData(_objectSerializer, _data);

            // Takes the first slot with a size above zero; when all are empty the first slot
            // is used, whose indices decide between icon and prefab.
            var troop = new[] { _data.Troop1, _data.Troop2, _data.Troop3, _data.Troop4, _data.Troop5, _data.Troop6, _data.Troop7, _data.Troop8, _data.Troop9 }.Where(x => x.Size>0).DefaultIfEmpty(_data.Troop1).First();

            // A faction or unit index of -1 leaves nothing to look up, so the placeholder icon is
            // shown and no prefab is created.
            if (troop.FactionIndex == -1 || troop.UnitIndex == -1)
            {
                _icon.SetActive(true);
            }
            else
            {
                _icon.SetActive(false);
                IVisualUnitDefinition visualDefinition = _lookup.GetUnitVisualDefinition(troop);
                _prefab = Instantiate(visualDefinition.AdventurePrefab, transform.position, Quaternion.identity, this.transform);
                var animator = _prefab.GetComponent<ISpriteAnimator>();
                if (animator != null)
                {
                    // Flips the sprite animator when the artwork direction is FlipX; prefabs
                    // without an animator keep their default facing.
                    animator.FlipX = _data.ArtworkDirection == SongsOfConquest.ArtworkDirection.FlipX;
                }
            }

            // Only a freshly instantiated prefab is injected; on the icon path _prefab is still
            // null after the destroy above.
            if (_prefab != null)
            {
                _injector.Inject(_entity, _prefab);
            }

            if (transform.parent != null)
            {
                // Lets the raycaster on an ancestor refresh after the child visuals were swapped;
                // skipped when the object has no parent.
                var objectRaycasterBehavior = GetComponentInParent<ObjectRaycasterBehavior>();
                if (objectRaycasterBehavior != null)
                {
                    objectRaycasterBehavior.Refresh();
                }
            }
        }

        private void OnDestroy()
        {
            if (_entity != null)
            {
                _entity.OnEntityChanged -= Recreate;
            }
        }
    }
}
