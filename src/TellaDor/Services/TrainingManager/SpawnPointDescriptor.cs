using UnityEngine;

namespace TellaDor.Services
{
    /// <summary>
    /// A numbered spawn point of the scene; the vehicle spawns at its position.
    /// </summary>
    public class SpawnPointDescriptor : MonoBehaviour
    {
        public int index;

        public Vector3 CalculatedSpawnPoint
        {
            get { return transform.position; }
        }
    }
}
