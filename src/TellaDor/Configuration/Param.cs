namespace TellaDor.Configuration
{
    /// <summary>
    /// One configuration or exercise parameter.
    /// </summary>
    public class Param
    {
    }
}
