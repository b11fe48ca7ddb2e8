using UnityEngine;

namespace TellaDor.Services
{
    public static class CoroutineUtils
    {
        /// <summary>
        /// The value to yield from a coroutine to wait the given seconds.
        /// </summary>
        public static float WaitForSeconds(float seconds)
        {
            return Time.time + seconds;
        }
    }
}
