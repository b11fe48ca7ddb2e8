/*
 * Per-scene registry of BaseAudioManager instances. InitializeInScene fails with an abort if the
 * service was already instanced; otherwise it marks itself ready and waits for the orchestrator's
 * load completion. At that point the vehicle's sound prefabs are created, every BaseAudioManager
 * in the scene is collected, and all are initialized. Managers that register later are initialized
 * at once. At exercise end each manager is finished and all sound is stopped; FinalizeInScene then
 * drops the list.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TellaDor.Services.Audio.Managers;
using VehicleDynamics;
using Zenject;

namespace TellaDor.Services.Audio {

	/// <summary>
	/// Manage all Audio Managers instantiated in an exercise scene
	/// </summary>
	public class SceneAudioService : MonoService, ISceneAudioService {
		
		#region Injected Dependencies

		[Inject] private IGlobalAudioService globalAudioService = default;
		[Inject] private IVehicleService vehicleService = default;
		[Inject] private IFactory<GameObject[], GameObject, bool> vehicleSoundsFactory = default;  
		[Inject] private IOrchestrator orchestrator = default;

		#endregion

		#region Private Variables

		private bool managersInitialized;
		private List<ISceneAudioManager> managers = new List<ISceneAudioManager>();

		#endregion

		public override event ServiceReady OnServiceReady;
		public override event ServiceInitializationFailed OnServiceFailed;

		public void InitializeInScene(IExerciseConfiguration exerciseConfiguration)
		{
			if (CheckInstance()) {
				OnServiceFailed?.Invoke(this, ExceptionType.ELEMENT_INSTANCED_TWICE, ExceptionLevel.ABORT_EXERCISE,
					$"Service {ServiceName} has been instanced twice");
				return;
			}

			// Prefab creation and the manager scan happen only after the load completes, so
			// managers created by the factory exist before LoadManagers searches the scene.
			orchestrator.OnLoadComplete += FinishInitialization;

			IsServiceReady = true;
			OnServiceReady?.Invoke(this);
		}

		private void FinishInitialization()
		{
			if (ObjectUtil.IsNotNull(vehicleService.StaticInfo.VehicleSounds)) {
				
				if (vehicleService.StaticInfo.VehicleSounds.AudioManagers != null)
					vehicleSoundsFactory.Create(vehicleService.StaticInfo.VehicleSounds.AudioManagers, gameObject);

				// Audio pieces are created only when a bank has loaded; manager prefabs are
				// created regardless.
				if (globalAudioService.IsBankLoaded())
					vehicleSoundsFactory.Create(vehicleService.StaticInfo.VehicleSounds.audioPieces, gameObject);
			}
			
			LoadManagers();
			InitManagers();
		}

		/// <summary>
		/// The list is null afterwards, so this must come after OnExerciseEndInScene, whose loop
		/// would otherwise throw.
		/// </summary>
		public void FinalizeInScene()
		{
			managers.Clear();
			managers = null;
		}

		public void OnExerciseEndInScene()
		{
			IsServiceReady = false;

			FinalizeManagers();
		}

		/// <summary>
		/// Duplicates are ignored. Managers registering before load completion are only listed and
		/// get Init from InitManagers.
		/// </summary>
		public void RegisterManager(BaseAudioManager manager)
		{
			if (managers.Contains(manager))
				return;

			managers.Add(manager);

			if (managersInitialized)
				manager.Init();
		}

		private void LoadManagers()
		{
			// FindObjectsOfType returns only active objects. Managers on inactive objects are
			// added only if they register themselves.
			managers.AddRange(FindObjectsOfType<BaseAudioManager>().ToList()
				.Where(el => !managers.Contains(el)));
		}

		private void InitManagers()
		{
			foreach (BaseAudioManager manager in managers) {
				manager.Init();
			}

			// Set after the loop, so a manager registering from inside another manager's Init is
			// added to the list but not initialized at once.
			managersInitialized = true;
		}

		private void FinalizeManagers()
		{
			foreach (BaseAudioManager manager in managers) {
				manager.Finish();
			}
			
			globalAudioService.StopAll();
		}
	}
}
