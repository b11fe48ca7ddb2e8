/*
 * Sets whether a kickstand is mounted, through one boolean call.
 */
namespace VehicleDynamics
{
    public interface IKickstand
    {
        void Mount(bool mounted);
    }
}
