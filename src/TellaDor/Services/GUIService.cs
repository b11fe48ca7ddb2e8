using TellaDor.HUD;
using UnityEngine;

namespace TellaDor.Services
{
    /// <summary>
    /// The HUD screens of the scene.
    /// </summary>
    public class GUIService : IGUIService
    {
        /// <summary>
        /// Deactivates every object that carries a screen.
        /// </summary>
        public void HideAllScreens()
        {
            foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (behaviour is IHScreen)
                {
                    behaviour.gameObject.SetActive(false);
                }
            }
        }
    }
}
