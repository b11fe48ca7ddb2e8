/*
 * A driver target given as a range between a minimum and a maximum value.
 */
namespace TellaDor.Services
{
    public class RangeTargetValue : ITargetValue
    {
        public float MinValue { get; }
        public float MaxValue { get; }

        public RangeTargetValue(float minValue, float maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }
    }
}
