using System;

namespace TellaDor.Services.Locutions
{
    /// <summary>
    /// Speaks the simulator's locutions and reports when speech starts and ends.
    /// </summary>
    public interface IGlobalLocutionService : IService
    {
        event Action OnSpeakStarted;
        event Action OnSpeakCompleted;
    }
}
