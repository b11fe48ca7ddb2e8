using UnityEngine;

namespace TrainingManager
{
    /// <summary>
    /// Base of the steps a training-manager exercise is made of.
    /// </summary>
    public abstract class BaseTrainingManagerStep : MonoBehaviour
    {
    }
}
