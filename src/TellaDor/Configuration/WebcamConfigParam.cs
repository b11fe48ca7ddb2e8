namespace TellaDor.Configuration
{
    /// <summary>
    /// The webcam device to use for one remote serial number.
    /// </summary>
    public class WebcamConfigParam
    {
        public string ID;
        public string DeviceName;
    }
}
