using UnityEngine;

namespace TellaDor.Services.TrainingManager
{
    /// <summary>
    /// The canvas of a circuit line edit panel.
    /// </summary>
    public class EditCircuitLinesCanvas : MonoBehaviour
    {
    }
}
