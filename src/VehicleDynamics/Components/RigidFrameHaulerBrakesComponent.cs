/*
 * Stores four hauler brake inputs through setters and pushes them into the vehicle's input channel
 * each frame in Update. Setting a value changes nothing in the vehicle until then.
 */
using UnityEngine;
using VehiclePhysics;

namespace VehicleDynamics
{
    /// <summary>
    /// The strongest pedal brakes; parking or load-dump brake holds the handbrake.
    /// </summary>
    public class RigidFrameHaulerBrakesComponent : VehicleDataComponent, IRigidFrameHaulerBrakes
    {
        public bool LoadDumpBrake { get; private set; }
        public bool ParkingBrake { get; private set; }
        public float ServiceBrake { get; private set; }
        public float RetarderBrake { get; private set; }

        public void SetLoadDumpBrake(bool value) => LoadDumpBrake = value;

        public void SetParkingBrake(bool value) => ParkingBrake = value;

        public void SetServiceBrake(float value) => ServiceBrake = value;

        public void SetRetarderBrake(float value) => RetarderBrake = value;

        public void SetRetarderAndServiceBrake(float value)
        {
            ServiceBrake = value;
            RetarderBrake = value;
        }

        public void Update()
        {
            // The stronger of service and retarder goes out; for example, service 0.3 and retarder
            // 0.7 send 0.7.
            SetData(Channel.Input, InputData.Brake, Utils.Float2ODBII(Mathf.Max(ServiceBrake, RetarderBrake)));
            // Either the parking or the load-dump brake sets the Handbrake input to 10000,
            // otherwise 0, whatever the pedal values.
            SetData(Channel.Input, InputData.Handbrake, ParkingBrake || LoadDumpBrake ? 10000 : 0);
        }
    }
}
