/*
 * Exposes vehicle telemetry as floats for both the scene and the global telemetry contracts.
 * TryGetValue answers light readings from the data bus whatever the vehicle state. It takes the
 * other readings from the main vehicle's physics data and returns false when that vehicle is
 * absent. Update compares availability each frame with the last state seen, so the ready and
 * not-ready events fire only on transitions. PauseGraph and PlayGraph only flip a flag and raise
 * their events.
 */
using System;
using TellaDor.Vehicles;
using UnityEngine;
using VehiclePhysics;
using Zenject;
using DataBus = VehiclePhysics.DataBus;

namespace TellaDor.Services.Telemetry
{
    /// <summary>
    /// Telemetry polled from the main vehicle's data channels (engine, key, pedals) and from the
    /// data bus (lights). Ready from its first frame; it polls each frame whether telemetry info
    /// exists and reports the scene telemetry ready or gone when that changes.
    /// </summary>
    public class TelemetryService : MonoBehaviour, ITelemetryService, IGlobalTelemetryService
    {
        /// <summary>
        /// Optional: with no vehicle service bound, channel readings are unavailable, but data bus
        /// lights still answer.
        /// </summary>
        [InjectOptional] private IVehicleService _vehicleService;
        [Inject] private IDataBusService _dataBus;

        /// <summary>
        /// Last availability seen by Update; it starts false, so the first frame with data raises
        /// the ready event.
        /// </summary>
        private bool _hasInfo;
        private bool _paused;

        public bool IsServiceReady { get; private set; }
        public event ServiceReady OnServiceReady;
        public event Action OnSceneTelemetryServiceReady;
        public event Action OnSceneTelemetryServiceNoReady;
        public event Action OnPauseGraph;
        public event Action OnPlayGraph;

        private void Start()
        {
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        private void Update()
        {
            bool hasInfo = ExistsTelemetryInfo();
            if (hasInfo == _hasInfo)
            {
                return;
            }
            _hasInfo = hasInfo;
            if (hasInfo)
            {
                OnSceneTelemetryServiceReady?.Invoke();
            }
            else
            {
                OnSceneTelemetryServiceNoReady?.Invoke();
            }
        }

        public bool ExistsTelemetryInfo()
        {
            return ChannelData() != null;
        }

        public bool TelemetryPaused()
        {
            return _paused;
        }

        public bool AmSubscribedToService()
        {
            return _hasInfo;
        }

        public void PauseGraph()
        {
            _paused = true;
            OnPauseGraph?.Invoke();
        }

        public void PlayGraph()
        {
            _paused = false;
            OnPlayGraph?.Invoke();
        }

        public bool TryGetValue(TelemetryId id, out float value)
        {
            value = 0f;
            switch (id)
            {
                case TelemetryId.PositionLights: return TryRead(DataBusKey.PositionLights, out value);
                case TelemetryId.DipLights: return TryRead(DataBusKey.BeamLights, out value);
                case TelemetryId.HighBeam: return TryRead(DataBusKey.FullBeamLights, out value);
                case TelemetryId.FrontFogLights: return TryRead(DataBusKey.FrontFogLights, out value);
                case TelemetryId.RearFogLights: return TryRead(DataBusKey.RearFogLights, out value);
            }
            DataBus data = ChannelData();
            if (data == null)
            {
                return false;
            }
            switch (id)
            {
                case TelemetryId.EngineRunning: value = data.Get(Channel.Vehicle, VehiclePhysics.VehicleData.EngineWorking) != 0 ? 1f : 0f; break;
                case TelemetryId.IgnitionKey: value = data.Get(Channel.Input, InputData.Key); break;
                // Pedal channels are divided by 10000; for example, a raw 5000 yields 0.5.
                case TelemetryId.GasPedal: value = data.Get(Channel.Input, InputData.Throttle) / 10000f; break;
                case TelemetryId.BrakePedal: value = data.Get(Channel.Input, InputData.Brake) / 10000f; break;
                case TelemetryId.ClutchPedal: value = data.Get(Channel.Input, InputData.Clutch) / 10000f; break;
                case TelemetryId.BrakeTrailer: value = data.Get(Channel.Input, InputData.Handbrake) / 10000f; break;
                // Every enum member is handled by one of the two switches, so only a value outside
                // the enum reaches this.
                default: return false;
            }
            return true;
        }

        private bool TryRead(DataBusKey key, out float value)
        {
            value = 0f;
            // A light counts only when stored as a bool; any other value type, a missing key or a
            // missing bus returns false with value 0.
            if (_dataBus == null || !_dataBus.TryRead(key, out DataBusObject data) || !(data.Value is bool on))
            {
                return false;
            }
            value = on ? 1f : 0f;
            return true;
        }

        private DataBus ChannelData()
        {
            // The vehicle is used only after its service reports ready. Each link down to the
            // physics data is checked, and any missing one makes telemetry unavailable.
            UserVehicle vehicle = _vehicleService != null && _vehicleService.IsServiceReady ? _vehicleService.MainVehicle : null;
            if (vehicle == null || vehicle.Dynamics == null || vehicle.Dynamics.VehicleBase == null)
            {
                return null;
            }
            return vehicle.Dynamics.VehicleBase.data;
        }
    }
}
