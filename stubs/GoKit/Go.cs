// Stand-in for GoKit (prime31): a small working tween engine written from the game's callers.
// Go keeps the live tweens; the engine's frame (UnityEngine.Host.Frame) drives them through Go.Tick
// with the scaled Time.deltaTime, so tweens freeze while Time.timeScale is 0.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Go
{
    static readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

    // Shakes draw from their own seeded generator so they never disturb the game's UnityEngine.Random.
    internal static System.Random shakeRandom = new System.Random(1234);

    /// Starts a tween on the target; it begins moving at the next Tick (after its delay).
    public static GoTween to(Transform target, float duration, GoTweenConfig config)
    {
        var tween = new GoTween(target, duration, config ?? new GoTweenConfig());
        tweens.Add(tween);
        return tween;
    }

    /// One frame of tweening. Handlers may start or stop tweens meanwhile: we walk a copy.
    internal static void Tick(float dt)
    {
        if (tweens.Count == 0 || dt < 0f) return;
        foreach (var tween in tweens.ToArray())
        {
            if (!tween.isAlive) continue; // stopped by a handler earlier in this frame
            try
            {
                tween.Advance(dt);
            }
            catch (Exception e)
            {
                // Unity would log the exception and go on; a broken tween is dropped so it doesn't repeat it.
                if (tween.isAlive) tween.destroy();
                Debug.LogException(e);
            }
        }
    }

    /// Forgets every tween without completing any (Host.Reset).
    internal static void Reset()
    {
        foreach (var tween in tweens.ToArray()) tween.MarkDestroyed();
        tweens.Clear();
        shakeRandom = new System.Random(1234);
    }

    internal static void Remove(AbstractGoTween tween) => tweens.Remove(tween);
}

internal enum GoTweenState { Running, Complete, Destroyed }

public enum GoLoopType { RestartFromBeginning, PingPong }

public enum GoShakeType { Position, Eulers }

/// Timing, looping and the complete handler; GoTween adds the target and what moves.
public abstract class AbstractGoTween
{
    private protected GoTweenState state = GoTweenState.Running;
    protected readonly float duration;
    readonly int iterations;           // -1 = forever
    readonly GoLoopType loopType;
    protected readonly GoEaseType easeType;
    /// Seconds played since the delay ran out.
    float elapsed;

    Action<AbstractGoTween> onCompleteHandler;
    float delayLeft;
    bool begun;

    protected AbstractGoTween(float duration, GoTweenConfig config)
    {
        this.duration = Math.Max(0f, duration);
        delayLeft = Math.Max(0f, config.delay);
        iterations = config.iterations == 0 ? 1 : config.iterations;
        loopType = config.loopType;
        easeType = config.easeType;
    }

    internal bool isAlive => state == GoTweenState.Running;

    /// Called once when the tween has reached its end (not on destroy()).
    public AbstractGoTween setOnCompleteHandler(Action<AbstractGoTween> onComplete)
    {
        onCompleteHandler = onComplete;
        return this;
    }

    /// Stops and forgets the tween where it is; the complete handler is not called.
    public void destroy()
    {
        if (!isAlive) return;
        state = GoTweenState.Destroyed;
        Go.Remove(this);
    }

    /// Jumps to the end values at once and calls the complete handler.
    public void complete()
    {
        if (!isAlive) return;
        if (!TargetAlive()) { destroy(); return; }
        Finish();
    }

    internal void MarkDestroyed() => state = GoTweenState.Destroyed;

    internal void Advance(float dt)
    {
        if (state != GoTweenState.Running) return;
        if (!TargetAlive()) { destroy(); return; }   // its object was destroyed: dropped silently

        if (delayLeft > 0f)
        {
            delayLeft -= dt;
            if (delayLeft > 0f) return;
            dt = -delayLeft;
            delayLeft = 0f;
        }
        if (!begun) { begun = true; Begin(); }

        elapsed += dt;
        if (duration <= 0f)
        {
            if (iterations > 0) Finish(); else Show(1f);
            return;
        }
        if (iterations > 0 && elapsed >= duration * iterations) { Finish(); return; }

        int round = (int)(elapsed / duration);
        float t = (elapsed - round * duration) / duration;
        if (loopType == GoLoopType.PingPong && round % 2 == 1) t = 1f - t;
        Show(Math.Clamp(t, 0f, 1f));
    }

    void Finish()
    {
        if (!begun) { begun = true; Begin(); }  // completed before its delay ran out
        delayLeft = 0f;
        // The last round ends at the end value, or back at the start for an even ping-pong count.
        bool backAtStart = loopType == GoLoopType.PingPong && iterations > 0 && iterations % 2 == 0;
        Show(backAtStart ? 0f : 1f);
        state = GoTweenState.Complete;
        Go.Remove(this);
        onCompleteHandler?.Invoke(this);
    }

    protected abstract bool TargetAlive();
    /// Reads the start values (when the tween actually begins, i.e. after its delay).
    protected abstract void Begin();
    /// Sets the properties for raw progress t in [0,1] (the ease is applied here).
    protected abstract void Show(float t);
}

/// A tween of one Transform's properties (position, scale, rotation, shake).
public class GoTween : AbstractGoTween
{
    readonly Transform target;
    readonly List<GoTweenProperty> properties = new List<GoTweenProperty>();

    internal GoTween(Transform target, float duration, GoTweenConfig config) : base(duration, config)
    {
        this.target = target;
        foreach (var p in config.properties) properties.Add(p.Copy());
    }

    protected override bool TargetAlive() => target != null;

    protected override void Begin()
    {
        foreach (var p in properties) p.Begin(target);
    }

    protected override void Show(float t)
    {
        float k = GoEase.Evaluate(easeType, t);
        foreach (var p in properties) p.Apply(target, k, t);
    }

    public override string ToString()
    {
        string name = target != null ? target.name : "null";
        return "GoTween(" + name + ", " + duration + "s, " + state + ")";
    }
}
