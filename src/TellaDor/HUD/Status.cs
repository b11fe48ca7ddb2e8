namespace TellaDor.HUD
{
    /// <summary>
    /// The interaction state of a VR/Leap interactable.
    /// </summary>
    public enum Status
    {
    }
}
