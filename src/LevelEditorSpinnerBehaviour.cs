/*
 * Spins a loading indicator in fixed steps driven by unscaled time, so it keeps turning when the
 * time scale is zero.
 */
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorSpinnerBehaviour : MonoBehaviour
    {
        [SerializeField] private Transform _cachedTransform;
        [SerializeField] private int _frameCount = 12;
        [SerializeField] private float _spinDuration = 0.8f;

        private float _deltaTime;

        private void Awake()
        {
            _cachedTransform = transform;
        }

        private void Update()
        {
            _deltaTime += Time.unscaledDeltaTime;

            Vector3 euler = _cachedTransform.localRotation.eulerAngles;

            float currentRotation = euler.z;
            float duration = _spinDuration / _frameCount;

            var applyRotation = false;
            // With 12 frames over 0.8 s, each step lasts about 0.067 s and turns 30 degrees; the
            // loop applies several steps after a long frame and keeps the remainder.
            while (_deltaTime > duration)
            {
                currentRotation -= 360f / _frameCount;
                _deltaTime -= duration;
                applyRotation = true;
            }
            if (applyRotation)
            {
                _cachedTransform.localRotation = Quaternion.Euler(euler.x, euler.y, currentRotation);
            }
        }
    }
}
