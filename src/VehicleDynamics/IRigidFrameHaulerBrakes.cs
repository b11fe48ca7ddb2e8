/*
 * On/off load-dump and parking brakes, float service and retarder brakes, and an update call.
 */
namespace VehicleDynamics
{
    public interface IRigidFrameHaulerBrakes
    {
        void SetLoadDumpBrake(bool value);

        void SetParkingBrake(bool value);

        void SetServiceBrake(float value);

        void SetRetarderBrake(float value);

        void SetRetarderAndServiceBrake(float value);

        void Update();
    }
}
