/*
 * Static numeric helpers for shaping input: dead-zone removal, clamped linear range mapping, a
 * bias curve and an inclusive range test.
 */
using UnityEngine;

namespace SMB_Adv{
public static class Tools
{
    public static float ApplyDZ(float value, float dzValue)
    {
        //handling -0.0
        float abs = Mathf.Abs(value);
        float abssign = Mathf.Sign(value);
        // Values within ±dzValue, bounds included, become 0. Larger magnitudes go through
        // MathUtils.Scale over dzValue..1 to 0..1, and then get their sign back.
        if (abs <= dzValue)
            return 0.0f;
        else
            return (MathUtils.Scale(abs, dzValue, 1f, 0f, 1f) * abssign);
    }

    public static float Scale(float value, float min, float max, float a, float b)
    {
        // Maps min..max linearly onto a..b and clamps to a..b. For example, Scale(0.75, 0, 1, -1,
        // 1) = 2 × 0.75 − 1 = 0.5, while 1.2 clamps to 1.
        return Mathf.Clamp((((b - a) / (max - min)) * (value - min)) + a, a, b);
    }



    public static float Scale01(float value, float min, float max)
    {
        return Scale(value, min, max, 0f, 1f);
    }


    public static float ScaleMinus1To1(float value)
    {
        return Scale(value, 0f, 1f, -1f, 1f);
    }

    public static float BiasRaw(float x, float bias)
    {
        // Inputs at or below 0 give 0 and inputs at or above 1 give 1, so the bias tests below
        // only see x strictly between 0 and 1.
        if (x <= 0)
            return 0;
        else if (x >= 1)
            return 1;

        if (bias <= 0)
        {
            if (x >= 1)
                return 1;
            else
                return 0;
        }
        else if (bias >= 1)
        {
            if (x > 0)
                return 1;
            else
                return 0;
        }

        if (bias == 0.5f)
            return x;

        // Raising x to the power k bends the curve: bias 0.25 gives k ≈ 2, so an x of 0.5 maps to
        // 0.25.
        float k = Mathf.Log(bias) * -1.442695f;
        return Mathf.Pow(x, k);
    }


    public static bool IsBetween(float testValue, float bound1, float bound2)
    {
        // The bounds may be given in either order and both are inclusive, so IsBetween(3, 5, 1) is
        // true.
        if (bound1 > bound2)
        {
            return (testValue >= bound2) && (testValue <= bound1);
        }
        else
        {
            return (testValue >= bound1) && (testValue <= bound2);
        }
    }
}
}
