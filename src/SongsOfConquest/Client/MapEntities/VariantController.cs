/*
 * Shows one of several child variants of a map object, chosen from the map manager's variation
 * value at the entity's position. Awake shows variant 0 as a default. Initialize then applies the
 * runtime entity's variation. In the level editor it also subscribes to map changes and reapplies
 * the variation whenever the entity's tile is among the changed positions. SetVariant hides every
 * variant, picks one by modulo, and can optionally rotate or mirror it.
 */
using System.Linq;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Map.Extensions;
using SongsOfConquest.LevelEditor;
using Zenject;

namespace SongsOfConquest.Client.MapEntities
{
    using UnityEngine;

    public class VariantController : MonoBehaviour, ILevelEditorInjectable, IVariantController
    {
        private const float rotationStep = 10;

        [SerializeField] private bool _randomizeRotation;
        [SerializeField] private GameObject[] _variants;
        [SerializeField] private bool _allowFlip;

        [Inject] private IMapManager _mapManager;
        [Inject(Optional = true)] private IMapEntity _gameEntity;
        [Inject(Optional = true)] private ILevelEditorMapEntity _levelEditorEntity;
        
        private IViewComponent _viewComponent;
        /// <summary>
        /// Starts at -1 so that the first SetVariant(0) from Awake is not skipped by the same-value
        /// check.
        /// </summary>
        private int _currentVariant = -1;
        
        private void Awake()
        {
            if (_variants == null || _variants.Length == 0)
            {
                Debug.LogWarning($"{name} has a variant controller but no variants are provided");
            }
            
            // Default
            SetVariant(0);
        }
        
        [Inject]
        public void Initialize()
        {
            if (_gameEntity != null)
            {
                var variant = _mapManager.GetVariation(_gameEntity.Position);
                SetVariant(variant);
            }
            else if (_levelEditorEntity != null)
            {
                var variant = _mapManager.GetVariation(_levelEditorEntity.Position);
                // Only the level editor path subscribes, because there the map can change after
                // placement.
                _mapManager.OnChanged += HandleMapChanged;
                SetVariant(variant);
            }
        }

        private void HandleMapChanged(Vector2Int[] positions)
        {
            // Ignores map changes that do not include this entity's own tile.
            if (!positions.Contains(_levelEditorEntity.Position))
                return;
            
            var variant = _mapManager.GetVariation(_levelEditorEntity.Position);
            SetVariant(variant);
        }

        public void SetVariant(int variant)
        {
            if (_variants == null || _variants.Length == 0)
            {
                return;
            }
            
            // Repeating the same value skips the work, so rotation and flip are not reapplied.
            if (variant == _currentVariant)
            {
                return;
            }

            _currentVariant = variant;
            // The index wraps; with three variants, a variation of 7 selects index 1.
            var variantIndex = variant % _variants.Length;
            // Uses the raw variation, not the index, so a variation of 5 gives 50 degrees around
            // Y.
            var rotation = Quaternion.Euler(0, rotationStep * variant, 0);

            foreach (var v in _variants)
            {
                if (v == null)
                {
                    Debug.LogError($"There is a null variant in " + gameObject.name + ". Please fix!");
                    continue;
                }
                
                v.SetActive(false);
            }
            
            if (_variants == null || variantIndex >= _variants.Length)
            {
                return;
            }
            
            var enableVariant = _variants[variantIndex];
            
            if (enableVariant == null)
            {
                return;
            }
            
            if (_randomizeRotation)
            {
                enableVariant.transform.localRotation = rotation;
            }

            if (_allowFlip)
            {
                // With three variants the period is 6, and only values 0 and 1 within it stay
                // unflipped; 2 to 5 are mirrored, and 7 (7 % 6 = 1) is not.
                var flip = variant % (_variants.Length * 2) > 1;
                // Mirrors by setting x scale to -1, replacing any other local scale on the
                // variant.
                enableVariant.transform.localScale = new Vector3(flip ? -1 : 1, 1, 1);
            }
            
            enableVariant.SetActive(true);
        }

        private void OnDestroy()
        {
            // Only the level editor path subscribed, so only that path unsubscribes.
            if (_levelEditorEntity != null)
                _mapManager.OnChanged -= HandleMapChanged;
        }
    }
}
