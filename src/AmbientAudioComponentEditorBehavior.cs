/*
 * Plays a blueprint-configured ambient sound event on this object in the level editor and restarts
 * it whenever the entity's data changes. The overridable data is created once from the blueprint
 * and refilled on each change. OnEnable posts the sound event and OnDisable stops it, with
 * _isPlaying guarding against posting or stopping twice.
 */
using Fennelia.Sound;
using Fennelia.Utilities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class AmbientAudioComponentEditorBehavior : MonoBehaviour, ILevelEditorInjectable
    {
        [Inject]
        private IObjectSerializer _objectSerializer;
        [Inject]
        private ILevelEditorMapEntity _entity;

        private AmbientAudioComponentOverridableData _data;
        private bool _isPlaying;
        private IEventController _eventController;
        
        [Inject]
        public void Initialize()
        {
            var res = _entity.Blueprint.GetComponentBlueprint<AmbientAudioComponent>();
            _data = res.CreateOverridableData() as AmbientAudioComponentOverridableData;
            _entity.OnEntityChanged += HandleEntityChanged;
            HandleEntityChanged();
        }

        private void OnDestroy()
        {
            if (_entity != null)
            {
                _entity.OnEntityChanged -= HandleEntityChanged;                
            }
        }

        private void HandleEntityChanged()
        {
            _entity.Format.PopulateOverridableData(_objectSerializer, _data);

            // Running OnDisable then OnEnable stops the old event and posts the possibly new audio
            // key; an inactive object that is not playing is left alone.
            if (_isPlaying || gameObject.activeSelf)
            {
                OnDisable();
                OnEnable();
            }
        }
        
        private void OnEnable()
        {
            // The null-conditional also covers an OnEnable that runs while _data is still unset; a
            // null key means nothing is posted.
            if (_isPlaying || _data?.AudioKey == null)
                return;
            _eventController = SoundManager.Instance.PostEvent(_data.AudioKey, gameObject);
            _isPlaying = true;
        }

        private void OnDisable()
        {
            if (!_isPlaying)
                return;
            _eventController?.Stop();
            _eventController = null;
            _isPlaying = false;
        }
    }
}
