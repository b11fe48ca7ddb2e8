/*
 * Drives dashboard needles with coroutines: each registered needle gets an endless loop that reads
 * its value through a callback every step, maps it to an angle and eases the pivot toward that
 * angle. Values come from the data bus or from telemetry, depending on which constructor was used,
 * and the other source always reads as 0. Close stops every coroutine started under this handler,
 * which is the only way a registered loop ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TellaDor.HUD;
using TellaDor.Services.Telemetry;
using UnityEngine;

namespace TellaDor.Services.MVC
{
    /// <summary>
    /// Moves dashboard needles: a value between the needle's MinValue and MaxValue maps linearly
    /// onto its rotation range, and the needle eases toward it each frame at NeedleVelocity.
    /// </summary>
    public class NeedleHandler
    {
        /// <summary>
        /// Only one of _databus and _telemetry is set, by the matching constructor; the other stays
        /// null.
        /// </summary>
        private readonly IDataBusService _databus;
        private readonly ITelemetryService _telemetry;
        private readonly ICoroutineService _coroutineService;

        public float NeedleVelocity { get; set; }

        public NeedleHandler(float needleVelocity, IDataBusService databus, ICoroutineService coroutineService)
        {
            NeedleVelocity = needleVelocity;
            _databus = databus;
            _coroutineService = coroutineService;
        }

        public NeedleHandler(float needleVelocity, ITelemetryService telemetry, ICoroutineService coroutineService)
        {
            NeedleVelocity = needleVelocity;
            _telemetry = telemetry;
            _coroutineService = coroutineService;
        }

        public void RegisterNeedle(AbstractHComponentDescriptor.Needle needle, Func<float> needleValue)
        {
            _coroutineService.StartCoroutine(this, Rotate(needle, needleValue));
        }

        public void RegisterNeedleInBounds(AbstractHComponentDescriptor.Needle needle, Func<float> needleValue)
        {
            // Clamping uses the smaller and the larger of MinValue and MaxValue, so a needle whose
            // range runs downward is bounded too; e.g. with range 0 to 8000, a reading of 9000
            // becomes 8000.
            _coroutineService.StartCoroutine(this, Rotate(needle,
                () => Mathf.Clamp(needleValue(), Mathf.Min(needle.MinValue, needle.MaxValue), Mathf.Max(needle.MinValue, needle.MaxValue))));
        }

        /// <summary>
        /// The float on the bus under the key, or 0.
        /// </summary>
        public float NeedleValueFor(DataBusKey id)
        {
            // A missing key or a null value gives 0; Convert.ToSingle takes any convertible value
            // such as int or double, and throws when the value cannot be converted.
            if (_databus != null && _databus.TryRead(id, out DataBusObject data) && data.Value != null)
            {
                return Convert.ToSingle(data.Value);
            }
            return 0f;
        }

        public float NeedleValueFor(TelemetryId id)
        {
            // Gives 0 when this handler was built with the data bus or when telemetry has no value
            // for the id.
            if (_telemetry != null && _telemetry.TryGetValue(id, out float value))
            {
                return value;
            }
            return 0f;
        }

        public void SetRotation(Transform pivot, float rotation)
        {
            pivot.localRotation = Quaternion.Euler(0f, 0f, rotation);
        }

        public float CalculateRotation(AbstractHComponentDescriptor.Needle needle, float value)
        {
            // Equal bounds would divide by zero, so the minimum angle is returned.
            if (needle.MaxValue == needle.MinValue)
            {
                return needle.MinValueRotation;
            }
            // t is the value's fraction of the range and is not clamped, so readings outside the
            // range turn past the end angles; e.g. MinValue 0, MaxValue 200, rotations 120 and
            // -120, value 50: t is 0.25 and the angle is 120 + 0.25 × -240 = 60.
            float t = (value - needle.MinValue) / (needle.MaxValue - needle.MinValue);
            return needle.MinValueRotation + t * (needle.MaxValueRotation - needle.MinValueRotation);
        }

        public float CalculateNeedleValue(AbstractHComponentDescriptor.Needle needle, Func<float> value)
        {
            return CalculateRotation(needle, value());
        }

        /// <summary>
        /// The same angle within -180..180 degrees.
        /// </summary>
        public float KeepAngleInBounds(float currentValue)
        {
            // C# % keeps the dividend's sign, so -400 gives -40 and 540 gives 180, which is kept
            // because only angles above 180 wrap; 190 becomes -170 and -180 becomes 180.
            float angle = currentValue % 360f;
            if (angle > 180f)
            {
                angle -= 360f;
            }
            else if (angle <= -180f)
            {
                angle += 360f;
            }
            return angle;
        }

        public IEnumerator SmoothRotation(AbstractHComponentDescriptor.Needle needle, Func<float> needleValue)
        {
            // Returns a fresh rotation loop without starting it; the caller decides how to run it.
            return Rotate(needle, needleValue);
        }

        public void Close()
        {
            _coroutineService.StopAllCoroutines(this);
        }

        private IEnumerator<float> Rotate(AbstractHComponentDescriptor.Needle needle, Func<float> needleValue)
        {
            // Every loop starts at the minimum-value angle, so a newly registered needle sweeps
            // from its rest position to the first reading.
            float current = needle.MinValueRotation;
            while (true)
            {
                float target = CalculateNeedleValue(needle, needleValue);
                // The lerp factor is clamped to 0..1, so a long frame or a high NeedleVelocity
                // lands on the target instead of passing it; e.g. velocity 5 at 0.02 s per frame
                // closes 10% of the remaining gap each step. NeedleVelocity is read on every step,
                // so changes reach loops already running.
                current = Mathf.Lerp(current, target, Mathf.Clamp01(Time.deltaTime * NeedleVelocity));
                // A needle without a pivot still reads its value every step but turns nothing.
                if (needle.Pivot != null)
                {
                    SetRotation(needle.Pivot, current);
                }
                yield return 0f;
            }
        }
    }
}
