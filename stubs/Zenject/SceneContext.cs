// Stand-in for the Zenject dependency injection framework's SceneContext (not available here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    // On Awake: runs its installers, injects every MonoBehaviour of the scene and makes the non-lazy
    // bindings; then calls Initialize on what is bound as IInitializable. Bound IDisposables are
    // disposed when the context is destroyed.
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : MonoBehaviour
    {
        [SerializeField] private List<MonoInstaller> _monoInstallers = new List<MonoInstaller>();
        private List<IDisposable> disposables = new List<IDisposable>();

        public DiContainer Container { get; private set; }

        public IEnumerable<MonoInstaller> Installers
        {
            get { return _monoInstallers; }
            set { _monoInstallers = new List<MonoInstaller>(value); }
        }

        private void Awake()
        {
            Container = new DiContainer();
            Container.Inject(this);
            foreach (MonoInstaller installer in _monoInstallers)
                if (installer != null)
                    installer.InstallInto(Container);
            foreach (MonoBehaviour m in FindObjectsOfType<MonoBehaviour>(true))
                Container.Inject(m);
            Container.ResolveNonLazy();
            disposables = Container.ResolveAll<IDisposable>();
            foreach (IInitializable initializable in Container.ResolveAll<IInitializable>())
                initializable.Initialize();
        }

        private void OnDestroy()
        {
            for (int i = disposables.Count - 1; i >= 0; i--)
                disposables[i].Dispose();
            disposables.Clear();
        }
    }
}
