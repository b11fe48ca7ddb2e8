namespace SMB_Adv.Services
{
    /// <summary>
    /// The scripts' output to the rig: handlebar feeling and platform position.
    /// </summary>
    public interface IOutputService : ISMBOutput
    {
        void StartFeelingOutput();
        void SendPlatformPosition(float pitch, float roll, float yaw, float accX, float accY, float accZ, float angAcc);
    }
}
