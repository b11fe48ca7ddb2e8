// Stand-in for the container of the Zenject dependency injection framework (not available here).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class DiContainer
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly List<Binder> bindings = new List<Binder>();
        private readonly Dictionary<object, object> cache = new Dictionary<object, object>();
        private readonly HashSet<object> injected = new HashSet<object>(ReferenceEqualityComparer.Instance);

        public Binder Bind<TContract>() { return Bind(typeof(TContract)); }

        public Binder Bind(params Type[] contractTypes) { return Add(new Binder(contractTypes)); }

        public Binder BindInterfacesTo<T>() { return BindInterfacesTo(typeof(T)); }

        public Binder BindInterfacesTo(Type type) { return Add(new Binder(type.GetInterfaces())).To(type); }

        public Binder BindInterfacesAndSelfTo<T>() { return BindInterfacesAndSelfTo(typeof(T)); }

        public Binder BindInterfacesAndSelfTo(Type type) { return Add(new Binder(type.GetInterfaces().Append(type))).To(type); }

        public Binder BindInstance<TContract>(TContract instance) { return Bind<TContract>().FromInstance(instance); }

        private Binder Add(Binder binder)
        {
            bindings.Add(binder);
            return binder;
        }

        public TContract Resolve<TContract>() { return (TContract)Resolve(typeof(TContract)); }
        public object Resolve(Type contractType) { return Resolve(contractType, null, false); }
        public TContract TryResolve<TContract>() where TContract : class { return (TContract)TryResolve(typeof(TContract)); }
        public object TryResolve(Type contractType) { return Resolve(contractType, null, true); }
        public TContract ResolveId<TContract>(object id) { return (TContract)Resolve(typeof(TContract), id, false); }
        public List<TContract> ResolveAll<TContract>() { return ResolveAll(typeof(TContract), null).Cast<TContract>().ToList(); }

        public IList ResolveAll(Type contractType, object id)
        {
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(contractType));
            foreach (Binder b in Matches(contractType, id))
                list.Add(Produce(b, contractType));
            return list;
        }

        private List<Binder> Matches(Type contractType, object id)
        {
            // Only this container's bindings are searched; Zenject also looks in parent
            // containers.
            return bindings.FindAll(b => Equals(b.id, id) && b.contracts.Contains(contractType));
        }

        private object Resolve(Type contractType, object id, bool optional)
        {
            if (contractType == typeof(DiContainer) && id == null)
                return this;
            List<Binder> matches = Matches(contractType, id);
            if (matches.Count == 1)
                return Produce(matches[0], contractType);
            if (matches.Count > 1)
                throw new ZenjectException("Found multiple matches when only one was expected for type '" + contractType + "'" + IdText(id));
            if (contractType.IsGenericType && contractType.GetGenericTypeDefinition() == typeof(List<>))
                return ResolveAll(contractType.GetGenericArguments()[0], id);
            if (optional)
                return contractType.IsValueType ? Activator.CreateInstance(contractType) : null;
            throw new ZenjectException("Unable to resolve '" + contractType + "'" + IdText(id));
        }

        private static string IdText(object id) { return id == null ? "" : " with ID '" + id + "'"; }

        // AsSingle shares one object per concrete type (and prefab) across bindings.
        private object Produce(Binder b, Type contractType)
        {
            Type concrete = b.toType ?? contractType;
            if (b.source == Binder.Source.Instance)
            {
                if (b.instance != null && !b.instance.GetType().IsValueType)
                    Inject(b.instance);
                return b.instance;
            }
            if (b.source == Binder.Source.Resolve)
                return Resolve(concrete, null, false);
            if (b.scope == Binder.Scope.Transient)
                return Create(b, concrete);
            object key = (concrete, b.source, b.prefab);
            if (!cache.TryGetValue(key, out object result))
                cache[key] = result = Create(b, concrete);
            return result;
        }

        private object Create(Binder b, Type concrete)
        {
            switch (b.source)
            {
                case Binder.Source.Prefab:
                    Component fromPrefab = InstantiatePrefab(b.prefab).GetComponentInChildren(concrete, true);
                    if (fromPrefab == null)
                        throw new ZenjectException("Could not find component '" + concrete + "' in prefab '" + b.prefab.name + "'");
                    return fromPrefab;
                case Binder.Source.Hierarchy:
                    Object found = Object.FindObjectOfType(concrete, true);
                    if (found == null)
                        throw new ZenjectException("Could not find component '" + concrete + "' in the scene");
                    Inject(found);
                    return found;
                default:
                    // A component bound with no From method gets a new GameObject here, whereas
                    // Zenject refuses to create a Component through its plain instantiator.
                    if (typeof(Component).IsAssignableFrom(concrete))
                        return InstantiateComponent(concrete, new GameObject(concrete.Name));
                    return Instantiate(concrete);
            }
        }

        public T Instantiate<T>(IEnumerable<object> extraArgs) { return (T)Instantiate(typeof(T), extraArgs); }

        public object Instantiate(Type concreteType, IEnumerable<object> extraArgs = null)
        {
            var extras = new List<object>(extraArgs ?? Enumerable.Empty<object>());
            ConstructorInfo[] ctors = concreteType.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            ConstructorInfo ctor = ctors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttributeBase), true))
                ?? ctors.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            object obj;
            if (ctor == null && concreteType.IsValueType)
                obj = Activator.CreateInstance(concreteType);
            else if (ctor == null || concreteType.IsAbstract)
                throw new ZenjectException("Could not find a constructor for type '" + concreteType + "'");
            else
                obj = ctor.Invoke(ctor.GetParameters().Select(p => ResolveParameter(p, extras)).ToArray());
            // Extra arguments that no constructor parameter or injected member took are dropped
            // silently here; Zenject throws when extra arguments go unused.
            Inject(obj, extras);
            return obj;
        }

        public T InstantiateComponent<T>(GameObject gameObject) where T : Component { return (T)InstantiateComponent(typeof(T), gameObject); }

        public Component InstantiateComponent(Type componentType, GameObject gameObject, IEnumerable<object> extraArgs = null)
        {
            Component component = gameObject.AddComponent(componentType);
            Inject(component, extraArgs);
            return component;
        }

        // The copy is made under an inactive holder so it is injected before its Awake, as Zenject does.
        public GameObject InstantiatePrefab(Object prefab, Transform parent = null)
        {
            GameObject source = prefab as GameObject ?? ((Component)prefab).gameObject;
            var holder = new GameObject("PrefabHolder");
            holder.SetActive(false);
            var copy = (GameObject)Object.Instantiate(source, holder.transform, false);
            foreach (MonoBehaviour m in copy.GetComponentsInChildren<MonoBehaviour>(true))
                Inject(m);
            copy.transform.SetParent(parent, false);
            Object.DestroyImmediate(holder);
            return copy;
        }

        public T InstantiatePrefabForComponent<T>(Object prefab, Transform parent = null)
        {
            return InstantiatePrefab(prefab, parent).GetComponentInChildren<T>(true);
        }

        public void Inject(object injectable) { Inject(injectable, null); }

        // Fields and properties first, then [Inject] methods, each from the base class down; an object is injected once.
        public void Inject(object injectable, IEnumerable<object> extraArgs)
        {
            if (injectable == null || !injected.Add(injectable))
                return;
            var extras = new List<object>(extraArgs ?? Enumerable.Empty<object>());
            var chain = new List<Type>();
            for (Type t = injectable.GetType(); t != null && t != typeof(object); t = t.BaseType)
                chain.Insert(0, t);
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(Members))
                    if (f.GetCustomAttribute<InjectAttributeBase>() is InjectAttributeBase a)
                        f.SetValue(injectable, ResolveMember(f.FieldType, a, extras));
                foreach (PropertyInfo p in t.GetProperties(Members))
                    if (p.CanWrite && p.GetCustomAttribute<InjectAttributeBase>() is InjectAttributeBase a)
                        p.SetValue(injectable, ResolveMember(p.PropertyType, a, extras));
            }
            var called = new HashSet<MethodInfo>();
            foreach (Type t in chain)
                foreach (MethodInfo m in t.GetMethods(Members))
                    if (m.IsDefined(typeof(InjectAttribute), false) && called.Add(m.GetBaseDefinition()))
                        m.Invoke(injectable, m.GetParameters().Select(p => ResolveParameter(p, extras)).ToArray());
        }

        private object ResolveMember(Type type, InjectAttributeBase attribute, List<object> extras)
        {
            object extra = extras.FirstOrDefault(e => type.IsInstanceOfType(e));
            if (extra != null)
            {
                extras.Remove(extra);
                return extra;
            }
            return Resolve(type, attribute.Id, attribute.Optional);
        }

        private object ResolveParameter(ParameterInfo p, List<object> extras)
        {
            var attribute = p.GetCustomAttribute<InjectAttributeBase>() ?? new InjectAttribute();
            if (p.HasDefaultValue && Matches(p.ParameterType, attribute.Id).Count == 0 && !extras.Any(e => p.ParameterType.IsInstanceOfType(e)))
                return p.DefaultValue;
            return ResolveMember(p.ParameterType, attribute, extras);
        }

        // Called once the installers ran: the non-lazy bindings are made.
        internal void ResolveNonLazy()
        {
            foreach (Binder b in bindings.ToArray())
                if (b.nonLazy && b.contracts.Count > 0)
                    Produce(b, b.contracts[0]);
        }
    }
}
