/*
 * Wraps the Wwise AkSoundEngine for the whole application. GlobalInitialization reads bank names
 * and two volumes from configuration, loads the common bank and then the product bank, applies the
 * master volume, and hooks locution start and end so speech lowers the volume. It then marks the
 * service ready and raises OnServiceReady. Most play and stop calls do nothing until a bank has
 * loaded. Dispose stops all sound, unloads the banks and unhooks the locution events. The subclass
 * suspends the whole engine during speech instead of changing the volume.
 */
using UnityEngine;

using TellaDor.Services.Locutions;
using Zenject;

namespace TellaDor.Services.Audio {
	using TellaDor.Configuration;

	public class GlobalAudioService : MonoBehaviour, IGlobalAudioService {

		[Inject] private IConfiguration configuration = default;
		[Inject] private IGlobalLocutionService globalLocutionService = default;

		/// <summary>
		/// One flag shared by both banks: it turns true on the first successful load, and nothing
		/// here sets it back to false.
		/// </summary>
		private bool bankLoaded;
		private string _audioBank;
		private string _commonAudioBank;

		public string ServiceName { get => GetType().Name; }
		public bool IsServiceReady { get; private set; }
		public event ServiceReady OnServiceReady;
		public event ServiceInitializationFailed OnServiceFailed;

		/// <summary>
		/// Holds the last bank that loaded successfully, so it is the product bank if that load
		/// worked and the common bank if only that one did.
		/// </summary>
		private string currentLoadedBank = string.Empty;

		private float _locutionVolume;
		private float _volumeMaster;

		public void GlobalInitialization()
		{
			configuration.TryGetValue("Product_CommonAudiobank", out _commonAudioBank);

			// When no bank name was configured, the load is skipped and the other bank is still
			// tried.
			if (ObjectUtil.IsNotNull(_commonAudioBank))
				LoadBank(_commonAudioBank);

			configuration.TryGetValue("Product_Audiobank", out _audioBank);

			if (ObjectUtil.IsNotNull(_audioBank))
				LoadBank(_audioBank);

			// Volumes are read after the banks. SetMasterVolume goes through SetValue, which does
			// not check whether a bank has loaded.
			configuration.TryGetValue("Configuration_LocutionVolume", out _locutionVolume);
			configuration.TryGetValue("Configuration_VolumeMaster", out _volumeMaster);
			SetMasterVolume(_volumeMaster);

			// Subscribing only after both volumes are read means the speech handlers always have
			// values to apply.
			globalLocutionService.OnSpeakStarted += OnSpeakStarted;
			globalLocutionService.OnSpeakCompleted += OnSpeakCompleted;

			IsServiceReady = true;
			if (ObjectUtil.IsNotNull(OnServiceReady))
				OnServiceReady.Invoke(this);
		}

		public void Dispose()
		{
			AkSoundEngine.StopAll();
			
			if (ObjectUtil.IsNotNull(_commonAudioBank))
				UnloadBank(_commonAudioBank);

			if (ObjectUtil.IsNotNull(_audioBank))
				UnloadBank(_audioBank);

			globalLocutionService.OnSpeakStarted -= OnSpeakStarted;
			globalLocutionService.OnSpeakCompleted -= OnSpeakCompleted;
		}

		void LoadBank(string bank)
		{
			// The bank id output is discarded. Only AK_Success changes state, so a failed load
			// leaves the flag and the current bank name unchanged.
			if (AkSoundEngine.LoadBank(bank, -1, out uint _) == AKRESULT.AK_Success) {
				bankLoaded = true;
				currentLoadedBank = bank;
			}
		}

		void UnloadBank(string bank)
		{
			if (bankLoaded)
				AkSoundEngine.UnloadBank(bank, System.IntPtr.Zero);
		}

		public string CurrentAudioBank()
		{
			return currentLoadedBank;
		}

		/// <summary>
		/// Returns null while no bank is loaded, so callers must accept a null id. BaseAudioManager
		/// stores it and drops nulls later.
		/// </summary>
		public PlayingAudioId PlayEvent(AudioID audio, GameObject obj)
		{
			if (!IsBankLoaded())
				return null;

			return new PlayingAudioId(
				AkSoundEngine.PostEvent(audio.Name, obj)
			);
		}

		public PlayingAudioId PlayEvent(string audio, GameObject obj)
		{
			if (!IsBankLoaded())
				return null;

			return new PlayingAudioId(
				AkSoundEngine.PostEvent(audio, obj)
			);
		}

		/// <summary>
		/// Unlike PlayEvent, this has no bank check. It asks the engine to call back at the end of
		/// the event.
		/// </summary>
		public PlayingAudioId PlayEventWithCallback(string audio, GameObject obj, AkCallbackManager.EventCallback callback)
		{
			return new PlayingAudioId(
				AkSoundEngine.PostEvent(audio, obj, (uint)AkCallbackType.AK_EndOfEvent, callback, null)
			);
		}

		/// <summary>
		/// id must be non-null because id.Id is read. Before any bank has loaded, the call returns
		/// without reaching the engine.
		/// </summary>
		public void StopEvent(PlayingAudioId id)
		{
			if (!bankLoaded)
				return;

			AkSoundEngine.StopPlayingID(id.Id);
		}

		public void StopAll()
		{
			AkSoundEngine.StopAll();
		}

		public void SetState(AudioGroupID state)
		{
			AkSoundEngine.SetState(state.GroupName, state.Name);
		}

		public void SetSwitch(AudioGroupID state, GameObject go)
		{
			AkSoundEngine.SetSwitch(state.GroupName, state.Name, go);
		}

		public void SetSwitch(string group, string state, GameObject go)
		{
			AkSoundEngine.SetSwitch(group, state, go);
		}

		public void SetValue(AudioID variable, float value)
		{
			AkSoundEngine.SetRTPCValue(variable.Name, value);
		}

		public void SetValue(AudioID variable, float value, GameObject go)
		{
			AkSoundEngine.SetRTPCValue(variable.Name, value, go);
		}

		/// <summary>
		/// Builds a one-entry send array keyed by the numeric auxiliary.Id, not its name, so the
		/// AudioGroupID passed here must carry a real id.
		/// </summary>
		public void SetAuxiliarySend(AudioGroupID auxiliary, float setValue, GameObject go)
		{
			AkAuxSendArray AuxiliarySendValue = new AkAuxSendArray();

			AuxiliarySendValue.Add(auxiliary.Id, setValue);

			AkSoundEngine.SetGameObjectAuxSendValues(go, AuxiliarySendValue, (uint)AuxiliarySendValue.Count());
		}

		public bool IsBankLoaded()
		{
			return bankLoaded;
		}

		/// <summary>
		/// The master volume is the global MasterVolume parameter, set without a game object.
		/// </summary>
		void SetMasterVolume(float volume)
		{
			SetValue(AudioConstants.Parameters.MasterVolume, volume);
		}

		/// <summary>
		/// The master parameter switches to the locution volume while speech plays, and
		/// OnSpeakCompleted puts back the configured master volume.
		/// </summary>
		protected virtual void OnSpeakStarted()
		{
			SetMasterVolume(_locutionVolume);
		}

		protected virtual void OnSpeakCompleted()
		{
			SetMasterVolume(_volumeMaster);
		}
	}

	/// <summary>
	/// Silences every sound during speech by suspending the engine, and wakes it when speech ends,
	/// rather than changing a volume.
	/// </summary>
	public class MachineryGlobalAudioService : GlobalAudioService {
		protected override void OnSpeakStarted()
		{
			AkSoundEngine.Suspend();
		}

		protected override void OnSpeakCompleted()
		{
			AkSoundEngine.WakeupFromSuspend();
		}
	}
}
