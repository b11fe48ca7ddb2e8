/*
 * Contract for publishing pedal-keyed driver targets to listeners of OnTargetChange.
 */
using System;

namespace TellaDor.Services
{
    public interface IDriverTargetService
    {
        event Action<DriverTargetService.TargetKey, ITargetValue> OnTargetChange;
        void SetTarget(DriverTargetService.TargetKey key, ITargetValue value);
    }
}
