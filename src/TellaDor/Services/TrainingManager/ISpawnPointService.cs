/*
 * Finds a spawn point by index; SpawnPointService returns null when none matches.
 */
namespace TellaDor.Services
{
    public interface ISpawnPointService
    {
        SpawnPointDescriptor GetSpawnPointByIndex(int index);
    }
}
