using System;

namespace SongsOfConquest.Client.Entities
{
    /// <summary>
    /// Keeps the views of the placed map entities by entity id and reports each view as it is
    /// added or removed.
    /// </summary>
    public interface IMapEntityViewManager
    {
        Action<int> OnViewAdded { get; set; }
        Action<int> OnViewRemoved { get; set; }

        bool HasView(int entityId);
        /// <summary>
        /// Returns null for an entity without a view; call HasView first.
        /// </summary>
        IMapEntityView GetView(int entityId);
    }
}
