using UnityEngine;

namespace SongsOfConquest.Client.Entities
{
    /// <summary>
    /// The root of a map entity's view in the world. Labels such as the entity's name follow its
    /// name node, which a view only has once one is created.
    /// </summary>
    public class MapEntityWorldTransform : MonoBehaviour
    {
        /// <summary>
        /// Height above the view's origin at which a created name node sits.
        /// </summary>
        private const float NameNodeHeight = 2f;

        private Transform _nameNode;

        /// <summary>
        /// Returns the name node, or null when there is none and <paramref name="forceCreate"/> is
        /// false. <paramref name="recentlyCreated"/> is true when this call created it.
        /// </summary>
        public Transform GetNameNode(bool forceCreate, out bool recentlyCreated)
        {
            recentlyCreated = false;
            if (_nameNode == null && forceCreate)
            {
                _nameNode = new GameObject("NameNode").transform;
                _nameNode.SetParent(transform, false);
                _nameNode.localPosition = new Vector3(0f, NameNodeHeight, 0f);
                recentlyCreated = true;
            }

            return _nameNode;
        }
    }
}
