/*
 * Previews a random artifact pickup in the level editor by creating three artifact prefabs drawn
 * from the blueprint's tier and category, keeping them hidden, and showing one picked at random
 * every few seconds. Without the random-pickup component no prefabs are made and nothing is shown.
 */
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class RandomArtifactEditorBehavior : MonoBehaviour, ILevelEditorInjectable
    {
        [Inject] private readonly IArtifactLookup _lookup;
        [Inject] private readonly ILevelEditorMapEntity _entity;

        [SerializeField] private float _timeBetweenSwitching = 5f;
        [SerializeField] private GameObject _previewSprite;

        private RandomArtifactPickupComponentStaticData _data;
        private List<GameObject> _visualArtifacts = new();
        private float _timer;
        private GameObject _currentPrefab;

        [Inject]
        public void Initialize()
        {
            if (_previewSprite != null)
            {
                // The static preview sprite is hidden in favour of the instantiated artifacts.
                _previewSprite.gameObject.SetActive(false);
            }

            if (_entity.Blueprint.TryGetComponentBlueprint<RandomArtifactPickupComponent>(out var component))
            {
                _data = component.CreateStaticData() as RandomArtifactPickupComponentStaticData;
            }
            if (_data != null)
            {
                for (int i = 0; i < 3; i++)
                {
                    // Each draw passes its own seed from Random.Range, whose integer upper bound
                    // is exclusive, so seeds run from 0 to 99999998.
                    ArtifactTypes type = _lookup.GetRandom(UnityEngine.Random.Range(0, 99999999), _data.Tier, _data.Category);
                    var artifact = Instantiate(_lookup.GetPrefab(type), transform.position, Quaternion.identity, transform);
                    artifact.SetActive(false);
                    _visualArtifacts.Add(artifact);
                }
            }

            SwitchArtifact();

            // The timer starts full, so the first switch comes one interval after the initial
            // artifact appears.
            _timer = _timeBetweenSwitching;
        }

        private void Update()
        {
            _timer -= Time.deltaTime;
            if (_timer <= 0f)
            {
                _timer = _timeBetweenSwitching;
                SwitchArtifact();
            }
        }

        private void SwitchArtifact()
        {
            if (_data == null)
            {
                return;
            }
            if (_currentPrefab != null)
            {
                _currentPrefab.SetActive(false);
            }
            // The new pick can equal the current one, in which case it is hidden and shown again
            // and the same artifact stays.
            _currentPrefab = _visualArtifacts[UnityEngine.Random.Range(0, _visualArtifacts.Count)];
            _currentPrefab.SetActive(true);
        }
    }
}
