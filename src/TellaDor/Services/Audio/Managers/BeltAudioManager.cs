/*
 * Plays the belt warning on the vehicle model when the data bus gets a Belt write of false while
 * the engine is working and the speed is above _minSpeedToStartAudio km/h. Any other Belt write
 * stops it. The state is checked only on Belt writes, not when speed or engine state changes.
 * InitManager reads the engine and speed sensor from the main vehicle, so the vehicle must exist
 * when Init runs.
 */
using UnityEngine;
using VehicleDynamics;
using Zenject;

namespace TellaDor.Services.Audio.Managers
{
	public class BeltAudioManager : BaseAudioManager
	{
		[SerializeField]
		private float _minSpeedToStartAudio = 0.25f;

		private IVehicleService _vehicleService;
		private PlayingAudioId _beltAudioId;
		private IEngine _engine;
		private IDataBusService _databusService;
		private VehicleDynamics.Sensor.ISensorController _sensor;

		[Inject]
		public void Construct(IVehicleService vehicleService, IDataBusService dataBusService)
		{
			_vehicleService = vehicleService;
			_databusService = dataBusService;
		}

		protected override void InitManager()
		{
			_engine = _vehicleService.MainVehicle.Dynamics.GetInteriorComponent<IEngine>();
			_sensor = _vehicleService.MainVehicle.Dynamics.GetInteriorComponent<VehicleDynamics.Sensor.ISensorController>();
			_databusService.SubscribeOnWriteValue(DataBusKey.Belt, HandleBelt);
		}

		private void HandleBelt(DataBusObject beltState)
		{
			// The value must be a boxed bool. Example: unfastened, engine on, 0.3 km/h is above
			// 0.25, so the sound plays; the same write at 0.2 km/h stops it.
			if (!((bool)beltState.Value) && _engine.IsWorking() && _sensor.SpeedInKmPerHour > _minSpeedToStartAudio)
			{
				// The stored id stops a repeated write from starting a second copy of the sound.
				if (_beltAudioId == null)
				{
					_beltAudioId = PlayEvent(AudioConstants.Event.Belt_On, _vehicleService.MainVehicle.Model3D);
				}
			}
			else
			{
				StopEvent(ref _beltAudioId, true);
			}
		}

		protected override void FinalizeManager()
		{
			_databusService.UnsubscribeOnWriteValue(DataBusKey.Belt, HandleBelt);
			StopEvent(ref _beltAudioId, true);
			base.FinalizeManager();
		}

		/// <summary>
		/// Chooses an event by the sign of the signal and stops on zero. While one direction's
		/// sound is held, a sign change does not swap it, because the id is not null until the
		/// signal returns to zero.
		/// </summary>
		private void CheackSignal(ref PlayingAudioId playingAudioId, float normalizedSignal, AudioID positiveEvent,
			AudioID negativeEvent, GameObject soundSource)
		{
			if (normalizedSignal > 0f)
			{
				if (playingAudioId == null)
				{
					playingAudioId = PlayEvent(positiveEvent, soundSource);
				}
			}
			else if (normalizedSignal < 0f)
			{
				if (playingAudioId == null)
				{
					playingAudioId = PlayEvent(negativeEvent, soundSource);
				}
			}
			else
			{
				StopEvent(ref playingAudioId, true);
			}
		}



	}
}
