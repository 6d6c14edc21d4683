/*
 * Maps a linear progress value, normally from 0 to 1, to an eased value, choosing the curve by
 * type and mode. Ease sends each mode to EaseIn, EaseOut or EaseInOut. Those pick a formula per
 * type and throw NotImplementedException for any type they do not handle.
 */
using UnityEngine;

public sealed class Easing 
{
	public float Ease(double linearStep, EaseType type, EaseMode mode)
    {
        switch (mode)
        {
            case EaseMode.In:
                return this.EaseIn(linearStep, type);
            case EaseMode.Out:
                return this.EaseOut(linearStep, type);
            case EaseMode.InOut:
            // Any mode other than In or Out falls through to InOut.
            default:
                return this.EaseInOut(linearStep, type);
        }
    }

    public float EaseIn(double linearStep, EaseType type)
    {
        switch (type)
        {
            // Instant returns 1 for every step, and Step returns 0 below 0.5 and 1 from 0.5 on, in
            // every mode.
            case EaseType.Instant:
                return 1.0f;
            case EaseType.Step:
                return (linearStep < 0.5) ? 0 : 1;
            case EaseType.Linear:
                return (float)linearStep;
            case EaseType.Quadratic:
                return this.PowerEaseIn(linearStep, 2);
            case EaseType.Cubic:
                return this.PowerEaseIn(linearStep, 3);
            case EaseType.Quartic:
                return this.PowerEaseIn(linearStep, 4);
            case EaseType.Quintic:
                return this.PowerEaseIn(linearStep, 5);
            case EaseType.Sine:
                return this.SineEaseIn(linearStep);
            default:
                throw new System.NotImplementedException();
        }
    }

    public float EaseOut(double linearStep, EaseType type)
    {
        switch (type)
        {
            case EaseType.Instant:
                return 1.0f;
            case EaseType.Step:
                return (linearStep < 0.5) ? 0 : 1;
            case EaseType.Linear:
                return (float)linearStep;
            case EaseType.Quadratic:
                return this.PowerEaseOut(linearStep, 2);
            case EaseType.Cubic:
                return this.PowerEaseOut(linearStep, 3);
            case EaseType.Quartic:
                return this.PowerEaseOut(linearStep, 4);
            case EaseType.Quintic:
                return this.PowerEaseOut(linearStep, 5);
            case EaseType.Sine:
                return this.SineEaseOut(linearStep);
            default:
                throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// Picks the type by half: below 0.5 it uses easeInType, otherwise easeOutType, and both are
    /// passed to the single-type EaseInOut.
    /// </summary>
    public float EaseInOut(double linearStep, EaseType easeInType, EaseType easeOutType)
    {
        return (linearStep < 0.5) ? this.EaseInOut(linearStep, easeInType) : this.EaseInOut(linearStep, easeOutType);
    }

    public float EaseInOut(double linearStep, EaseType type)
    {
        switch (type)
        {
            case EaseType.Instant:
                return 1.0f;
            case EaseType.Step:
                return (linearStep < 0.5) ? 0 : 1;
            case EaseType.Linear:
                return (float)linearStep;
            case EaseType.Quadratic:
                return this.PowerEaseInOut(linearStep, 2);
            case EaseType.Cubic:
                return this.PowerEaseInOut(linearStep, 3);
            case EaseType.Quartic:
                return this.PowerEaseInOut(linearStep, 4);
            case EaseType.Quintic:
                return this.PowerEaseInOut(linearStep, 5);
            case EaseType.Sine:
                return this.SineEaseInOut(linearStep);
            default:
                throw new System.NotImplementedException();
        }
    }

    /// <summary>
    /// s raised to the power: at s = 0.5, quadratic gives 0.25 and cubic gives 0.125.
    /// </summary>
    private float PowerEaseIn(double s, int power)
    {
        return (float)System.Math.Pow(s, power);
    }

    /// <summary>
    /// Mirrors PowerEaseIn around the end point. For odd powers it computes (s-1)^p + 1; for even
    /// powers it computes 1 - (s-1)^p, so the curve still rises to 1. For example, at s = 0.5,
    /// quadratic gives 0.75 and cubic gives 0.875.
    /// </summary>
    private float PowerEaseOut(double s, int power)
    {
        int sign = (power % 2 != 0) ? 1 : -1;
        return (float)(sign * (System.Math.Pow(s - 1, power) + sign));
    }

    private float PowerEaseInOut(double s, int power)
    {  
        // The input is doubled so each half gets its own curve. For example, s = 0.25 with power 2
        // becomes 0.5, and 0.5^2 / 2 gives 0.125.
        s *= 2;
        if (s < 1)
        {
            return (float)(this.PowerEaseIn(s, power) / 2);
        }
        else
        {
            // The second half is the mirrored curve, scaled into 0.5 to 1. For example, s = 0.75
            // with power 2 becomes 1.5, and -0.5 * (0.25 - 2) gives 0.875.
            int sign = (power % 2 != 0) ? 1 : -1;
            return (float)(sign / 2.0 * (System.Math.Pow(s - 2, power) + sign * 2));
        }
    }

    private float SineEaseIn(double s)
    {
        // This is a sine wave shifted down a quarter turn and lifted by 1, so it gives 0 at s = 0
        // and 1 at s = 1.
        return ((float)(System.Math.Sin((s * (Mathf.PI / 2)) - (Mathf.PI / 2))) + 1);
    }

    private float SineEaseOut(double s)
    {
        return ((float)(System.Math.Sin(s * (Mathf.PI / 2))));
    }

    private float SineEaseInOut(double s)
    {
        // Half a sine period scaled into 0 to 1, which gives 0.5 at s = 0.5.
        return ((float)(System.Math.Sin(s * Mathf.PI - (Mathf.PI / 2)) + 1) / 2.0f);
    }

    private float Ease(double linearStep, float acceleration, EaseType type)
    {
        // A positive acceleration uses EaseIn, a negative one EaseOut, and zero the linear step.
        // Then the linear step, the eased value and |acceleration| are passed to MathHelper.Lerp.
        var easedValue = (acceleration > 0) ? this.EaseIn(linearStep, type) : (acceleration < 0) ? this.EaseOut(linearStep, type) : (float)linearStep;
        return MathHelper.Lerp(linearStep, easedValue, System.Math.Abs(acceleration));
    }
}
