// Stand-in for the game's unit art: the adventure prefab is a blank prefab named after the unit.
namespace SongsOfConquest.Client.View.VisualDefinitions
{
    using UnityEngine;

    public class VisualUnitDefinition : IVisualUnitDefinition
    {
        public VisualUnitDefinition(GameObject adventurePrefab)
        {
            AdventurePrefab = adventurePrefab;
        }

        public GameObject AdventurePrefab { get; }
    }
}
