/// <summary>
/// Math helpers shared by the vehicle scripts.
/// </summary>
public static class MathUtils
{
    /// <summary>
    /// Linearly maps value from [min, max] onto [a, b], without clamping.
    /// </summary>
    public static float Scale(float value, float min, float max, float a, float b)
    {
        return a + (value - min) * (b - a) / (max - min);
    }
}
