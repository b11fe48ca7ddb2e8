/*
 * Declares the two lifecycle calls of a scene audio manager, Init and Finish.
 */
namespace TellaDor.Services.Audio
{
    public interface ISceneAudioManager
    {
        void Init();
        void Finish();
    }
}
