/*
 * Payload sent to infraction subscribers, naming which infraction occurred.
 */
namespace TellaDor.Services.Infraction
{
    public class InfractionEventData
    {
        public InfractionId Id { get; }

        public InfractionEventData(InfractionId id)
        {
            Id = id;
        }
    }
}
