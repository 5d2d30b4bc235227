// Stand-in for a Unity scene's serialized data: gives the null serialized references of new scene objects blank values.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    /// <summary>
    /// What a scene with blank art would deserialize: a null serialized field of a component type gets
    /// a child GameObject carrying that component (a prefab asset outside the scene when the field names a
    /// prefab: active itself, never active in a hierarchy, like Unity's prefab assets), a GameObject
    /// field a child GameObject, a ScriptableObject field a new instance, an asset field (sprite,
    /// texture, material, mesh...) a blank asset; a null [Serializable] class field a new instance,
    /// a null string "", a null array or list an empty one. Bounded in depth, no type twice on a path.
    /// </summary>
    internal static class BlankReferences
    {
        private const int MaxObjectDepth = 3;
        private const int MaxClassDepth = 6;

        /// <summary>Fills the components of the given objects; blank child objects are appended to the list.</summary>
        internal static void Fill(List<GameObject> created)
        {
            Dictionary<GameObject, int> depths = new Dictionary<GameObject, int>();
            for (int i = 0; i < created.Count; i++)
            {
                GameObject gameObject = created[i];
                if (gameObject.IsDestroyed)
                {
                    continue;
                }
                int depth = depths.TryGetValue(gameObject, out int known) ? known : 0;
                foreach (Component component in gameObject.Components.ToArray())
                {
                    if (!(component is Transform))
                    {
                        FillFields(component, gameObject, depth, 0, new HashSet<Type> { component.GetType() }, created, depths);
                    }
                }
            }
        }

        private static void FillFields(object target, GameObject owner, int objectDepth, int classDepth, HashSet<Type> path, List<GameObject> created, Dictionary<GameObject, int> depths)
        {
            foreach (FieldInfo field in SerializationRules.GetSerializedFields(target.GetType()))
            {
                Type type = field.FieldType;
                object value = field.GetValue(target);
                if (value == null)
                {
                    object blank = CreateBlank(type, field.Name, owner, objectDepth, classDepth, path, created, depths);
                    if (blank != null)
                    {
                        field.SetValue(target, blank);
                    }
                }
                else if (!(value is Object) && !(value is string) && !(value is IEnumerable) && SerializationRules.IsSerializableClass(value.GetType())
                    && classDepth < MaxClassDepth && !path.Contains(value.GetType()))
                {
                    path.Add(value.GetType());
                    FillFields(value, owner, objectDepth, classDepth + 1, path, created, depths);
                    path.Remove(value.GetType());
                }
            }
        }

        private static object CreateBlank(Type type, string fieldName, GameObject owner, int objectDepth, int classDepth, HashSet<Type> path, List<GameObject> created, Dictionary<GameObject, int> depths)
        {
            if (type == typeof(string))
            {
                return string.Empty;
            }
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return CreateBlankObject(type, fieldName, owner, objectDepth, path, created, depths);
            }
            if (!SerializationRules.IsSerializableClass(type) || classDepth >= MaxClassDepth || path.Contains(type))
            {
                return null;
            }
            object instance = ObjectCloner.CreatePlainInstance(type);
            path.Add(type);
            FillFields(instance, owner, objectDepth, classDepth + 1, path, created, depths);
            path.Remove(type);
            return instance;
        }

        private static Object CreateBlankObject(Type type, string fieldName, GameObject owner, int objectDepth, HashSet<Type> path, List<GameObject> created, Dictionary<GameObject, int> depths)
        {
            if (type.IsAbstract || path.Contains(type))
            {
                return null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (objectDepth >= MaxObjectDepth)
                {
                    return null;
                }
                bool rect = owner.transform is RectTransform || type == typeof(RectTransform);
                GameObject child = rect ? new GameObject(fieldName, typeof(RectTransform)) : new GameObject(fieldName);
                if (fieldName.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    child.IsAsset = true;
                    child.SceneHandle = SceneManagement.SceneManager.AssetHandle;
                }
                else
                {
                    child.transform.SetParentDirect(owner.transform);
                    owner.transform.Children.Add(child.transform);
                }
                created.Add(child);
                depths[child] = objectDepth + 1;
                if (type == typeof(GameObject))
                {
                    return child;
                }
                return typeof(Transform).IsAssignableFrom(type)
                    ? child.transform
                    : EngineHost.AttachComponent(child, type, true, true);
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                ScriptableObject instance = ScriptableObject.CreateInstance(type);
                instance.name = fieldName;
                path.Add(type);
                FillFields(instance, owner, objectDepth, 1, path, created, depths);
                path.Remove(type);
                return instance;
            }
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = fieldName;
            return asset;
        }
    }
}
