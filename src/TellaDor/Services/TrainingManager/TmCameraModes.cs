/*
 * Camera modes; Mode2D makes the editor camera orthographic.
 */
namespace TellaDor.Services.TrainingManager
{
    public enum TmCameraModes
    {
        Mode2D
    }
}
