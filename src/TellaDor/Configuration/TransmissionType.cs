namespace TellaDor.Configuration
{
    public enum TransmissionType
    {
        Manual,
        Automatic
    }
}
