/*
 * Plays hydraulic on/off sounds on the vehicle model for two sources that share one event pair:
 * moving stabilizers and excavator sideshift input. Each source plays On when it starts. Off is
 * played only when a source stops while the other is idle. When the ignition is off or blocked,
 * one Off is played if anything was active, and both flags clear. Returned ids are not kept, so
 * the base class stops them at Finish.
 */
using UnityEngine;
using VehicleDynamics;
using Zenject;
using VehiclePhysics.Specialized;

namespace TellaDor.Services.Audio.Managers {
	public class BackhoeLoaderAudioManager : BaseAudioManager {
		[Inject] private IVehicleService _vehicleService;
		
		private IStabilizers _stabilizersController;
		private IIgnitionController _ignitionController;
		
		private PlayingAudioId _currentArmEvent;
		private bool _stabilizersPlaying;

		private PlayingAudioId _currentShovelEvent;
		private ExcavatorControl _excavatorController;
		private bool _sideshiftPlaying;

		/// <summary>
		/// The controllers are filled when the vehicle is ready. UpdateManager does nothing until
		/// then.
		/// </summary>
		protected override void InitManager()
		{
			_vehicleService.SubscribeVehicleReady(OnVehicleReady);
		}

		private void OnVehicleReady()
		{
			_stabilizersController = _vehicleService.MainVehicle.Dynamics.GetInteriorComponent<IStabilizers>();
			_excavatorController = _vehicleService.MainVehicle.GetComponentInVehicle<ExcavatorControl>();
			_ignitionController = _vehicleService.MainVehicle.Dynamics.GetInteriorComponent<IIgnitionController>();
		}

		protected override void UpdateManager()
		{
			// The ignition controller is the readiness guard. The stabilizer and excavator
			// controllers are filled in the same OnVehicleReady call, so they are used without
			// their own checks.
			if (_ignitionController == null)
				return;
			GameObject StabilizerSoundSource = _vehicleService.MainVehicle.Model3D;

			// Example: stabilizers move and sideshift starts, so On plays twice. Stabilizers stop,
			// but no Off plays because sideshift is still playing. Sideshift stops, and Off plays.
			if (_ignitionController.Status != IgnitionState.Off && !_ignitionController.IsBlocked) {
				
				if(_stabilizersController.IsMoving())
				{
					if(!_stabilizersPlaying)
					{
						PlayEvent(AudioConstants.Event.Stabilizer_On, StabilizerSoundSource);
						this._stabilizersPlaying = true;
					}
				}
				else
				{
					if(!_sideshiftPlaying && _stabilizersPlaying) {
						PlayEvent(AudioConstants.Event.Stabilizer_Off, StabilizerSoundSource);
					}

					this._stabilizersPlaying = false;
				}

				if(_excavatorController.sideshiftInput != 0f)
				{
					if(!_sideshiftPlaying)
					{
						PlayEvent(AudioConstants.Event.Stabilizer_On, StabilizerSoundSource);
						this._sideshiftPlaying = true;
					}
				}
				else
				{
					if(!_stabilizersPlaying && _sideshiftPlaying) {
						PlayEvent(AudioConstants.Event.Stabilizer_Off, StabilizerSoundSource);
					}
					
					this._sideshiftPlaying = false;
				}
			}
			else if (_stabilizersPlaying || _sideshiftPlaying)
			{
				PlayEvent(AudioConstants.Event.Stabilizer_Off, StabilizerSoundSource);
				this._stabilizersPlaying = false;
				this._sideshiftPlaying = false;
			}
		}
		
	}
}
