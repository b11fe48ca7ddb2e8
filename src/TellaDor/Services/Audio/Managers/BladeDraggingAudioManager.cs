/*
 * Plays the snowplough On sound when at least one blade trigger reports dragging while the vehicle
 * is moving, and Off when either condition ends. Triggers are collected once the vehicle is ready,
 * and their onDragging events adjust a counter. Each frame, UpdateManager decides whether the
 * vehicle is moving and plays a sound only when the combined state changes. FinalizeManager
 * unhooks the triggers and resets all state.
 */
using UnityEngine;
using Zenject;
using VehicleDynamics;

namespace TellaDor.Services.Audio.Managers {

	public class BladeDraggingAudioManager : BaseAudioManager {

		[Inject] private IVehicleService vehicleService = default;
		private IVehicleRigidbody vehicle;
		/// <summary>
		/// Starts empty, so the loop in FinalizeManager is harmless if the vehicle never became
		/// ready.
		/// </summary>
		private BladeDraggingTrigger[] bladeDraggingTriggers = new BladeDraggingTrigger[0];
		private float startingThresholdSpeed = 1.0f;
		private float stoppingThresholdSpeed = 0.1f;
		private bool draggingAndWalking = false;
		private bool isWalking = false;
		private PlayingAudioId playingAudioIdOn;
		private PlayingAudioId playingAudioIdOff;
		private int bladesDragging = 0;

		protected override void InitManager()
		{
			vehicleService.SubscribeVehicleReady(OnVehicleReady);
		}
		
		private void OnVehicleReady()
		{
			bladeDraggingTriggers = vehicleService.MainVehicle.GetComponentsInVehicle<BladeDraggingTrigger>();
			vehicle = vehicleService.MainVehicle.Dynamics.VehicleRigidbody;

			foreach (BladeDraggingTrigger trigger in bladeDraggingTriggers) {
				trigger.onDragging += OnBladeDraggingActivated;

				// A trigger already dragging when it is found counts at once, because its event
				// would not fire again for the current drag.
				if (trigger.IsDragging()) {
					OnBladeDraggingActivated(true);
				}
			}
		}

		protected override void UpdateManager()
		{
			float speedKmH = 0.0f;

			// Without a rigidbody the speed stays 0, so the vehicle counts as stopped.
			if (vehicle != null)
				speedKmH = Mathf.Abs(vehicle.SpeedInKilometersPerHour());
			
			// Hysteresis: moving starts above 1.0 km/h and continues until the speed drops to 0.1
			// or below. At 0.5 km/h the state stays as it was.
			isWalking = (!isWalking && speedKmH > startingThresholdSpeed) 
			            || (isWalking && speedKmH > stoppingThresholdSpeed);

			bool newDraggingAndWalking = bladesDragging > 0 && isWalking;
			
			if (draggingAndWalking == newDraggingAndWalking) 
				return;
			
			draggingAndWalking = newDraggingAndWalking;
			
			// Each new play overwrites the stored id without stopping the previous sound. The
			// earlier ids stay in the base list and are stopped at Finish.
			if (draggingAndWalking)
				playingAudioIdOn = PlayEvent(AudioConstants.Event.Snowplough_On, vehicleService.MainVehicle.Model3D);
			else
				playingAudioIdOff = PlayEvent(AudioConstants.Event.Snowplough_Off, vehicleService.MainVehicle.Model3D);
		}

		public void OnBladeDraggingActivated(bool activate)
		{
			if (activate)
				bladesDragging++;
			else
				bladesDragging--;

			// Clamped, so extra deactivation events cannot push the count below zero and hide a
			// later activation.
			if (bladesDragging < 0)
				bladesDragging = 0;
		}

		protected override void FinalizeManager()
		{
			foreach (BladeDraggingTrigger trigger in bladeDraggingTriggers) {
				trigger.onDragging -= OnBladeDraggingActivated;
			}

			bladeDraggingTriggers = new BladeDraggingTrigger[0];

			StopEvent(ref playingAudioIdOn);
			StopEvent(ref playingAudioIdOff);
			
			bladesDragging = 0;
			draggingAndWalking = false;
			isWalking = false;
		}
	}
}
