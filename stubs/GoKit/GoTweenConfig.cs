// Stand-in for GoKit (prime31): the tween configuration and the animated Transform properties,
// written from the game's callers. A relative tween (isRelative: true) is not modelled: the game never asks for one.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
    internal readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();
    internal GoEaseType easeType = GoEaseType.Linear;
    internal float delay;
    internal int iterations = 1;
    internal GoLoopType loopType = GoLoopType.RestartFromBeginning;

    /// Moves the world position to endValue.
    public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(new GoVectorProperty(GoChannel.Position, endValue));
        return this;
    }

    /// Scales localScale to (endValue, endValue, endValue). Scale is always local.
    public GoTweenConfig scale(float endValue, bool isRelative = false) => scale(new Vector3(endValue, endValue, endValue), isRelative);

    public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(new GoVectorProperty(GoChannel.Scale, endValue));
        return this;
    }

    /// Turns to the world euler angles endValue,
    /// interpolating the angles themselves (so 0 → 360 is a full turn).
    public GoTweenConfig rotation(Vector3 endValue, bool isRelative = false)
    {
        properties.Add(new GoVectorProperty(GoChannel.Eulers, endValue));
        return this;
    }

    /// Shakes position, scale or euler angles by up to ±amount (fading out over the tween); every
    /// frameMod-th frame draws a new offset; at the end the property is back where it started.
    public GoTweenConfig shake(Vector3 shakeMagnitude, GoShakeType shakeType = GoShakeType.Position, int frameMod = 1, bool useLocalProperties = false)
    {
        GoChannel channel;
        switch (shakeType)
        {
            // GoShakeType.Scale falls to the default here and shakes position; GoKit shakes the
            // scale.
            case GoShakeType.Eulers: channel = useLocalProperties ? GoChannel.LocalEulers : GoChannel.Eulers; break;
            default: channel = useLocalProperties ? GoChannel.LocalPosition : GoChannel.Position; break;
        }
        properties.Add(new GoShakeProperty(channel, shakeMagnitude, frameMod));
        return this;
    }

    public GoTweenConfig setEaseType(GoEaseType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    /// Seconds to wait (scaled time) before the tween starts; once, not per loop.
    public GoTweenConfig setDelay(float seconds)
    {
        delay = seconds;
        return this;
    }

    /// How many rounds to play (-1 = forever), and how each round after the first starts.
    public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
    {
        this.iterations = iterations;
        this.loopType = loopType;
        return this;
    }
}

internal enum GoChannel { Position, LocalPosition, Scale, Eulers, LocalEulers }

/// One animated property of a Transform. Each tween works on its own copy.
internal abstract class GoTweenProperty
{
    protected readonly GoChannel channel;

    protected GoTweenProperty(GoChannel channel) { this.channel = channel; }

    internal GoTweenProperty Copy() => (GoTweenProperty)MemberwiseClone();

    internal abstract void Begin(Transform target);

    /// eased: the eased progress (may overshoot 0..1); raw: the time progress in [0,1].
    internal abstract void Apply(Transform target, float eased, float raw);

    protected Vector3 Get(Transform t)
    {
        switch (channel)
        {
            case GoChannel.Position: return t.position;
            case GoChannel.LocalPosition: return t.localPosition;
            case GoChannel.Scale: return t.localScale;
            case GoChannel.Eulers: return t.eulerAngles;
            default: return t.localEulerAngles;
        }
    }

    protected void Set(Transform t, Vector3 v)
    {
        switch (channel)
        {
            case GoChannel.Position: t.position = v; break;
            case GoChannel.LocalPosition: t.localPosition = v; break;
            case GoChannel.Scale: t.localScale = v; break;
            case GoChannel.Eulers: t.eulerAngles = v; break;
            default: t.localEulerAngles = v; break;
        }
    }
}

/// From the value at the start to endValue.
internal sealed class GoVectorProperty : GoTweenProperty
{
    readonly Vector3 end;
    Vector3 start;

    internal GoVectorProperty(GoChannel channel, Vector3 endValue) : base(channel) { end = endValue; }

    internal override void Begin(Transform target) { start = Get(target); }

    internal override void Apply(Transform target, float eased, float raw)
    {
        if (raw >= 1f) { Set(target, end); return; }     // the end value exactly
        if (raw <= 0f) { Set(target, start); return; }
        Set(target, new Vector3(
            start.x + (end.x - start.x) * eased,
            start.y + (end.y - start.y) * eased,
            start.z + (end.z - start.z) * eased));
    }
}

/// Random offsets around the value at the start, fading out; back to that value at the end.
internal sealed class GoShakeProperty : GoTweenProperty
{
    readonly Vector3 amount;
    readonly int frameMod;
    Vector3 origin, offset;
    int frame;

    internal GoShakeProperty(GoChannel channel, Vector3 amount, int frameMod) : base(channel)
    {
        this.amount = amount;
        this.frameMod = Math.Max(1, frameMod);
    }

    internal override void Begin(Transform target)
    {
        origin = Get(target);
        frame = 0;
    }

    internal override void Apply(Transform target, float eased, float raw)
    {
        if (raw >= 1f || raw <= 0f) { Set(target, origin); return; }
        if (frame++ % frameMod == 0)
        {
            float fade = 1f - Math.Clamp(eased, 0f, 1f);
            offset = new Vector3(Draw() * amount.x * fade, Draw() * amount.y * fade, Draw() * amount.z * fade);
        }
        Set(target, new Vector3(origin.x + offset.x, origin.y + offset.y, origin.z + offset.z));
    }

    static float Draw() => (float)(Go.shakeRandom.NextDouble() * 2.0 - 1.0);
}
