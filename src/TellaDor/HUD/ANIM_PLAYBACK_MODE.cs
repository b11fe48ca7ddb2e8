/*
 * Declares ANIM_PLAYBACK_MODE, an enum with no named values at all.
 */
namespace TellaDor.HUD
{
    public enum ANIM_PLAYBACK_MODE
    {
    }
}
