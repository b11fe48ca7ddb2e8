using UnityEngine;

namespace TellaDor.Services
{
    /// <summary>
    /// Finds the scene's spawn point with the given index; null when there is none.
    /// </summary>
    public class SpawnPointService : ISpawnPointService
    {
        public SpawnPointDescriptor GetSpawnPointByIndex(int index)
        {
            foreach (SpawnPointDescriptor spawnPoint in Object.FindObjectsOfType<SpawnPointDescriptor>())
            {
                if (spawnPoint.index == index)
                {
                    return spawnPoint;
                }
            }
            return null;
        }
    }
}
