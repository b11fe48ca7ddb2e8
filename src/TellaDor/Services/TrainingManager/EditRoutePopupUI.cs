using UnityEngine;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// The popup holding the route edit panel; closing hides it for reuse.
    /// </summary>
    public class EditRoutePopupUI : MonoBehaviour
    {
        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
