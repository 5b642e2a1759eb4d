/*
 * Maps a progress value t, normally from 0 to 1, onto eased progress for animations. Interpolation
 * picks one of the stateless easing functions by EaseType. In-out variants run the in curve on the
 * first half and the out curve on the second, each squeezed into half the output range. Back and
 * Elastic overshoot the range, and Expo ends near but not exactly at 0 and 1.
 */
using UnityEngine;

public static class Tweener
{
    public enum EaseType
    {
        Linear,
        EaseInQuad,
        EaseOutQuad,
        EaseInOutQuad,
        EaseInCubic,
        EaseOutCubic,
        EaseInOutCubic,
        EaseInQuart,
        EaseOutQuart,
        EaseInOutQuart,
        EaseInQuint,
        EaseOutQuint,
        EaseInOutQuint,
        EaseInSine,
        EaseOutSine,
        EaseInOutSine,
        EaseInExpo,
        EaseOutExpo,
        EaseInOutExpo,
        EaseInCirc,
        EaseOutCirc,
        EaseInOutCirc,
        EaseInBounce,
        EaseOutBounce,
        EaseInOutBounce,
        EaseInElastic,
        EaseOutElastic,
        EaseInOutElastic,
        EaseInBack,
        EaseOutBack,
        EaseInOutBack,
        EaseInOutSpecial,
    }

    public static EaseType MyEaseType { get; set; }

    public static float Interpolation(float t, EaseType easeType)
    {
        // Linear has no case, so it and any unlisted value return t unchanged.
        switch (easeType)
        {
            case EaseType.EaseInQuad: t = EaseInQuad(t); break;
            case EaseType.EaseOutQuad: t = EaseOutQuad(t); break;
            case EaseType.EaseInOutQuad: t = EaseInOutQuad(t); break;
            case EaseType.EaseInCubic: t = EaseInCubic(t); break;
            case EaseType.EaseOutCubic: t = EaseOutCubic(t); break;
            case EaseType.EaseInOutCubic: t = EaseInOutCubic(t); break;
            case EaseType.EaseInQuart: t = EaseInQuart(t); break;
            case EaseType.EaseOutQuart: t = EaseOutQuart(t); break;
            case EaseType.EaseInOutQuart: t = EaseInOutQuart(t); break;
            case EaseType.EaseInQuint: t = EaseInQuint(t); break;
            case EaseType.EaseOutQuint: t = EaseOutQuint(t); break;
            case EaseType.EaseInOutQuint: t = EaseInOutQuint(t); break;
            case EaseType.EaseInSine: t = EaseInSine(t); break;
            case EaseType.EaseOutSine: t = EaseOutSine(t); break;
            case EaseType.EaseInOutSine: t = EaseInOutSine(t); break;
            case EaseType.EaseInExpo: t = EaseInExpo(t); break;
            case EaseType.EaseOutExpo: t = EaseOutExpo(t); break;
            case EaseType.EaseInOutExpo: t = EaseInOutExpo(t); break;
            case EaseType.EaseInCirc: t = EaseInCirc(t); break;
            case EaseType.EaseOutCirc: t = EaseOutCirc(t); break;
            case EaseType.EaseInOutCirc: t = EaseInOutCirc(t); break;
            case EaseType.EaseInBounce: t = EaseInBounce(t); break;
            case EaseType.EaseOutBounce: t = EaseOutBounce(t); break;
            case EaseType.EaseInOutBounce: t = EaseInOutBounce(t); break;
            case EaseType.EaseInElastic: t = EaseInElastic(t); break;
            case EaseType.EaseOutElastic: t = EaseOutElastic(t); break;
            case EaseType.EaseInOutElastic: t = EaseInOutElastic(t); break;
            case EaseType.EaseInBack: t = EaseInBack(t); break;
            case EaseType.EaseOutBack: t = EaseOutBack(t); break;
            case EaseType.EaseInOutBack: t = EaseInOutBack(t); break;
            case EaseType.EaseInOutSpecial: t = EaseInOutSpecial(t); break;
        }

        return t;
    }

    public static float EaseInQuad(float t)
    {
        return t * t;
    }


    public static float EaseOutQuad(float t)
    {
        // Example: t = 0.5 gives 0.5 × 1.5 = 0.75.
        return t * (2 - t);
    }

    public static float EaseInOutQuad(float t)
    {
        // Both halves meet at t = 0.5 with value 0.5; t = 0.75 gives −1 + 2.5 × 0.75 = 0.875.
        return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
    }

    public static float EaseInCubic(float t)
    {
        return t * t * t;
    }

    public static float EaseOutCubic(float t)
    {
        // Shifting by one turns the in-cubic upside down: t = 0.5 gives p = −0.5, and −0.125 + 1 =
        // 0.875.
        float p = t - 1f;

        return p * p * p + 1;
    }

    public static float EaseInOutCubic(float t)
    {
        // Second half: t = 0.75 gives (−0.25)(−0.5)(−0.5) + 1 = 0.9375.
        return t < 0.5f ? 4 * t * t * t : (t - 1f) * (2 * t - 2) * (2 * t - 2) + 1f;
    }

    public static float EaseInQuart(float t)
    {
        return t * t * t * t;
    }

    public static float EaseOutQuart(float t)
    {
        float p = t - 1f;

        return 1 - p * p * p * p;
    }

    public static float EaseInOutQuart(float t)
    {
        if (t < 0.5f)
        {
            return 8f * t * t * t * t;
        }
        else
        {
            // t = 0.75 gives p = −0.25, so 1 − 8 × 0.0039 ≈ 0.969.
            float p = t - 1f;
            return 1f - 8f * p * p * p * p;
        }
    }

    public static float EaseInQuint(float t)
    {
        return t * t * t * t * t;
    }

    public static float EaseOutQuint(float t)
    {
        float p = t - 1f;

        return 1 + p * p * p * p * p;
    }

    public static float EaseInOutQuint(float t)
    {
        if (t < 0.5f)
        {
            return 16f * t * t * t * t * t;
        }
        else
        {
            float p = t - 1f;
            return 1f + 16 * p * p * p * p * p;
        }
    }


    public static float EaseInSine(float t)
    {
        // A sine shifted by a quarter turn: t = 0 gives sin(−π/2) + 1 = 0, and t = 1 gives 1.
        return Mathf.Sin((t - 1f) * Mathf.PI * 0.5f) + 1;
    }

    public static float EaseOutSine(float t)
    {
        return Mathf.Sin(t * Mathf.PI * 0.5f);
    }

    public static float EaseInOutSine(float t)
    {
        if (t <= 0.5)
        {
            t *= 2;
            t = EaseInSine(t);
            return t * 0.5f;
        }
        t = (t - 0.5f) * 2;
        t = EaseOutSine(t);
        return t * 0.5f + 0.5f;
    }

    public static float EaseInExpo(float t)
    {
        // The endpoints are not exact: t = 0 gives 2^−10 − 0.001 ≈ −0.00002, and t = 1 gives
        // 0.999.
        return Mathf.Pow(2, 10 * (t - 1)) - 0.001f;
    }

    public static float EaseOutExpo(float t)
    {
        // The 1.001 factor lifts the end, so t = 1 gives about 1.00002 instead of 1, while t = 0
        // gives 0.
        return 1.001f * (-Mathf.Pow(2, -10 * t) + 1);
    }

    public static float EaseInOutExpo(float t)
    {
        if (t <= 0.5f)
        {
            t *= 2;
            t = EaseInExpo(t);
            return t * 0.5f;
        }
        t = (t - 0.5f) * 2;
        t = EaseOutExpo(t);
        return t * 0.5f + 0.5f;
    }

    public static float EaseInCirc(float t)
    {
        // Mathf.Sqrt of a negative number yields NaN, so t must stay between −1 and 1.
        t = Mathf.Sqrt(1f - (t * t)) * -1;
        return t + 1;
    }

    public static float EaseOutCirc(float t)
    {
        t -= 1;
        // The same range rule holds after the shift, so t must lie between 0 and 2.
        t = Mathf.Sqrt(1f - t * t);
        return t;
    }

    public static float EaseInOutCirc(float t)
    {
        if (t <= 0.5f)
        {
            t *= 2f;
            t = EaseInCirc(t);
            return t * 0.5f;
        }
        t = (t - 0.5f) * 2;
        t = EaseOutCirc(t);
        return t * 0.5f + 0.5f;
    }

    /// <summary>
    /// Mirrors the out-bounce: applies that curve to 1 − t and returns 1 minus the result.
    /// </summary>
    public static float EaseInBounce(float t)
    {
        t = 1 - t;
        if (t < 4.0f / 11.0f)
        {
            t = (7.5625f * t * t);
        }
        else if (t < (8.0 / 11.0))
        {
            t -= (6.0f / 11.0f);
            t = (7.5625f * t * t + .75f);
        }
        else if (t < (10.0 / 11.0))
        {
            t -= (9.0f / 11.0f);
            t = (7.5625f * t * t + 15f / 16f);

        }
        else
        {
            t -= (21.0f / 22.0f);
            t = (7.5625f * t * t + 63f / 64f);
        }
        return 1 - t;
    }

    public static float EaseOutBounce(float t)
    {
        // Four parabolic arcs join at 4/11, 8/11 and 10/11. Because 7.5625 is (11/4)², the first
        // arc reaches exactly 1 at t = 4/11. Each later arc dips only to 0.75, 15/16 or 63/64 at
        // its centre and returns to 1 at its edges.
        if (t < 4f / 11.0f)
        {
            t = (7.5625f * t * t);
        }
        else if (t < (8.0f / 11.0f))
        {
            t -= (6.0f / 11.0f);
            t = (7.5625f * t * t + .75f);
        }
        else if (t < (10.0 / 11.0))
        {
            t -= (9f / 11.0f);
            t = (7.5625f * t * t + 15.0f / 16.0f);
        }
        else
        {
            t -= (21.0f / 22.0f);
            t = (7.5625f * t * t + 63.0f / 64.0f);
        }
        return t;
    }

    public static float EaseInOutBounce(float t)
    {
        if (t <= 0.5f)
        {
            t *= 2f;
            t = EaseInBounce(t);
            return t * 0.5f;
        }
        t = (t - 0.5f) * 2f;
        t = EaseOutBounce(t);
        return t * 0.5f + 0.5f;
    }

    public static float EaseInElastic(float t)
    {
        // A decaying sine with period 0.3. The 0.3/4 phase shift makes t = 1 give −sin(−π/2) = 1,
        // while t = 0 gives about −0.0005 instead of 0.
        t = -1.0f * Mathf.Pow(2.0f, 10.0f * (t - 1.0f)) * Mathf.Sin((t - 1.0f - (0.3f / 4.0f)) * (2.0f * Mathf.PI) / 0.3f);
        return t;
    }

    public static float EaseOutElastic(float t)
    {
        // Mirror of the in-elastic: t = 0 gives sin(−π/2) + 1 = 0, and t = 1 gives about 1.0005.
        t = 1 * Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.3f / 4) * (2f * Mathf.PI) / 0.3f) + 1;
        return t;
    }

    public static float EaseInOutElastic(float t)
    {
        if (t <= 0.5f)
        {
            t *= 2f;
            t = EaseInElastic(t);
            return t * 0.5f;
        }
        t = (t - 0.5f) * 2;
        t = EaseOutElastic(t);
        return t * 0.5f + 0.5f;
    }

    public static float EaseInBack(float t)
    {
        // 1.7016 sets the overshoot depth: t = 0.5 gives 0.25 × (1.3508 − 1.7016) ≈ −0.088, below
        // zero, before rising to 1 at t = 1.
        t = t * t * (2.7016f * t - 1.7016f);
        return t;
    }

    public static float EaseOutBack(float t)
    {
        t = ((t - 1f) * (t - 1f) * (2.7016f * (t - 1f) + 1.7016f) + 1f);
        return t;
    }

    public static float EaseInOutBack(float t)
    {
        // Inlines the in-back and out-back formulas instead of calling them, with the same halving
        // as the other in-out curves.
        if (t <= 0.5f)
        {
            t = t * 2f;
            t = (t * t * (2.7016f * t - 1.7016f));
            return t / 2;
        }
        t = (t - .5f) * 2;
        t = ((t - 1) * (t - 1) * (2.7016f * (t - 1) + 1.7016f) + 1f);
        return t / 2f + .5f;
    }

    public static float EaseInOutSpecial(float t)
    {
        // The quintic 6t⁵ − 15t⁴ + 10t³ has zero slope and zero curvature at both ends; t = 0.5
        // gives 0.125 × 4 = 0.5.
        t = t * t * t * (t * (6.0f * t - 15.0f) + 10.0f);
        return t;
    }
}
