using TellaDor.Services.Audio.Managers;

namespace TellaDor.Services.Audio
{
    public interface ISceneAudioService : ISceneService
    {
        /// <summary>
        /// Adds a manager; once the managers are initialised a new one is initialised at once.
        /// </summary>
        void RegisterManager(BaseAudioManager manager);
    }
}
