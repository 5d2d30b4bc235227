namespace SongsOfConquest.Client.UI
{
    using SongsOfConquest.Client.Menu.Tooltip;
    using SongsOfConquest.Common.Details;
    using UnityEngine;

    /// <summary>
    /// Base of the interface elements. Layout is not computed (nothing is drawn); the element
    /// keeps its hierarchy, activity, size and hover details.
    /// </summary>
    public class UITransform : MonoBehaviour, IUITransform, System.IDisposable
    {
        private bool _interactable = true;

        public bool Active
        {
            get => gameObject.activeSelf;
            set => gameObject.SetActive(value);
        }

        public virtual bool Interactable
        {
            get => _interactable;
            set => _interactable = value;
        }

        public string Name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public Transform MonoTransform => transform;

        public IUITransform Parent
        {
            get => transform.parent != null ? transform.parent.GetComponent<UITransform>() : null;
            set => transform.SetParent(value?.MonoTransform, false);
        }

        public Vector3 Position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Vector3 Scale
        {
            get => transform.localScale;
            set => transform.localScale = value;
        }

        public Vector2 Size { get; set; }

        /// <summary>What the tooltip shows when the element is hovered.</summary>
        public IDetails Details { get; private set; }

        public TooltipDescription Tooltip
        {
            get => Details is PlainTextDetails plain ? new TooltipDescription(plain.Text) : null;
            set => Details = value == null ? null : new PlainTextDetails { Text = value.Text };
        }

        public void SetDetails(IDetails details)
        {
            Details = details;
        }

        public void SetTooltip(string text)
        {
            Tooltip = new TooltipDescription(text);
        }

        public void MakeLastSibling()
        {
            transform.SetAsLastSibling();
        }

        public void MakeFirstSibling()
        {
            transform.SetAsFirstSibling();
        }

        /// <summary>
        /// A clone of this element's object, with no parent; the caller places it.
        /// </summary>
        public UITransform Instantiate()
        {
            return Object.Instantiate(this);
        }

        public void Destroy()
        {
            Object.Destroy(gameObject);
        }

        /// <summary>
        /// Destroys the children at the end of the frame, or at once when
        /// <paramref name="immediate"/> is true.
        /// </summary>
        public void DestroyAllChildren(bool immediate = false)
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                if (immediate)
                {
                    Object.DestroyImmediate(transform.GetChild(i).gameObject);
                }
                else
                {
                    Object.Destroy(transform.GetChild(i).gameObject);
                }
            }
        }

        /// <summary>Stretches over the parent (layout stand-in: nothing to compute).</summary>
        public void FillParent()
        {
        }

        /// <summary>Recomputes the layout (stand-in: nothing to compute).</summary>
        public void RebuildLayout()
        {
        }

        /// <summary>
        /// Called when the element's container is disposed; elements that subscribe to events
        /// unsubscribe in their override. The base holds nothing to release.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }
}
