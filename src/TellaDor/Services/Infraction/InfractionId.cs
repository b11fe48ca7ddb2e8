/*
 * Identifiers of the infractions the infraction service can report.
 */
namespace TellaDor.Services.Infraction
{
    public enum InfractionId
    {
        SecurityBelt
    }
}
