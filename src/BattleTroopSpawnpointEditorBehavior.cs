/*
 * Picks the editor icon for a battle troop spawn point from its configured type and refreshes it
 * whenever the map entity changes, unsubscribing when destroyed.
 */
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using System;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class BattleTroopSpawnpointEditorBehavior : MonoBehaviour, ILevelEditorInjectable
    {
        /// <summary>
        /// Renderer whose sprite Refresh replaces; assigned in the inspector.
        /// </summary>
        [SerializeField] private SpriteRenderer _iconRenderer;

        [Header("Icons")]
        [SerializeField] private Sprite _defaultIcon;
        [SerializeField] private Sprite _defenceIcon;

        [Inject] private readonly ILevelEditorMapEntity _entity;
        [Inject] private readonly IObjectSerializer _objectSerializer;

        [Inject]
        public void Initialize()
        {
            _entity.OnEntityChanged += Refresh;
            // Called once directly so the icon matches the entity's data before any change event
            // arrives.
            Refresh();
        }

        private void OnDestroy()
        {
            if (_entity != null)
            {
                _entity.OnEntityChanged -= Refresh;
            }
        }

        private void Refresh()
        {
            if (_entity == null)
            {
                return;
            }

            // If the entity has no spawn-point component, the sprite keeps whatever it had.
            if (_entity.TryCreateOverridableDataForComponent<BattleTroopSpawnpointComponent, BattleTroopSpawnpointComponentOverridableData>(_objectSerializer, out BattleTroopSpawnpointComponentOverridableData data))
            {
                _iconRenderer.sprite = GetSprite(data.Type);
            }
        }

        private Sprite GetSprite(TroopSpawnPointType type)
        {
            switch (type)
            {
                case TroopSpawnPointType.Default:
                    return _defaultIcon;
                case TroopSpawnPointType.Defending:
                    return _defenceIcon;
                default:
                    // Types other than Default and Defending throw, so a new spawn-point type
                    // needs its own icon here.
                    throw new NotImplementedException($"Missing implementation for {type}");
            }
        }
    }
}
