/*
 * Tints a sprite in the level editor from a map entity's color tint data. On injection it builds
 * overridable data from the entity's blueprint. Then, each time the entity reports a change, it
 * refills that data from the entity's saved format and reapplies the tint.
 */
using SongsOfConquest.Client.Entities.Adventure;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class ColorTintEditorBehavior : MonoBehaviour, ILevelEditorInjectable
    {
        [SerializeField] private ColorTintSettings _settings;
        [SerializeField] private SpriteRenderer _renderer;

        [Inject]
        private IObjectSerializer _objectSerializer;

        [Inject]
        private ILevelEditorMapEntity _entity;

        private ColorTintComponentOverridableData _data;
        
        /// <summary>
        /// Zenject runs this after it fills the injected fields, so _entity is already set here.
        /// The data object is created once and reused by every later Recreate.
        /// </summary>
        [Inject]
        public void Initialize()
        {
            _data = _entity.Blueprint.TryCreateOverridableData<ColorTintComponent, ColorTintComponentOverridableData>();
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
            {
                return;
            }
            
            _entity.Format.PopulateOverridableData(_objectSerializer, _data);
            _settings.Setup(_renderer, _data);
        }
    }
}
