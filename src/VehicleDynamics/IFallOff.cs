using System;

namespace Belderio
{
    /// <summary>
    /// A vehicle part that can make the rider fall and get up again.
    /// </summary>
    public interface IFallOff
    {
        bool IsFallOff { get; }

        event Action OnFallOff;
        event Action OnGetUp;

        void FallOff();
        void GetUp();
    }
}
