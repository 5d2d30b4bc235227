// Replacement for Zenject's DiContainer: bindings with parent containers, resolution, instantiation and injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Zenject.Internal;
using Object = UnityEngine.Object;

namespace Zenject
{
    /// <summary>
    /// Holds bindings and builds objects from them. A request is met by the nearest container (this
    /// one, then its parents) that has a matching binding; two matches in that container are an
    /// error. Objects built by a binding are built and injected by the container that holds it, so
    /// a <see cref="DiContainer"/> parameter gets that container.
    /// </summary>
    public class DiContainer
    {
        private const int MaxBuildDepth = 200;

        private static readonly ConditionalWeakTable<object, object> _injectedObjects = new ConditionalWeakTable<object, object>();
        private static readonly List<Type> _buildStack = new List<Type>();
        private static readonly List<Type> _constructorStack = new List<Type>();

        private readonly DiContainer _parent;
        private readonly List<BindInfo> _bindings = new List<BindInfo>();
        private readonly Dictionary<Type, List<BindInfo>> _bindingsByContract = new Dictionary<Type, List<BindInfo>>();
        private readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();
        private readonly List<object> _injectQueue = new List<object>();

        public DiContainer() : this(null)
        {
        }

        public DiContainer(DiContainer parentContainer)
        {
            _parent = parentContainer;

            // Binds only DiContainer to this container, whereas Zenject also binds IInstantiator
            // to it.
            BindInfo self = AddBinding(new[] { typeof(DiContainer) }, typeof(DiContainer));
            self.HasInstance = true;
            self.Instance = this;
        }

        #region Bind

        public ConcreteIdBinderGeneric<TContract> Bind<TContract>()
        {
            return new ConcreteIdBinderGeneric<TContract>(this, AddBinding(new[] { typeof(TContract) }, typeof(TContract)));
        }

        public ScopeConcreteIdArgConditionCopyNonLazyBinder BindInterfacesTo<T>()
        {
            return BindInterfacesTo(typeof(T));
        }

        public ScopeConcreteIdArgConditionCopyNonLazyBinder BindInterfacesTo(Type type)
        {
            return new ScopeConcreteIdArgConditionCopyNonLazyBinder(this, AddBinding(type.GetInterfaces(), type));
        }

        public ScopeConcreteIdArgConditionCopyNonLazyBinder BindInterfacesAndSelfTo<T>()
        {
            return new ScopeConcreteIdArgConditionCopyNonLazyBinder(this, AddBinding(typeof(T).GetInterfaces().Append(typeof(T)), typeof(T)));
        }

        public ScopeConcreteIdArgConditionCopyNonLazyBinder BindInstance<TContract>(TContract instance)
        {
            return Bind<TContract>().FromInstance(instance);
        }

        /// <summary>
        /// Binds a pool of <typeparamref name="TPoolConcrete"/> under <typeparamref name="TPoolContract"/>.
        /// The pool's items are made on demand whatever
        /// <paramref name="batchInitialization"/> says.
        /// </summary>
        public MemoryPoolIdInitialSizeMaxSizeBinder<TItemContract> BindMemoryPoolCustomInterface<TItemContract, TPoolConcrete, TPoolContract>(bool batchInitialization = true)
            where TPoolConcrete : TPoolContract, IMemoryPool
        {
            return BindPool<TItemContract>(typeof(TPoolContract), typeof(TPoolConcrete));
        }

        private MemoryPoolIdInitialSizeMaxSizeBinder<TItemContract> BindPool<TItemContract>(Type contractType, Type poolType)
        {
            BindInfo info = AddBinding(new[] { contractType }, poolType);
            info.Scope = BindInfo.ScopeTypes.Cached;
            var binder = new MemoryPoolIdInitialSizeMaxSizeBinder<TItemContract>(info);
            info.Factory = container =>
            {
                if (!(container.InstantiateInternal(poolType, null, null) is MemoryPoolBase<TItemContract> pool))
                {
                    throw new ZenjectException($"Pool type '{PrettyName(poolType)}' must derive from MemoryPool of '{PrettyName(typeof(TItemContract))}'.");
                }
                pool.Construct(() => container.CreatePoolItem<TItemContract>(binder.Prefab, binder.Parent));
                return pool;
            };
            return binder;
        }

        private TItemContract CreatePoolItem<TItemContract>(Object prefab, Transform parent)
        {
            if (prefab == null)
            {
                return (TItemContract)Instantiate(typeof(TItemContract));
            }

            GameObject clone = InstantiatePrefab(prefab, parent);
            TItemContract item = clone.GetComponentInChildren<TItemContract>(true);
            if (item == null)
            {
                throw new ZenjectException($"Prefab '{prefab.name}' has no component '{PrettyName(typeof(TItemContract))}' for its memory pool.");
            }
            return item;
        }

        private BindInfo AddBinding(IEnumerable<Type> contractTypes, Type concreteType)
        {
            var info = new BindInfo { ConcreteType = concreteType };
            info.ContractTypes.AddRange(contractTypes);
            _bindings.Add(info);
            foreach (Type contract in info.ContractTypes)
            {
                if (!_bindingsByContract.TryGetValue(contract, out List<BindInfo> list))
                {
                    list = new List<BindInfo>();
                    _bindingsByContract.Add(contract, list);
                }
                list.Add(info);
            }
            return info;
        }

        #endregion

        #region Resolve

        public bool HasBinding<TContract>()
        {
            return FindMatchInChain(new InjectContext(typeof(TContract), null, null, null), out _) != null;
        }

        public TContract Resolve<TContract>()
        {
            return (TContract)Resolve(typeof(TContract));
        }

        public object Resolve(Type contractType)
        {
            return ResolveRequired(new InjectContext(contractType, null, null, null));
        }

        /// <summary>Every match in this container and its parents (this container's first), in binding order.</summary>
        public List<TContract> ResolveAll<TContract>()
        {
            return ResolveAllInternal(new InjectContext(typeof(TContract), null, null, null), false).Cast<TContract>().ToList();
        }

        /// <summary>The matches of this container only, in binding order, each object once: what the context's kernel runs.</summary>
        internal List<TContract> ResolveLocal<TContract>(Type requestingType)
        {
            return ResolveAllInternal(new InjectContext(typeof(TContract), null, requestingType, null), true)
                .Distinct(ReferenceEqualityComparer.Instance)
                .Cast<TContract>()
                .ToList();
        }

        private object ResolveRequired(InjectContext context)
        {
            if (TryResolve(context, out object value))
            {
                return value;
            }
            throw new ZenjectException(MissingBindingMessage(context));
        }

        private bool TryResolve(InjectContext context, out object value)
        {
            BindInfo match = FindMatchInChain(context, out DiContainer owner);
            value = match != null ? owner.GetInstance(match) : null;
            return match != null;
        }

        /// <summary>The match of the nearest container (this one, then its parents) that has one.</summary>
        private BindInfo FindMatchInChain(InjectContext context, out DiContainer owner)
        {
            for (owner = this; owner != null; owner = owner._parent)
            {
                BindInfo match = owner.FindMatch(context);
                if (match != null)
                {
                    return match;
                }
            }
            return null;
        }

        private BindInfo FindMatch(InjectContext context)
        {
            if (!_bindingsByContract.TryGetValue(context.MemberType, out List<BindInfo> list))
            {
                return null;
            }

            BindInfo match = null;
            foreach (BindInfo info in list)
            {
                if (info.Matches(context))
                {
                    if (match != null)
                    {
                        throw new ZenjectException($"Found multiple matches when only one was expected for type '{PrettyName(context.MemberType)}'{IdText(context.Identifier)}{RequesterText(context)}.{GraphText()}");
                    }
                    match = info;
                }
            }
            return match;
        }

        private List<object> ResolveAllInternal(InjectContext context, bool localOnly)
        {
            var result = new List<object>();
            for (DiContainer container = this; container != null; container = localOnly ? null : container._parent)
            {
                if (container._bindingsByContract.TryGetValue(context.MemberType, out List<BindInfo> list))
                {
                    foreach (BindInfo info in list.ToArray())
                    {
                        if (info.Matches(context))
                        {
                            result.Add(container.GetInstance(info));
                        }
                    }
                }
            }
            return result;
        }

        private object GetInstance(BindInfo info)
        {
            if (info.HasInstance)
            {
                int queued = IndexInQueue(info.Instance);
                if (queued >= 0)
                {
                    _injectQueue.RemoveAt(queued);
                    InjectIfNotYet(info.Instance);
                }
                return info.Instance;
            }

            if (info.Factory != null)
            {
                if (!info.HasCachedInstance)
                {
                    info.CachedInstance = info.Factory(this);
                    info.HasCachedInstance = true;
                }
                return info.CachedInstance;
            }

            switch (info.Scope)
            {
                case BindInfo.ScopeTypes.Single:
                    if (_singletons.TryGetValue(info.ConcreteType, out object single))
                    {
                        return single;
                    }
                    return InstantiateInternal(info.ConcreteType, info.Arguments, instance => _singletons[info.ConcreteType] = instance);

                case BindInfo.ScopeTypes.Cached:
                    if (info.HasCachedInstance)
                    {
                        return info.CachedInstance;
                    }
                    return InstantiateInternal(info.ConcreteType, info.Arguments, instance =>
                    {
                        info.CachedInstance = instance;
                        info.HasCachedInstance = true;
                    });

                default:
                    return InstantiateInternal(info.ConcreteType, info.Arguments, null);
            }
        }

        #endregion

        #region Instantiate and inject

        public T Instantiate<T>()
        {
            return (T)Instantiate(typeof(T));
        }

        public object Instantiate(Type concreteType)
        {
            return InstantiateInternal(concreteType, null, null);
        }

        public GameObject InstantiatePrefab(Object prefab)
        {
            return InstantiatePrefab(prefab, null);
        }

        /// <summary>
        /// Clones the prefab's GameObject under <paramref name="parentTransform"/> while the clone is
        /// inactive, injects its MonoBehaviours, then activates it, so Awake runs after injection.
        /// </summary>
        public GameObject InstantiatePrefab(Object prefab, Transform parentTransform)
        {
            return InstantiatePrefabInternal(prefab, parentTransform, null, null);
        }

        public T InstantiatePrefabForComponent<T>(Object prefab, Vector3 position, Quaternion rotation, Transform parentTransform)
        {
            GameObject clone = InstantiatePrefabInternal(prefab, parentTransform, position, rotation);
            T component = clone.GetComponentInChildren<T>(true);
            if (component == null)
            {
                throw new ZenjectException($"Prefab '{prefab.name}' has no component '{PrettyName(typeof(T))}'.");
            }
            return component;
        }

        /// <summary>Injects the MonoBehaviours of the GameObject and its children; a GameObjectContext below injects its own part.</summary>
        public void InjectGameObject(GameObject gameObject)
        {
            var monoBehaviours = new List<MonoBehaviour>();
            ZenUtilInternal.GetInjectableMonoBehavioursUnderGameObject(gameObject, monoBehaviours);
            foreach (MonoBehaviour monoBehaviour in monoBehaviours)
            {
                Inject(monoBehaviour);
            }
        }

        /// <summary>Fills the [Inject] fields, properties and methods of an existing object.</summary>
        public void Inject(object injectable)
        {
            InjectInternal(injectable, null);
        }

        /// <summary>The object is injected when the context resolves its roots (or when a binding hands it out first).</summary>
        public void QueueForInject(object instance)
        {
            if (instance == null || instance is string || instance.GetType().IsValueType || IsInjected(instance) || IndexInQueue(instance) >= 0)
            {
                return;
            }
            _injectQueue.Add(instance);
        }

        public DiContainer CreateSubContainer()
        {
            return new DiContainer(this);
        }

        /// <summary>Injects what is queued, makes the NonLazy bindings' instances, then injects what that queued.</summary>
        internal void ResolveRoots()
        {
            FlushInjectQueue();
            foreach (BindInfo info in _bindings.ToArray())
            {
                if (info.NonLazy)
                {
                    GetInstance(info);
                }
            }
            FlushInjectQueue();
        }

        internal void InjectIfNotYet(object injectable)
        {
            if (!IsInjected(injectable))
            {
                Inject(injectable);
            }
        }

        private void FlushInjectQueue()
        {
            while (_injectQueue.Count > 0)
            {
                object instance = _injectQueue[0];
                _injectQueue.RemoveAt(0);
                InjectIfNotYet(instance);
            }
        }

        private GameObject InstantiatePrefabInternal(Object prefab, Transform parentTransform, Vector3? position, Quaternion? rotation)
        {
            GameObject prefabObject = prefab as GameObject ?? (prefab as Component)?.gameObject;
            if (prefabObject == null)
            {
                throw new ZenjectException("InstantiatePrefab was given no prefab (null or not a GameObject or Component).");
            }

            bool wasActive = prefabObject.activeSelf;
            if (wasActive)
            {
                prefabObject.SetActive(false);
            }

            GameObject clone;
            try
            {
                clone = parentTransform != null ? Object.Instantiate(prefabObject, parentTransform) : Object.Instantiate(prefabObject);
            }
            finally
            {
                if (wasActive)
                {
                    prefabObject.SetActive(true);
                }
            }

            if (position.HasValue)
            {
                clone.transform.position = position.Value;
            }
            if (rotation.HasValue)
            {
                clone.transform.rotation = rotation.Value;
            }

            InjectGameObject(clone);

            if (wasActive)
            {
                clone.SetActive(true);
            }
            return clone;
        }

        private object InstantiateInternal(Type concreteType, IEnumerable<object> extraArgs, Action<object> onConstructed)
        {
            if (concreteType.IsAbstract || concreteType.IsInterface)
            {
                throw new ZenjectException($"Unable to instantiate abstract type '{PrettyName(concreteType)}': bind it To a concrete class or FromInstance.{GraphText()}");
            }
            // Every UnityEngine.Object type is refused here, a ScriptableObject too, whereas
            // Zenject makes a ScriptableObject with ScriptableObject.CreateInstance and then
            // injects it.
            if (typeof(Object).IsAssignableFrom(concreteType))
            {
                throw new ZenjectException($"Unable to instantiate '{PrettyName(concreteType)}' with a constructor: it is a UnityEngine.Object; bind it FromInstance.{GraphText()}");
            }
            if (_constructorStack.Contains(concreteType))
            {
                throw new ZenjectException($"Found circular dependency when creating type '{PrettyName(concreteType)}'. Object graph:\n{string.Join("\n", _constructorStack.Append(concreteType).Select(PrettyName))}");
            }
            if (_buildStack.Count > MaxBuildDepth)
            {
                throw new ZenjectException($"Object graph too deep when creating type '{PrettyName(concreteType)}'.{GraphText()}");
            }

            ReflectionTypeAnalyzer.InjectTypeInfo info = ReflectionTypeAnalyzer.GetInfo(concreteType);
            if (info.Constructor == null)
            {
                throw new ZenjectException($"Unable to instantiate '{PrettyName(concreteType)}': it has no constructor.{GraphText()}");
            }

            List<object> args = extraArgs?.ToList() ?? new List<object>();
            object instance;
            _buildStack.Add(concreteType);
            _constructorStack.Add(concreteType);
            try
            {
                object[] values = ResolveParameters(info.ConstructorParameters, concreteType, args);
                instance = Invoke(() => info.Constructor.Invoke(values));
            }
            finally
            {
                _constructorStack.RemoveAt(_constructorStack.Count - 1);
                _buildStack.RemoveAt(_buildStack.Count - 1);
            }

            onConstructed?.Invoke(instance);
            // Extra arguments that no constructor parameter or member took are dropped silently
            // here, whereas Zenject throws for unnecessary parameters.
            InjectMembers(instance, info, args);
            return instance;
        }

        private void InjectInternal(object injectable, List<object> args)
        {
            if (injectable == null)
            {
                throw new ZenjectException("Tried to inject into a null object.");
            }
            InjectMembers(injectable, ReflectionTypeAnalyzer.GetInfo(injectable.GetType()), args ?? new List<object>());
        }

        private void InjectMembers(object instance, ReflectionTypeAnalyzer.InjectTypeInfo info, List<object> args)
        {
            _injectedObjects.AddOrUpdate(instance, null);
            if (!info.HasMembersToInject)
            {
                return;
            }

            Type objectType = instance.GetType();
            _buildStack.Add(objectType);
            try
            {
                foreach (ReflectionTypeAnalyzer.InjectableMember member in info.Members)
                {
                    object value = ResolveMember(member, objectType, args, out bool found);
                    if (found)
                    {
                        member.Setter(instance, value);
                    }
                }

                foreach (ReflectionTypeAnalyzer.InjectMethod method in info.Methods)
                {
                    object[] values = ResolveParameters(method.Parameters, objectType, args);
                    Invoke(() => method.Method.Invoke(instance, values));
                }
            }
            finally
            {
                _buildStack.RemoveAt(_buildStack.Count - 1);
            }
        }

        private object[] ResolveParameters(ReflectionTypeAnalyzer.InjectableMember[] parameters, Type objectType, List<object> args)
        {
            object[] values = new object[parameters.Length];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = ResolveMember(parameters[i], objectType, args, out _);
            }
            return values;
        }

        /// <summary>An extra argument of the member's type first, else the container; a missing optional member gives its default.</summary>
        private object ResolveMember(ReflectionTypeAnalyzer.InjectableMember member, Type objectType, List<object> args, out bool found)
        {
            for (int i = 0; i < args.Count; i++)
            {
                if (args[i] != null && member.MemberType.IsInstanceOfType(args[i]))
                {
                    object arg = args[i];
                    args.RemoveAt(i);
                    found = true;
                    return arg;
                }
            }

            var context = new InjectContext(member.MemberType, member.Id, objectType, member.Name);
            if (TryResolve(context, out object value))
            {
                found = true;
                return value;
            }

            // A List<T> member without a binding of its own gets every T, as Zenject gives it.
            if (member.MemberType.IsGenericType && member.MemberType.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type elementType = member.MemberType.GetGenericArguments()[0];
                var list = (System.Collections.IList)Activator.CreateInstance(member.MemberType);
                foreach (object item in ResolveAllInternal(new InjectContext(elementType, member.Id, objectType, member.Name), false))
                {
                    list.Add(item);
                }
                found = true;
                return list;
            }

            found = false;
            if (!member.Optional)
            {
                throw new ZenjectException(MissingBindingMessage(context));
            }
            if (member.HasDefaultValue)
            {
                return member.DefaultValue;
            }
            return member.MemberType.IsValueType ? Activator.CreateInstance(member.MemberType) : null;
        }

        private static object Invoke(Func<object> call)
        {
            try
            {
                return call();
            }
            catch (TargetInvocationException exception) when (exception.InnerException != null)
            {
                ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                throw;
            }
        }

        private int IndexInQueue(object instance)
        {
            return _injectQueue.FindIndex(queued => ReferenceEquals(queued, instance));
        }

        private static bool IsInjected(object instance)
        {
            return _injectedObjects.TryGetValue(instance, out _);
        }

        #endregion

        #region Messages

        internal static string PrettyName(Type type)
        {
            if (type == null)
            {
                return "null";
            }

            string name = type.Name;
            int tick = name.IndexOf('`');
            if (tick >= 0)
            {
                name = name.Substring(0, tick);
            }
            if (type.IsGenericType)
            {
                name += "<" + string.Join(", ", type.GetGenericArguments().Select(PrettyName)) + ">";
            }
            return type.IsNested && !type.IsGenericParameter ? PrettyName(type.DeclaringType) + "." + name : name;
        }

        private static string MissingBindingMessage(InjectContext context)
        {
            return $"Unable to resolve '{PrettyName(context.MemberType)}'{IdText(context.Identifier)}{RequesterText(context)}: no binding for it in this container or its parents.{GraphText()}";
        }

        private static string IdText(object identifier)
        {
            return identifier == null ? string.Empty : $" with ID '{identifier}'";
        }

        private static string RequesterText(InjectContext context)
        {
            if (context.ObjectType == null)
            {
                return " (asked for directly through the container)";
            }
            string member = context.MemberName == null ? string.Empty : $" for member '{context.MemberName}'";
            return $" while building object with type '{PrettyName(context.ObjectType)}'{member}";
        }

        private static string GraphText()
        {
            return _buildStack.Count == 0 ? string.Empty : "\nObject graph:\n" + string.Join("\n", _buildStack.Select(PrettyName));
        }

        #endregion
    }
}
