/*
 * Spawns the faction-specific visual prefab as a child of this object, based on the map entity's
 * team. Zenject calls Initialize, which reads the entity's ITeamComponent, looks the team up in
 * the adventure facade and then the battle facade, and instantiates the matching prefab at the
 * local origin. If the entity, its team component or the team is missing, nothing is spawned.
 */
using SongsOfConquest.Client.Battle;
using SongsOfConquest.Client.Gamestate;
using SongsOfConquest.Common.Battle.Facade;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Gamestate.Facade;
using SongsOfConquest.Common.Map;
using Zenject;

namespace SongsOfConquest.Client.MapEntities
{
  using UnityEngine;

  public class FactionPrefabController : MonoBehaviour
  {
    [Inject] DiContainer _container;
    
    [Inject(Optional = true)]
    IMapEntity _gameEntity;
    [Inject(Optional = true)]
    IClientAdventureFacade _adventureFacade;
    [Inject(Optional = true)]
    IClientBattleFacade _battleFacade;
    
    [SerializeField]
    GameObject _arleonPrefab;
    [SerializeField]
    GameObject _lothPrefab;
    [SerializeField]
    GameObject _baryaPrefab;
    [SerializeField]
    GameObject _ranaPrefab;

    [Inject]
    public void Initialize()
    {
      if (_gameEntity != null && _gameEntity.TryGetComponent(out ITeamComponent teamComponent))
      {
        if (teamComponent == null) return;
        
        ITeamState team = null;
        if (_adventureFacade?.Teams != null)
          team = _adventureFacade.Teams.Get(teamComponent.TeamId);
        // When both facades are present, the battle lookup overwrites the adventure result.
        if (_battleFacade?.Teams != null)
          team = _battleFacade.Teams.Get(teamComponent.TeamId);
        
        if (team != null)
          SetFaction(team.FactionIndex);
      }
    }
    
    void SetFaction(int faction)
    {
      var obj = Instantiate(GetFactionPrefab(faction), Vector3.zero, Quaternion.identity, transform);
      obj.transform.localPosition = Vector3.zero;
      // Instantiate alone does not fill [Inject] members, so the new object's components are
      // injected from this container.
      _container.InjectGameObject(obj);
    }

    /// <summary>
    /// Converts the index with GetFactionTypeFromIndex; any faction without a prefab case throws,
    /// with this object's scene path in the message.
    /// </summary>
    GameObject GetFactionPrefab(int factionIndex)
    {
      var faction = factionIndex.GetFactionTypeFromIndex();
      Debug.Log($"GetFactionPrefab: {factionIndex} - {faction}");
      switch (faction)
      {
        case FactionTypes.Arleon:
          return _arleonPrefab;
        case FactionTypes.Loth:
          return _lothPrefab;
        case FactionTypes.Barya:
          return _baryaPrefab;
        case FactionTypes.Rana:
          return _ranaPrefab;
        default:
          throw new System.NotImplementedException(
            $"Missing implementation for faction {factionIndex}-{faction}. Needs to be implemented! Path->{gameObject.GetScenePath()}");
      }
    }
  }
}
