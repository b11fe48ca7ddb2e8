namespace TellaDor.Services
{
    /// <summary>
    /// The camera service of the editor scene.
    /// </summary>
    public interface IAWSCameraService
    {
    }
}
