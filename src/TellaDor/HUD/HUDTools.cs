using UnityEngine;

namespace TellaDor.HUD
{
    public static class HUDTools
    {
        /// <summary>
        /// Switches the object only when its own state differs.
        /// </summary>
        public static void SetActive(GameObject gameObject, bool active)
        {
            if (gameObject.activeSelf != active)
            {
                gameObject.SetActive(active);
            }
        }
    }
}
