/*
 * Each time the object is enabled, it turns all listed objects off and then turns one random
 * object on, or optionally none.
 */
namespace SongsOfConquest.Client.MapEntities
{
    using UnityEngine;

    public class RandomObjectEnabler : MonoBehaviour
    {
        [SerializeField] bool          _chanceOfNoObject = true;
        [SerializeField] GameObject[] _objects;

        void OnEnable()
        {
            if (_objects == null || _objects.Length == 0)
                return;

            for (int i = 0; i < _objects.Length; i++)
                _objects[i].SetActive(false);

            // Random.value × (n + 1) ≤ 1 means Random.value ≤ 1/(n + 1), so with three objects
            // "none" happens about a quarter of the time.
            if (_chanceOfNoObject && Random.value * (_objects.Length + 1) <= 1)
                return;

            _objects[Random.Range(0, _objects.Length)].SetActive(true);
        }
    }
}
