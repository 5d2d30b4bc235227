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
        /// The views carry no name node of their own: one is created when <paramref name="forceCreate"/>
        /// is set and kept for the next forced call, while a call without force gets null, so forced
        /// names go away once the force ends. <paramref name="recentlyCreated"/> is true when this call
        /// created the node.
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

            return forceCreate ? _nameNode : null;
        }
    }
}
