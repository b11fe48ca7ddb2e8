// Stand-in for the vehicle physics engine's data bus: integer channels read and written by id.
namespace VehiclePhysics
{
    public static class Channel
    {
        public const int Input = 0;
        public const int Vehicle = 1;
        public const int Settings = 2;
        public const int Count = 3;
    }

    public static class InputData
    {
        public const int Steer = 0;
        public const int Throttle = 1;
        public const int Brake = 2;
        public const int Handbrake = 3;
        public const int ManualGear = 4;
        public const int AutomaticGear = 5;
        public const int Key = 6;
        public const int Clutch = 7;
    }

    public static class VehicleData
    {
        public const int EngineRpm = 1;
        public const int EngineWorking = 2;
        public const int GearboxGear = 3;
        public const int EngineStalled = 4;
    }

    public class DataBus
    {
        public const int ChannelSize = 64;

        readonly int[][] m_channels = new int[Channel.Count][];

        public DataBus()
        {
            for (int i = 0; i < m_channels.Length; i++)
                m_channels[i] = new int[ChannelSize];
        }

        public int[] Get(int channel) { return m_channels[channel]; }

        public int Get(int channel, int id) { return m_channels[channel][id]; }

        public void Set(int channel, int id, int value) { m_channels[channel][id] = value; }
    }
}
