using System.Collections.Generic;

namespace TellaDor.Services
{
    /// <summary>
    /// Runs coroutines for an owner. A coroutine yields the time (see CoroutineUtils) at which it
    /// wants to go on; any earlier time means the next frame.
    /// </summary>
    public interface ICoroutineService
    {
        void StartCoroutine(object owner, IEnumerator<float> coroutine);
        void StopAllCoroutines(object owner);
    }
}
