using UnityEngine;

namespace TrainingManager
{
    /// <summary>
    /// The prefabs a training-manager scene instantiates.
    /// </summary>
    public class TrainingManagerScenePrefabs : MonoBehaviour
    {
    }
}
