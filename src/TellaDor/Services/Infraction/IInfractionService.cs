using System;

namespace TellaDor.Services.Infraction
{
    public interface IInfractionService : IService
    {
        /// <summary>
        /// The handler hears every infraction committed from now on.
        /// </summary>
        void SubscribeAnyInfraction(Action<InfractionEventData> handler);

        void UnsubscribeAnyInfraction(Action<InfractionEventData> handler);
    }
}
