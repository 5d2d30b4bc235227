namespace SongsOfConquest.Client.UI
{
    using UnityEngine;

    /// <summary>
    /// Makes an interface element: a new GameObject carrying the element, under a parent.
    /// </summary>
    public static class UIElementBuilder
    {
        public static T Create<T>(string name, IUITransform parent) where T : Component
        {
            return Create<T>(name, parent?.MonoTransform);
        }

        public static T Create<T>(string name, Transform parent) where T : Component
        {
            var gameObject = new GameObject(name);
            if (parent != null)
            {
                gameObject.transform.SetParent(parent, false);
            }

            return gameObject.AddComponent<T>();
        }
    }
}
