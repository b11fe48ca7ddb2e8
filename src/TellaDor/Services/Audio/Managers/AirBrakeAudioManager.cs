/*
 * Plays the air-brake release sound on the vehicle model. Each frame it takes the larger of the
 * brake and hand-brake axes. Passing boilerPercentage arms the sound; falling below
 * soundPercentage disarms it and plays the sound, at most once every timeRepeatSound seconds.
 * Example: brake to 0.5 arms it, and releasing to 0.05 plays it if more than 30 s have passed
 * since the last play.
 */
using UnityEngine;
using Zenject;
using VehicleDynamics;

namespace TellaDor.Services.Audio.Managers {
	public class AirBrakeAudioManager : BaseAudioManager {

		[Inject] private IVehicleService vehicleService;
		[Inject] private IInputService inputService;
		public int brakeAxis;
		public int handBrakeAxis = 29;
		public float boilerPercentage = 0.3f;
		public float soundPercentage = 0.1f;
		public float timeRepeatSound = 30f;
	
		private bool _boilerActive = false;
		private float _initialTime = 0;
		private float _brake;
	
		protected override void UpdateManager()
		{
			GetMaxBrake();
			CheckBrakeAudio();
		}
	
		private void CheckBrakeAudio()
		{
			if (_brake > boilerPercentage && _boilerActive == false) {
				_boilerActive = true;
			}
	
			// Disarming happens even when the repeat timer blocks the sound, so a skipped release
			// needs a new press above boilerPercentage.
			if (_boilerActive && _brake < soundPercentage) {
				_boilerActive = false;
				if (_replayWaitForSeconds()) 
					PlayBrake();
			}
		}
	
		private void GetMaxBrake()
		{
			_brake = Mathf.Max(inputService.GetAxis(brakeAxis), inputService.GetAxis(handBrakeAxis));
		}
	
		public void PlayBrake()
		{
			_initialTime = Time.unscaledTime;
			PlayEvent(AudioConstants.Event.Air_Brake, vehicleService.MainVehicle.Model3D);
		}
	
		private bool _replayWaitForSeconds()
		{
			// _initialTime starts at 0, so no sound plays until timeRepeatSound seconds of
			// unscaled time have passed since startup.
			return (Time.unscaledTime - _initialTime) > timeRepeatSound;
		}
	}
}
