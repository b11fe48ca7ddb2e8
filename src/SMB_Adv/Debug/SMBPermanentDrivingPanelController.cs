/*
 * Shows the vehicle's speed, current gear and gear-shift mode as text every frame, once Init has
 * taken the vehicle from the panels controller.
 */
using UnityEngine;
using UnityEngine.UI;
using VehiclePhysics;

namespace SMB_Adv.Debug
{
    public class SMBPermanentDrivingPanelController : SMBDebugPanel
    {
        [SerializeField] Text speed;
        [SerializeField] Text speedMs;
        [SerializeField] Text gear;
        [SerializeField] Text gearMode;

        VPTwoWheelController vehicle;

        int[] inputData;
        int[] vehicleData;

        protected override void Init()
        {
            vehicle = debugPanelController.vehicle;
            // The channel arrays are fetched once here; GetCurrentGear indexes the vehicle array
            // on every call.
            inputData = vehicle.data.Get(Channel.Input);
            vehicleData = vehicle.data.Get(Channel.Vehicle);
            print("SMBPermanentDrivingPanelController initialized");
        }

        public int GetCurrentGear()
        {
            return vehicleData[VehicleData.GearboxGear];
        }

        public bool IsAutomaticShift()
        {
            return vehicle.gearbox.type == Gearbox.Type.Automatic;
        }

        private void Update()
        {
            // Until Init assigns the vehicle, this test fails and nothing is written.
            if (vehicle)
            {
                // Speed is converted from m/s by 3.6, so 10 m/s shows as "Speed: 36.0 km/h".
                speed.text = "Speed: " + (vehicle.speed*3.6f).ToString("F1") + " km/h";
                speedMs.text = vehicle.speed.ToString("F3") + "  m/s";
                // The gear number is shown only in automatic mode; otherwise its text object is
                // hidden.
                if (IsAutomaticShift())
                {
                    gear.gameObject.SetActive(true);

                    gear.text = "Gear: " + GetCurrentGear().ToString();
                }
                else
                {
                    gear.gameObject.SetActive(false);
                }
                gearMode.text = "Gear shift mode: " + (IsAutomaticShift() ? "Autoshift" : "Manual");
            }
        }

      
    }

}
