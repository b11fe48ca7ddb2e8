/*
 * Pedal telemetry panel: registers four graph channels with ids 0 to 3 in call order, and each
 * toggle shows or hides its channel when its value changes.
 */
using UnityEngine;
using UnityEngine.UI;
using TellaDor.Services.Telemetry;

namespace TellaDor.HUD
{
    // Shows telemetry graphs for the vehicle pedals
    internal class VehiclePedalsGraphManager : TelemetryGraphManager
    {
        /// <summary>
        /// Typed as Selectable but used as Toggle; any other Selectable makes the cast in Start
        /// null, and AddListener then throws.
        /// </summary>
        public Selectable BrakeToggle;
        public Selectable AcceleratorToggle;
        public Selectable ClutchToggle;
        public Selectable HandBrakeToggle;

        private void Start()
        {
            (BrakeToggle as Toggle).onValueChanged.AddListener(OnBrakeValueChanged);
            (AcceleratorToggle as Toggle).onValueChanged.AddListener(OnAcceleratorValueChanged);
            (ClutchToggle as Toggle).onValueChanged.AddListener(OnClutchValueChanged);
            (HandBrakeToggle as Toggle).onValueChanged.AddListener(OnHandBrakeValueChanged);
        }

        private void OnBrakeValueChanged(bool status)
        {
            // Reads isOn from the toggle rather than the status argument; both carry the new
            // state.
            ShowChannel(0, (BrakeToggle as Toggle).isOn);
        }

        private void OnAcceleratorValueChanged(bool status)
        {
            ShowChannel(1, (AcceleratorToggle as Toggle).isOn);
        }

        private void OnClutchValueChanged(bool status)
        {
            ShowChannel(2, (ClutchToggle as Toggle).isOn);
        }

        private void OnHandBrakeValueChanged(bool status)
        {
            ShowChannel(3, (HandBrakeToggle as Toggle).isOn);
        }

        /// <summary>
        /// The toggle handlers depend on these ids: brake 0, gas 1, clutch 2, and BrakeTrailer 3
        /// under HandBrakeToggle. Reordering the calls changes which series each toggle controls.
        /// </summary>
        protected override void CreateChannels()
        {
            AddChannel(Color.red, TelemetryId.BrakePedal, false);
            AddChannel(Color.green, TelemetryId.GasPedal, false);
            AddChannel(Color.yellow, TelemetryId.ClutchPedal, false);
            AddChannel(Color.blue, TelemetryId.BrakeTrailer, false);
        }
    }
}
