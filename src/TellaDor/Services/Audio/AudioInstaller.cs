using System;
using TellaDor.Services.Locutions;
using UnityEngine;

namespace TellaDor.Services.Audio
{
    /// <summary>
    /// Binds the audio services: the global one (the machinery variant suspends the sound engine
    /// while a locution plays), the locution service it follows, the scene service and the
    /// factory of the vehicle's sound objects.
    /// </summary>
    public class AudioInstaller : JALTALORMonoInstaller
    {
        public bool MachineryAudio;

        public override void InstallBindings()
        {
            Type globalAudio = MachineryAudio ? typeof(MachineryGlobalAudioService) : typeof(GlobalAudioService);
            Container.Bind(typeof(IGlobalAudioService), typeof(IGlobalService), typeof(IDisposable), globalAudio)
                .To(globalAudio).FromNewComponentOnNewGameObject().AsSingle();
            Container.BindInterfacesAndSelfTo<GlobalLocutionService>().AsSingle();
            Container.Bind(typeof(ISceneAudioService), typeof(ISceneService), typeof(SceneAudioService))
                .To<SceneAudioService>().FromNewComponentOnNewGameObject().AsSingle();
            Container.BindInterfacesTo<VehicleSoundsFactory>().AsSingle();
        }
    }
}
