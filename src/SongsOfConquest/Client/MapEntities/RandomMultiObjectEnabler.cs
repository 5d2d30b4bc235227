/*
 * On Awake, enables each listed object independently at random, with at most _maxObjects of them
 * enabled.
 */
namespace SongsOfConquest.Client.MapEntities
{
    using UnityEngine;

    public class RandomMultiObjectEnabler : MonoBehaviour
    {
        [SerializeField] float _chance = 0.5f;
        [SerializeField] GameObject[] _objects;
        [SerializeField] int _maxObjects = 100;

        int _enabledObjects = 0;

        void Awake()
        {
            if (_objects == null || _objects.Length == 0)
                return;

            for (int i = 0; i < _objects.Length; i++)
            {
                // An object needs a roll above _chance to be enabled, so a higher _chance enables
                // fewer objects; 0.5 enables about half.
                bool shouldEnable = Random.Range(0.0f, 1.0f) > _chance;
                _objects[i].SetActive(_enabledObjects < _maxObjects & shouldEnable);

                if (shouldEnable)
                    _enabledObjects++;
            }
        }
    }
}
