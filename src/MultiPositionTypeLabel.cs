/// <summary>
/// Three label modes, simple, large and multi-position, numbered 0 to 2.
/// </summary>
public enum MultiPositionTypeLabel
{
    Simple_Mode,
    Large_Mode,
    MultiPosition_Mode
}
