// Stand-in for GoKit (prime31): the ease types and their curves (the usual textbook easing formulas).
// Every curve gives exactly 0 at t = 0 and exactly 1 at t = 1.
using System;

public enum GoEaseType
{
    Linear,
    CubicIn,
    ElasticIn, ElasticOut,
    BackIn, BackOut,
    BounceInOut
}

internal static class GoEase
{
    const double Back = 1.70158;               // overshoot of the Back curves
    const double ElasticPeriod = 2 * Math.PI / 3;

    /// Eased progress for time progress t in [0,1].
    internal static float Evaluate(GoEaseType ease, float t)
    {
        if (t <= 0f) return 0f;
        if (t >= 1f) return 1f;
        return (float)Curve(ease, t);
    }

    static double Curve(GoEaseType ease, double t)
    {
        switch (ease)
        {
            case GoEaseType.CubicIn: return Math.Pow(t, 3);

            // Elastic: a decaying sine wobble that settles on the end (Out) or winds up from the start (In).
            case GoEaseType.ElasticIn: return -Math.Pow(2, 10 * t - 10) * Math.Sin((10 * t - 10.75) * ElasticPeriod);
            case GoEaseType.ElasticOut: return Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * ElasticPeriod) + 1;

            // Back: goes a little past the start (In) or past the end (Out) before arriving.
            case GoEaseType.BackIn: return (Back + 1) * t * t * t - Back * t * t;
            case GoEaseType.BackOut:
            {
                double u = t - 1;
                return 1 + (Back + 1) * u * u * u + Back * u * u;
            }

            case GoEaseType.BounceInOut:
                return t < 0.5 ? (1 - BounceOut(1 - 2 * t)) / 2 : (1 + BounceOut(2 * t - 1)) / 2;

            default: return t; // Linear
        }
    }

    // Four falling arcs, each bounce lower than the one before.
    static double BounceOut(double t)
    {
        const double k = 7.5625, d = 2.75;
        if (t < 1 / d) return k * t * t;
        if (t < 2 / d) { t -= 1.5 / d; return k * t * t + 0.75; }
        if (t < 2.5 / d) { t -= 2.25 / d; return k * t * t + 0.9375; }
        t -= 2.625 / d;
        return k * t * t + 0.984375;
    }
}
