using TellaDor.Services.Audio;
using TellaDor.Services.Locutions;
using UnityEngine;
using Xunit;

namespace Tests.Audio
{
    public class GlobalAudioTests
    {
        /// <summary>
        /// The master volume is set without a game object, so it sits under a null key; the lookup
        /// throws if the volume was never set.
        /// </summary>
        private static float Master() => AkSoundEngine.RTPCValues[(null, "MasterVolume")];

        [Fact]
        public void GlobalInitialization_LoadsConfiguredBanksSetsVolumeAndFollowsLocutions()
        {
            var scene = AudioScene.Build("Product_CommonAudiobank=Common;Product_Audiobank=Truck;Configuration_VolumeMaster=80;Configuration_LocutionVolume=30");
            Host.Step();
            var audio = scene.Get<IGlobalAudioService>();
            // The cast reaches Speak, which returns the locution's playing id.
            var speaker = (GlobalLocutionService)scene.Get<IGlobalLocutionService>();

            Assert.True(audio.IsServiceReady);
            // Compared as a sequence: the common bank and then the product bank.
            Assert.Equal(new[] { "Common", "Truck" }, AkSoundEngine.LoadedBanks);
            Assert.Equal(80f, Master());
            // While a locution plays, the master drops to the locution volume, 30.
            uint locution = speaker.Speak("Locution_0001", scene.Vehicle);
            Assert.Equal(30f, Master());
            // EndEvent calls back only when the locution was posted with the end-of-event flag and
            // a callback, so the return to 80 shows the service asked for one.
            AkSoundEngine.EndEvent(locution);
            Assert.Equal(80f, Master());

            var source = new GameObject("source");
            PlayingAudioId id = audio.PlayEvent(AudioConstants.Event.Air_Brake, source);
            Assert.True(AkSoundEngine.IsPlaying(id.Id));
            audio.SetState(new AudioGroupID("Rain", "Weather"));
            audio.SetSwitch(new AudioGroupID("Gravel", "Ground"), source);
            audio.SetValue(new AudioID("Rpm"), 0.5f, source);
            // The bus id 7 becomes the key of the first aux send stored for the source.
            audio.SetAuxiliarySend(new AudioGroupID(7u, 0), 0.4f, source);
            Assert.Equal("Rain", AkSoundEngine.States["Weather"]);
            Assert.Equal("Gravel", AkSoundEngine.Switches[(source, "Ground")]);
            Assert.Equal(0.5f, AkSoundEngine.RTPCValues[(source, "Rpm")]);
            Assert.Equal(7u, AkSoundEngine.AuxSends[source].Sends[0].Key);
            audio.StopEvent(id);
            Assert.False(AkSoundEngine.IsPlaying(id.Id));

            // Left playing on purpose, so that Dispose is shown to stop all events as well as
            // unload the banks.
            audio.PlayEvent(AudioConstants.Event.Belt_On, source);
            audio.Dispose();
            Assert.Empty(AkSoundEngine.Playing);
            Assert.Empty(AkSoundEngine.LoadedBanks);
        }

        [Fact]
        public void PlayEvent_WithoutALoadedBank_GivesNoPlayingId()
        {
            var scene = AudioScene.Build("Product_Audiobank=Missing");
            // Added after Build, which clears MissingBanks, and before the step that loads the
            // banks, so the load fails.
            AkSoundEngine.MissingBanks.Add("Missing");
            Host.Step();
            var audio = scene.Get<IGlobalAudioService>();

            Assert.True(audio.IsServiceReady);
            // The service still reports ready when its bank failed to load, but PlayEvent gives
            // null and posts nothing.
            Assert.False(audio.IsBankLoaded());
            Assert.Null(audio.PlayEvent(AudioConstants.Event.Air_Brake, scene.Vehicle));
            Assert.Empty(AkSoundEngine.Posted);
        }

        [Fact]
        public void MachineryGlobalAudio_SuspendsTheEngineWhileALocutionPlays()
        {
            var scene = AudioScene.Build("Product_Audiobank=Machine;Configuration_VolumeMaster=80;Configuration_LocutionVolume=30", machinery: true);
            Host.Step();
            var speaker = (GlobalLocutionService)scene.Get<IGlobalLocutionService>();

            Assert.IsType<MachineryGlobalAudioService>(scene.Get<IGlobalAudioService>());
            uint locution = speaker.Speak("Locution_0002", scene.Vehicle);
            // The machinery variant suspends the engine instead of lowering the master volume,
            // which stays at 80.
            Assert.True(AkSoundEngine.IsSuspended);
            Assert.Equal(80f, Master());
            AkSoundEngine.EndEvent(locution);
            // The end-of-event callback wakes the engine up again.
            Assert.False(AkSoundEngine.IsSuspended);
        }
    }
}
