/*
 * Makes a telemetry-polling panel that hands the engine flag, key state and an any-light flag to a
 * DashboardHandler, with the vehicle-ready callback left to derived classes. Each frame the base
 * polls engine and key; this class then polls position, dip and high-beam lights. It handles at
 * most one light change per frame, because each handled change returns, and leaves the rest for
 * later frames. Light polling is not gated by Initialized, unlike the base engine and key polling.
 */
using TellaDor.HUD;
using TellaDor.Services;
using TellaDor.Services.Telemetry;
using UnityEngine;
using UnityEngine.UI;
using VehicleDatabase;
using VehicleDynamics;
using Zenject;

namespace TellaDor.HUD
{
    public abstract class HCOM_PI_DashboardHandler : GenericPanelHandlerPI
    {
        [Inject] protected IVehicleService _vehicleService;

        protected DashboardHandler _dashboardHandler;
        protected UserVehicleHelper userVehicleHelper;
        /// <summary>
        /// Cached per-light states used to detect changes between frames; only a reading of exactly
        /// 1 counts as on.
        /// </summary>
        private bool _isAnyLight;
        private bool _isPositionLights;
        private bool _isDipLights;
        private bool _isBeamLights;

        public override void InitializeComponent(IHScreen screen, IHComponentDescriptor descriptor)
        {
            base.InitializeComponent(screen, descriptor);
            _vehicleService.SubscribeVehicleReady(OnVehicleServiceReady);
        }

        protected abstract void OnVehicleServiceReady();

        /// <summary>
        /// Position lights are checked first, so if position and dip both change in one frame the
        /// dip change is seen on the following frame.
        /// </summary>
        protected override void Update()
        {
            base.Update();
            if (_telemetryService.TryGetValue(TelemetryId.PositionLights, out var positionLights))
            {
                bool positionLightsBool = positionLights == 1.0f;
                if (_isPositionLights != positionLightsBool)
                {
                    _isPositionLights = positionLightsBool;
                    OnValueLights();
                    return;
                }
            }

            if (_telemetryService.TryGetValue(TelemetryId.DipLights, out var dipLights))
            {
                bool dipLightsBool = dipLights == 1.0f;
                if (_isDipLights != dipLightsBool)
                {
                    _isDipLights = dipLightsBool;
                    OnValueLights();
                    return;
                }
            }

            if (_telemetryService.TryGetValue(TelemetryId.HighBeam, out var highBeam))
            {
                bool highBeamBool = highBeam == 1.0f;
                if (_isBeamLights != highBeamBool)
                {
                    _isBeamLights = highBeamBool;
                    OnValueLights();
                    return;
                }
            }
        }

        /// <summary>
        /// Replaces the base image logic entirely and calls CheckState on every engine change.
        /// </summary>
        protected override void OnEngineRunning(bool isEngineRunning)
        {
            IsEngineRunning = isEngineRunning;
            _dashboardHandler.CheckState(IsEngineRunning, KeyState, _isAnyLight);
        }

        /// <summary>
        /// Any key change, including the first one from the -2 start value, goes straight to
        /// CheckState.
        /// </summary>
        protected override void OnIgnitionKey(int keyState)
        {
            KeyState = keyState;
            _dashboardHandler.CheckState(IsEngineRunning, KeyState, _isAnyLight);
        }

        protected virtual void OnDestroy()
        {
            _dashboardHandler.OnDestroy();
        }

        /// <summary>
        /// Recomputes the flag over all five lights, fog included, although only three lights are
        /// polled for changes.
        /// </summary>
        private void OnValueLights()
        {
            _isAnyLight = IsAnyLightOn();
            _dashboardHandler.CheckState(IsEngineRunning, KeyState, _isAnyLight);
        }
    }
}
