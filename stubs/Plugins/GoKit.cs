// Stand-in for GoKit (Prime31's tween library): only rotation tweens of a Transform, which is all
// the game asks for. Go.to starts the tween at once; a hidden runner object advances every live
// tween by Time.deltaTime each frame.

using System;
using System.Collections.Generic;
using UnityEngine;

public enum GoLoopType
{
    RestartFromBeginning,
    PingPong
}

public static class Go
{
    private static readonly List<GoTween> tweens = new List<GoTween>();
    private static GoKitRunner runner;

    /// <summary>Starts a tween of <paramref name="target"/> (a Transform) lasting <paramref name="duration"/> seconds per iteration.</summary>
    public static GoTween to(object target, float duration, GoTweenConfig config)
    {
        var transform = target as Transform;
        if (ReferenceEquals(transform, null))
        {
            throw new NotSupportedException("GoKit stand-in: only Transform targets can be tweened, not " +
                                            (target == null ? "null" : target.GetType().Name));
        }

        var tween = new GoTween(transform, duration, config ?? new GoTweenConfig());
        tweens.Add(tween);
        EnsureRunner();
        return tween;
    }

    private static void EnsureRunner()
    {
        if (runner != null)
        {
            return;
        }

        var go = new GameObject("GoKit");
        UnityEngine.Object.DontDestroyOnLoad(go);
        runner = go.AddComponent<GoKitRunner>();
    }

    /// <summary>Advances every tween by one frame; finished tweens and tweens of destroyed objects are dropped.</summary>
    internal static void Step(float deltaTime)
    {
        foreach (var tween in tweens.ToArray())
        {
            if (!tween.Advance(deltaTime))
            {
                tweens.Remove(tween);
            }
        }
    }
}

/// <summary>Hidden component whose Update drives all tweens.</summary>
internal sealed class GoKitRunner : MonoBehaviour
{
    private void Update()
    {
        Go.Step(Time.deltaTime);
    }
}

public class GoTweenConfig
{
    internal bool hasRotation;
    internal Vector3 rotationValue;
    internal bool rotationIsRelative;
    internal int iterations = 1;
    internal GoLoopType loopType = GoLoopType.RestartFromBeginning;

    /// <summary>
    /// Turn the euler angles: by <paramref name="endValue"/> when relative, otherwise to
    /// <paramref name="endValue"/>.
    /// </summary>
    public GoTweenConfig rotation(Vector3 endValue, bool isRelative)
    {
        hasRotation = true;
        rotationValue = endValue;
        rotationIsRelative = isRelative;
        return this;
    }

    /// <summary>How many times to run (-1 = for ever) and how each run after the first begins.</summary>
    public GoTweenConfig setIterations(int iterations, GoLoopType loopType)
    {
        this.iterations = iterations;
        this.loopType = loopType;
        return this;
    }
}

public class GoTween
{
    private readonly Transform target;
    private readonly float duration;
    private readonly int iterations;
    private readonly GoLoopType loopType;
    private readonly bool hasRotation;
    private readonly Vector3 startAngles;
    private readonly Vector3 angleChange;
    private float elapsed;
    private bool paused;

    internal GoTween(Transform target, float duration, GoTweenConfig config)
    {
        this.target = target;
        this.duration = duration;
        iterations = config.iterations;
        loopType = config.loopType;
        hasRotation = config.hasRotation;
        startAngles = target.eulerAngles;
        angleChange = config.rotationIsRelative ? config.rotationValue : config.rotationValue - startAngles;
    }

    /// <summary>Stops advancing until play() is called.</summary>
    public void pause()
    {
        paused = true;
    }

    /// <summary>Resumes advancing after pause().</summary>
    public void play()
    {
        paused = false;
    }

    /// <summary>One frame of the tween. Returns false once it is over (or its target is gone).</summary>
    internal bool Advance(float deltaTime)
    {
        if (target == null)
        {
            return false;
        }

        if (paused)
        {
            return true;
        }

        elapsed += deltaTime;

        bool forever = iterations < 0;
        if (duration <= 0f)
        {
            Apply(FinalProgress());
            return false;
        }

        int iteration = (int)Math.Floor(elapsed / duration);
        if (!forever && iteration >= iterations)
        {
            Apply(FinalProgress());
            return false;
        }

        float progress = (elapsed - iteration * duration) / duration;
        if (loopType == GoLoopType.PingPong && iteration % 2 == 1)
        {
            progress = 1f - progress;
        }

        Apply(progress);

        if (forever && iteration > 0)
        {
            // Keep the clock small on endless tweens; the phase is unchanged (a whole number of
            // back-and-forth pairs is removed).
            int whole = loopType == GoLoopType.PingPong ? iteration - iteration % 2 : iteration;
            elapsed -= whole * duration;
        }

        return true;
    }

    /// <summary>Where the last iteration ends: at the end, or back at the start for an even PingPong count.</summary>
    private float FinalProgress()
    {
        if (loopType == GoLoopType.PingPong && iterations > 0 && iterations % 2 == 0)
        {
            return 0f;
        }
        return 1f;
    }

    private void Apply(float progress)
    {
        if (hasRotation)
        {
            target.eulerAngles = startAngles + angleChange * progress;
        }
    }
}
