namespace Belderio
{
    /// <summary>
    /// A vehicle part that can make the rider fall and get up again.
    /// </summary>
    public interface IFallOff
    {
    }
}
