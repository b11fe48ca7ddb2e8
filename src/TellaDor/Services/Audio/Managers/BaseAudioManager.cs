/*
 * Base for scene sound managers. After injection, Resolve registers the manager with the scene
 * audio service, either at once or from the orchestrator's in-scene callback. That service calls
 * Init, which runs InitManager and turns on the per-frame UpdateManager. Finish turns updates off,
 * stops every event started through PlayEvent, then runs FinalizeManager; OnDestroy calls Finish
 * if it has not run. The PlayEvent helpers record each returned id so all can be stopped together.
 * The other helpers forward straight to the global audio service.
 */
using TellaDor.Services.Audio.Managers;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace TellaDor.Services.Audio.Managers {

	public class BaseAudioManager : MonoBehaviour, ISceneAudioManager, IInitializeInScene {

		/// <summary>
		/// Set to null by StopAllSounds and never recreated. If Init is called after Finish,
		/// InitManager runs again but PlayEvent keeps returning null.
		/// </summary>
		private List<PlayingAudioId> playingAudios = new List<PlayingAudioId>();

		[Inject] protected IGlobalAudioService globalAudioService = default;
		[Inject] protected ISceneAudioService sceneAudioService = default;
		[Inject] protected IInputService inputService;

		protected bool initialized;

		// Override this methods in our managers
		protected virtual void InitManager() { }
		protected virtual void FinalizeManager() { }
		protected virtual void UpdateManager() { }
		public enum CollisionMaterial
		{
			Concrete,
			Container,
			Shelving,
			Can,
			Box,
			Metal,
			Wood,
			Meat,
			Plastic,
			None
		};
		
		/// <summary>
		/// Zenject calls [Inject] methods after injecting fields, so sceneAudioService is already
		/// set when InitializeInScene runs from here.
		/// </summary>
		[Inject]
		protected virtual void Resolve(IOrchestrator orchestrator)
		{
			if (orchestrator.OrchestratorReady)
				InitializeInScene();
			else
				SubscribeToFlow(orchestrator);
		}

		public void SubscribeToFlow(IOrchestrator orchestrator)
		{
			orchestrator.SubscribeInitializeInScene(this);
		}

		public void InitializeInScene()
		{
			sceneAudioService.RegisterManager(this);
		}

		public void Init()
		{
			InitManager();

			// Set after InitManager, so if InitManager throws, the flag stays false and
			// UpdateManager never runs.
			initialized = true;
		}

		public void Finish()
		{
			// Cleared first so no further UpdateManager call sees a half-finalized manager.
			initialized = false;

			StopAllSounds();
			FinalizeManager();
		}

		private void Update()
		{
			if (!initialized)
				return;
			UpdateManager();
		}

		private void OnDestroy()
		{
			if (initialized)
				Finish();
		}

		#region Usefull methods

		protected PlayingAudioId PlayEvent(AudioID audioId)
		{
			return PlayEvent(audioId, gameObject);
		}

		/// <summary>
		/// The global service returns null while no bank is loaded. That null is still added to the
		/// list and dropped in StopAllSounds.
		/// </summary>
		protected PlayingAudioId PlayEvent(AudioID audioId, GameObject go)
		{
			if (ObjectUtil.IsNull(audioId)) {
				return null;
			}

			// playingAudios is null after Finish, so nothing is played after that and null is
			// returned.
			if (ObjectUtil.IsNull(playingAudios)) {
				return null;
			}

			PlayingAudioId playingID = globalAudioService.PlayEvent(audioId, go);
			playingAudios.Add(playingID);
			return playingID;
		}

		/// <summary>
		/// By-value overload: the id is nulled only in this local copy, so the caller's variable
		/// keeps its old id.
		/// </summary>
		protected void StopEvent(PlayingAudioId audioId, bool remove=true)
		{
			StopEvent(ref audioId, remove);
		}

		protected void StopEvent(ref PlayingAudioId audioId, bool remove=true)
		{
			if (ObjectUtil.IsNull(audioId))
				return;

			globalAudioService.StopEvent(audioId);

			// remove is false when StopAllSounds calls this inside its foreach, because removing
			// from the list being enumerated would throw InvalidOperationException.
			if ((ObjectUtil.IsNotNull(playingAudios) && playingAudios.Contains(audioId)) && remove)
				playingAudios.Remove(audioId);

			// Nulls the caller's variable, so the "null means not playing" checks in subclasses
			// work after a stop.
			audioId = null;
		}

		protected void SetState(AudioGroupID state)
		{
			globalAudioService.SetState(state);
		}

		protected void SetSwitch(AudioGroupID state)
		{
			globalAudioService.SetSwitch(state, gameObject);
		}

		protected void SetSwitch(AudioGroupID state, GameObject go)
		{
			globalAudioService.SetSwitch(state, go);
		}

		protected void SetValue(AudioID variable, float value)
		{
			globalAudioService.SetValue(variable, value);
		}

		protected void SetValue(AudioID variable, float value, GameObject go)
		{
			globalAudioService.SetValue(variable, value, go);
		}

		protected void SetAuxiliarySend(AudioGroupID auxiliary, float setValue, GameObject go)
		{
			globalAudioService.SetAuxiliarySend(auxiliary, setValue, go);
		}

		#endregion

		#region Private

		private void StopAllSounds()
		{
			if (ObjectUtil.IsNull(playingAudios)) return;

			// Null entries come from plays made while no bank was loaded, and StopEvent would
			// ignore them anyway.
			playingAudios.RemoveAllNulls();

			foreach (PlayingAudioId id in playingAudios) {
				StopEvent(id, false);
			}

			playingAudios.Clear();
			playingAudios = null;
		}

		#endregion
	}

}
