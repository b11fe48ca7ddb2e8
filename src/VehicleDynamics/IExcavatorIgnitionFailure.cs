namespace VehicleDynamics
{
    public interface IExcavatorIgnitionFailure
    {
        bool IsFailing { get; }

        void SetIgnitionFailure(ExcavatorIgnitionFailure.Cause cause, bool failing, float value = 0f);
    }
}
