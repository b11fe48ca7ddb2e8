using System;
using UnityEngine;

namespace TellaDor.Services.Locutions
{
    /// <summary>
    /// Speaks a locution through the sound engine: speech starts when its event is posted and is
    /// complete when the engine reports the end of that event.
    /// </summary>
    public class GlobalLocutionService : IGlobalLocutionService
    {
        public bool IsServiceReady => true;
        public event ServiceReady OnServiceReady;
        public event Action OnSpeakStarted;
        public event Action OnSpeakCompleted;

        public uint Speak(string locution, GameObject source)
        {
            OnSpeakStarted?.Invoke();
            return AkSoundEngine.PostEvent(locution, source, (uint)AkCallbackType.AK_EndOfEvent, OnLocutionEnd, null);
        }

        private void OnLocutionEnd(object cookie, AkCallbackType type, AkCallbackInfo info)
        {
            OnSpeakCompleted?.Invoke();
        }
    }
}
