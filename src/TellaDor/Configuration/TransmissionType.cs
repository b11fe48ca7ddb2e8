/*
 * Declares TransmissionType, an enum with no named values at all.
 */
namespace TellaDor.Configuration
{
    public enum TransmissionType
    {
    }
}
