using Zenject;

namespace SMB_Adv.Services
{
    /// <summary>
    /// Binds the motorbike rig's services of the scene: the output to the rig (SMBOutput) and the
    /// body tracking, which the orchestrator initialises as a scene service.
    /// </summary>
    public class SMBServicesInstaller : JALTALORMonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<IOutputService>().To<SMBOutput>().FromComponentInHierarchy().AsSingle();
            Container.Bind(typeof(TellaDor.Services.IBodyTrackingService), typeof(TellaDor.Services.ISceneService))
                .To<BodyTrackingService>().FromComponentInHierarchy().AsSingle();
        }
    }
}
