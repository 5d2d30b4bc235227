// Stand-in for the story actor preview: the shown actor is an empty named object instead of its art.
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities.Adventure;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Shows the actor a story actor stands for (a commander, a prisoner troop or an artifact),
	/// read through the properties the subclass supplies.
	/// </summary>
	public abstract class AbstractStoryActorBehavior : MonoBehaviour
	{
		private GameObject _instance;

		protected abstract bool IsVisible { get; }
		protected abstract StoryActorType Type { get; }
		protected abstract CommanderReference Wielder { get; }
		protected abstract TroopReference Troop { get; }
		protected abstract StoryActorPrisonerType PrisonerType { get; }
		protected abstract StartingTeamType Team { get; }
		protected abstract ArtworkDirection ArtworkDirection { get; }
		protected abstract AdventureSpecialEffectType ShowEffect { get; }
		protected abstract AdventureSpecialEffectType HideEffect { get; }

		/// <summary>
		/// Replaces the shown actor with one for the current values. Returns false when the actor
		/// has nothing to show: a commander without a wielder or a prisoner without a troop.
		/// </summary>
		protected bool ReloadInstance()
		{
			if (_instance != null)
			{
				Destroy(_instance);
				_instance = null;
			}

			object actor;
			switch (Type)
			{
				case StoryActorType.Commander:
					actor = string.IsNullOrEmpty(Wielder.Name) ? null : Wielder;
					break;
				case StoryActorType.Prisoner:
					actor = Troop.Size > 0 ? Troop : null;
					break;
				default:
					actor = Type;
					break;
			}

			if (actor == null)
			{
				return false;
			}

			_instance = new GameObject($"Story Actor {Type} {actor} ({Team}, {ArtworkDirection})");
			_instance.transform.SetParent(transform, false);
			return true;
		}
	}
}
