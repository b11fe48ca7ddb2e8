using UnityEngine;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// The canvas of a free route edit panel.
    /// </summary>
    public class EditFreeRoutesCanvas : MonoBehaviour
    {
    }
}
