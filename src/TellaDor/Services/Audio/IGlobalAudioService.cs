/*
 * Declares the program-wide sound calls: playing an event on a GameObject returns a PlayingAudioId
 * that is later passed to StopEvent, and states, switches, values and auxiliary sends are set
 * either globally or per GameObject. Implementations are also disposable.
 */
using UnityEngine;

namespace TellaDor.Services.Audio
{
    /// <summary>
    /// Plays sounds through the sound engine for the whole program.
    /// </summary>
    public interface IGlobalAudioService : IGlobalService, System.IDisposable
    {
        bool IsBankLoaded();
        PlayingAudioId PlayEvent(AudioID audio, GameObject obj);
        void StopEvent(PlayingAudioId id);
        void StopAll();
        void SetState(AudioGroupID state);
        void SetSwitch(AudioGroupID state, GameObject go);
        void SetValue(AudioID variable, float value);
        void SetValue(AudioID variable, float value, GameObject go);
        void SetAuxiliarySend(AudioGroupID auxiliary, float setValue, GameObject go);
    }
}
