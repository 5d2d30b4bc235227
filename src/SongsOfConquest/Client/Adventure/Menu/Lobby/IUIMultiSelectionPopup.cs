namespace SongsOfConquest.Client.Adventure.Menu.Lobby
{
    using System;
    using UnityEngine;

    /// <summary>
    /// A popup of check boxes.
    /// </summary>
    public interface IUIMultiSelectionPopup
    {
        bool Active { get; set; }

        Vector3 Position { get; set; }

        /// <summary>Called when the popup closes.</summary>
        Action OnClosed { get; set; }

        /// <summary>Adds a check box; <paramref name="onChanged"/> gets its new value.</summary>
        void Add(string text, string tooltip, bool value, bool interactable, Action<bool> onChanged);

        /// <summary>Removes every check box.</summary>
        void Clear();
    }
}
