// Stand-in for GoKit (prime31): the ease types and their curves (the usual textbook easing formulas).
// Every curve gives exactly 0 at t = 0 and exactly 1 at t = 1.
using System;

public enum GoEaseType
{
    Linear,
    SineIn, SineOut, SineInOut,
    QuadIn, QuadOut, QuadInOut,
    CubicIn, CubicOut, CubicInOut,
    QuartIn, QuartOut, QuartInOut,
    QuintIn, QuintOut, QuintInOut,
    ExpoIn, ExpoOut, ExpoInOut,
    CircIn, CircOut, CircInOut,
    ElasticIn, ElasticOut, ElasticInOut,
    BackIn, BackOut, BackInOut,
    BounceIn, BounceOut, BounceInOut
}

internal static class GoEase
{
    const double Back = 1.70158;               // overshoot of the Back curves
    const double BackInOutS = Back * 1.525;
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
            case GoEaseType.SineIn: return 1 - Math.Cos(t * Math.PI / 2);
            case GoEaseType.SineOut: return Math.Sin(t * Math.PI / 2);
            case GoEaseType.SineInOut: return (1 - Math.Cos(Math.PI * t)) / 2;

            case GoEaseType.QuadIn: return PowIn(t, 2);
            case GoEaseType.QuadOut: return PowOut(t, 2);
            case GoEaseType.QuadInOut: return PowInOut(t, 2);
            case GoEaseType.CubicIn: return PowIn(t, 3);
            case GoEaseType.CubicOut: return PowOut(t, 3);
            case GoEaseType.CubicInOut: return PowInOut(t, 3);
            case GoEaseType.QuartIn: return PowIn(t, 4);
            case GoEaseType.QuartOut: return PowOut(t, 4);
            case GoEaseType.QuartInOut: return PowInOut(t, 4);
            case GoEaseType.QuintIn: return PowIn(t, 5);
            case GoEaseType.QuintOut: return PowOut(t, 5);
            case GoEaseType.QuintInOut: return PowInOut(t, 5);

            case GoEaseType.ExpoIn: return Math.Pow(2, 10 * t - 10);
            case GoEaseType.ExpoOut: return 1 - Math.Pow(2, -10 * t);
            case GoEaseType.ExpoInOut:
                return t < 0.5 ? Math.Pow(2, 20 * t - 10) / 2 : (2 - Math.Pow(2, -20 * t + 10)) / 2;

            case GoEaseType.CircIn: return 1 - Math.Sqrt(1 - t * t);
            case GoEaseType.CircOut: return Math.Sqrt(1 - (t - 1) * (t - 1));
            case GoEaseType.CircInOut:
                return t < 0.5
                    ? (1 - Math.Sqrt(1 - 4 * t * t)) / 2
                    : (Math.Sqrt(1 - Math.Pow(-2 * t + 2, 2)) + 1) / 2;

            // Elastic: a decaying sine wobble that settles on the end (Out) or winds up from the start (In).
            case GoEaseType.ElasticIn: return -Math.Pow(2, 10 * t - 10) * Math.Sin((10 * t - 10.75) * ElasticPeriod);
            case GoEaseType.ElasticOut: return Math.Pow(2, -10 * t) * Math.Sin((10 * t - 0.75) * ElasticPeriod) + 1;
            case GoEaseType.ElasticInOut:
                return t < 0.5
                    ? (1 - Curve(GoEaseType.ElasticOut, 1 - 2 * t)) / 2
                    : (1 + Curve(GoEaseType.ElasticOut, 2 * t - 1)) / 2;

            // Back: goes a little past the start (In) or past the end (Out) before arriving.
            case GoEaseType.BackIn: return (Back + 1) * t * t * t - Back * t * t;
            case GoEaseType.BackOut:
            {
                double u = t - 1;
                return 1 + (Back + 1) * u * u * u + Back * u * u;
            }
            case GoEaseType.BackInOut:
            {
                double u = 2 * t;
                return t < 0.5
                    ? u * u * ((BackInOutS + 1) * u - BackInOutS) / 2
                    : ((u - 2) * (u - 2) * ((BackInOutS + 1) * (u - 2) + BackInOutS) + 2) / 2;
            }

            case GoEaseType.BounceIn: return 1 - BounceOut(1 - t);
            case GoEaseType.BounceOut: return BounceOut(t);
            case GoEaseType.BounceInOut:
                return t < 0.5 ? (1 - BounceOut(1 - 2 * t)) / 2 : (1 + BounceOut(2 * t - 1)) / 2;

            default: return t; // Linear
        }
    }

    static double PowIn(double t, int n) => Math.Pow(t, n);
    static double PowOut(double t, int n) => 1 - Math.Pow(1 - t, n);
    static double PowInOut(double t, int n) =>
        t < 0.5 ? Math.Pow(2, n - 1) * Math.Pow(t, n) : 1 - Math.Pow(-2 * t + 2, n) / 2;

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
