namespace SongsOfConquest.Client.UI
{
    using SongsOfConquest.Client.Menu.Tooltip;
    using SongsOfConquest.Common.Details;
    using UnityEngine;

    /// <summary>
    /// An element of the interface: a GameObject under the interface hierarchy.
    /// </summary>
    public interface IUITransform
    {
        bool Active { get; set; }

        bool Interactable { get; set; }

        Transform MonoTransform { get; }

        IUITransform Parent { get; set; }

        Vector2 Size { get; set; }

        TooltipDescription Tooltip { get; set; }

        void SetDetails(IDetails details);

        void SetTooltip(string text);

        void Destroy();
    }
}
