/// <summary>
/// Kinds of platform rumble.
/// </summary>
public enum RumbleType
{
}
