/// <summary>
/// Lists the effect choices: pulsing, fading, or none at all.
/// </summary>
public enum ItemEffect { Pulsing, Fade, None }
