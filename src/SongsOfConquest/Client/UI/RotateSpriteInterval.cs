// Stand-in for the spinning progress icon: it counts the steps it would turn; nothing is drawn.
namespace SongsOfConquest.Client.UI
{
    using UnityEngine;

    /// <summary>
    /// Turns its transform a step at each interval while rotating.
    /// </summary>
    public class RotateSpriteInterval : MonoBehaviour
    {
        [SerializeField] private float _interval = 0.1f;
        [SerializeField] private float _step = -30f;

        private bool _rotating;
        private float _timer;

        public void StartRotation()
        {
            _rotating = true;
            _timer = 0f;
        }

        public void CleanUp()
        {
            _rotating = false;
            transform.localRotation = Quaternion.identity;
        }

        private void Update()
        {
            if (!_rotating)
            {
                return;
            }

            _timer += Time.unscaledDeltaTime;
            if (_timer >= _interval)
            {
                _timer = 0f;
                transform.localRotation *= Quaternion.Euler(0f, 0f, _step);
            }
        }
    }
}
