// Stand-in for the fluent binding syntax of the Zenject dependency injection framework (not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    public class Binder
    {
        internal enum Source { New, Instance, Resolve, Prefab, Hierarchy, NewGameObject }
        internal enum Scope { Transient, Single }

        internal readonly List<Type> contracts;
        internal Type toType;
        internal Source source = Source.New;
        internal Scope scope = Scope.Transient;
        internal object instance;
        internal GameObject prefab;
        internal object id;
        internal bool nonLazy;

        internal Binder(IEnumerable<Type> contracts) { this.contracts = new List<Type>(contracts); }

        public Binder To<T>() { return To(typeof(T)); }

        /// <summary>
        /// Nothing here checks that the type fits the contracts; Zenject rejects a To type that
        /// does not derive from them.
        /// </summary>
        public Binder To(Type type)
        {
            toType = type;
            return this;
        }

        public Binder FromInstance(object value)
        {
            source = Source.Instance;
            instance = value;
            return this;
        }

        public Binder FromResolve()
        {
            source = Source.Resolve;
            return this;
        }

        public Binder FromComponentInNewPrefab(GameObject prefab)
        {
            source = Source.Prefab;
            this.prefab = prefab;
            return this;
        }

        public Binder FromComponentInHierarchy()
        {
            source = Source.Hierarchy;
            return this;
        }

        public Binder FromNewComponentOnNewGameObject()
        {
            source = Source.NewGameObject;
            return this;
        }

        public Binder AsSingle()
        {
            scope = Scope.Single;
            return this;
        }

        public Binder WithId(object identifier)
        {
            id = identifier;
            return this;
        }

        public Binder NonLazy()
        {
            nonLazy = true;
            return this;
        }
    }
}
