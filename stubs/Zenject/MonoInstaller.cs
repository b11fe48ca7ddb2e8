// Stand-in for the Zenject dependency injection framework's MonoInstaller (not available here).
using UnityEngine;

namespace Zenject
{
    public class MonoInstaller : MonoBehaviour
    {
        protected DiContainer Container { get; private set; }

        internal void InstallInto(DiContainer container)
        {
            Container = container;
            container.Inject(this);
            InstallBindings();
        }

        public virtual void InstallBindings()
        {
        }
    }
}
