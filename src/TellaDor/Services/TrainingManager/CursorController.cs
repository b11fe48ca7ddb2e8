using UnityEngine;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// The cursor image that shows while something is loading.
    /// </summary>
    public class CursorController : MonoBehaviour
    {
        public void loading()
        {
            gameObject.SetActive(true);
        }

        public void loaded()
        {
            gameObject.SetActive(false);
        }
    }
}
