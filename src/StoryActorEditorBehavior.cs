/*
 * Supplies data to a story actor's level-editor preview: the abstract base class reads the actor's
 * settings through the overridden properties, which come from overridable data refilled from the
 * entity on each change. After reloading the instance, the handler shows an empty icon when
 * ReloadInstance reports false, and otherwise shows the visible or invisible filled icon, chosen
 * by the actor's visibility flag and raised to a height set per actor type.
 */
using SongsOfConquest.Client.MapEntities;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class StoryActorEditorBehavior : AbstractStoryActorBehavior,  ILevelEditorInjectable
    {
        [Inject] private readonly IObjectSerializer _objectSerializer;
        [Inject] private readonly ILevelEditorMapEntity _entity;

        [SerializeField] private GameObject _iconEmpty;
        [SerializeField] private GameObject _iconFilledVisible;
        [SerializeField] private GameObject _iconFilledInvisible;

        /// <summary>
        /// Created once from the blueprint in Initialize; the overrides below read it, so they need
        /// Initialize to have run.
        /// </summary>
        private StoryActorComponentOverridableData _data;

        [Inject]
        public void Initialize()
        {
            var blueprint = _entity.Blueprint.GetComponentBlueprint<StoryActorComponent>();
            _data = blueprint.CreateOverridableData() as StoryActorComponentOverridableData;

            _entity.OnEntityChanged += HandleEntityChanged;
            HandleEntityChanged();
        }

        private void HandleEntityChanged()
        {
            // Refill the data before ReloadInstance, since the base class reads the new values
            // through the overrides.
            _entity.Format.PopulateOverridableData(_objectSerializer, _data);
            var active = ReloadInstance();
            _iconEmpty.SetActive(!active);
            // Both filled icons are switched off first, so only the one chosen below can end up
            // active.
            _iconFilledVisible.SetActive(false);
            _iconFilledInvisible.SetActive(false);

            var filledParent = _data.IsVisible ? _iconFilledVisible : _iconFilledInvisible;

            filledParent.SetActive(active);

            // Types without a case keep the icon's previous local position.
            switch (Type)
            {
                case StoryActorType.Prisoner:
                    filledParent.transform.localPosition = Vector3.up * 0.95f;
                    break;
                case StoryActorType.Artifact:
                    filledParent.transform.localPosition = Vector3.up * 0.75f;
                    break;
                case StoryActorType.Commander:
                    filledParent.transform.localPosition = Vector3.up * 0.1f;
                    break;
            }
        }

        private void OnDestroy()
        {
            if (_entity != null)
            {
                _entity.OnEntityChanged -= HandleEntityChanged;
            }
        }

        protected override bool IsVisible => _data.IsVisible;
        protected override StoryActorType Type => _data.Type;
        protected override CommanderReference Wielder => _data.Wielder;
        protected override TroopReference Troop => _data.Troop;
        protected override StoryActorPrisonerType PrisonerType => _data.PrisonerType;
        protected override StartingTeamType Team => _data.Team.Team;
        protected override ArtworkDirection ArtworkDirection => _data.ArtworkDirection;
        /// <summary>
        /// Showing and hiding use the same explosion effect.
        /// </summary>
        protected override AdventureSpecialEffectType ShowEffect => AdventureSpecialEffectType.AppearExplosion;
        protected override AdventureSpecialEffectType HideEffect => AdventureSpecialEffectType.AppearExplosion;
    }
}
