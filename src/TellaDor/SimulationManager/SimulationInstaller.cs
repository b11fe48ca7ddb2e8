using TellaDor.Services.Infraction;

namespace TellaDor.SimulationManager
{
    /// <summary>
    /// Binds the scene flow: the orchestrator, started as the scene context initialises, and the
    /// exercise's infraction service.
    /// </summary>
    public class SimulationInstaller : JALTALORMonoInstaller
    {
        public override void InstallBindings()
        {
            Container.BindInterfacesAndSelfTo<Orchestrator>().AsSingle();
            Container.BindInterfacesAndSelfTo<InfractionService>().AsSingle();
        }
    }
}
