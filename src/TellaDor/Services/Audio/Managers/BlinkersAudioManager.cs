/*
 * Plays blinker on/off sounds from three data bus lamps: hazard warning, left and right. Each
 * handler updates its own flag, then plays On if it is the only active lamp, or Off if all three
 * are off. Switching lamps while another stays on plays nothing. Example: warning on plays On;
 * left on adds nothing; warning off adds nothing; left off plays Off. Returned ids are not kept.
 */
using System;
using UnityEngine;
using Zenject;
using VehicleDynamics;

namespace TellaDor.Services.Audio.Managers {
	public class BlinkersAudioManager : BaseAudioManager {

		[Inject] private IVehicleService vehicleService;
		[Inject] private IInputService inputService;
		[Inject] private IDataBusService dataBus = null;

		private AudioID blinkerEvent = AudioConstants.Event.Indicadores_On;
		private AudioID blinkerEventOff = AudioConstants.Event.Indicadores_Off;
		private bool activewarning = false;
		private bool activeleftblink = false;
		private bool activerightblink = false;
		private bool servicebrake = false;

		protected override void InitManager()
		{
			// Without an injected data bus, no handler is registered and no blinker sound ever
			// plays.
			if (ObjectUtil.IsNotNull(dataBus)) {
				dataBus.SubscribeOnChangeValue(DataBusKey.WarningLights, HandleWarning);
				dataBus.SubscribeOnChangeValue(DataBusKey.LeftBlinkerLights, HandleLeftBlinkerLights);
				dataBus.SubscribeOnChangeValue(DataBusKey.RightBlinkerLights, HandleRightBlinkerLights);
			}
		}

		private void HandleWarning(DataBusObject data)
		{
			if (ObjectUtil.IsNotNull(data)) {
				// If the message id does not match, the flag keeps its old value. Otherwise the
				// value must be a boxed bool.
				activewarning = data.Id.Equals(DataBusKey.WarningLights) ? (bool)data.Value : activewarning;
				if (activewarning && !activeleftblink && !activerightblink) {
					PlayEvent(blinkerEvent, vehicleService.MainVehicle.Model3D);
				} else if (!activeleftblink && !activerightblink) {
					PlayEvent(blinkerEventOff, vehicleService.MainVehicle.Model3D);
				}
			}
		}

		private void HandleLeftBlinkerLights(DataBusObject data)
		{
			if (ObjectUtil.IsNull(data))
				return;

			activeleftblink = data.Id.Equals(DataBusKey.LeftBlinkerLights) ? (bool)data.Value : activeleftblink;
			
			if (activeleftblink && !activewarning && !activerightblink) {
				PlayEvent(blinkerEvent, vehicleService.MainVehicle.Model3D);
			} else if (!activewarning && !activerightblink) {
				PlayEvent(blinkerEventOff, vehicleService.MainVehicle.Model3D);
			}
		}

		private void HandleRightBlinkerLights(DataBusObject data)
		{
			if (ObjectUtil.IsNotNull(data)) {
				activerightblink = data.Id.Equals(DataBusKey.RightBlinkerLights) ? (bool)data.Value : activerightblink;
				if (activerightblink && !activewarning && !activeleftblink) {
					PlayEvent(blinkerEvent, vehicleService.MainVehicle.Model3D);
				} else if (!activewarning && !activeleftblink) {
					PlayEvent(blinkerEventOff, vehicleService.MainVehicle.Model3D);
				}
			}
		}

		protected override void FinalizeManager()
		{
			dataBus.UnsubscribeOnChangeValue(DataBusKey.WarningLights, HandleWarning);
			dataBus.UnsubscribeOnChangeValue(DataBusKey.LeftBlinkerLights, HandleLeftBlinkerLights);
			dataBus.UnsubscribeOnChangeValue(DataBusKey.RightBlinkerLights, HandleRightBlinkerLights);
		}
	}
}
