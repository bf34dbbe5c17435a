using System;
using UnityEngine;

/// <summary>
/// The easing curves the game's serialized fields and tweens pick by name. Linear is first, so it
/// is the default of an unset field.
/// </summary>
public enum EaserEase
{
    Linear,
    InOutSine,
    CloudColorTransition,
    EnemyDeathYPos
}

/// <summary>
/// Eases from one value to another by a ratio t. The ratio is clamped: t at or below 0 gives
/// exactly from, and t at or above 1 (or NaN, as from a zero duration) gives exactly to, because
/// callers pass elapsed / duration, which runs past 1, and then wait for the value to equal to.
/// </summary>
public static class Easer
{
    private static Func<float, float>[] curves;

    /// <summary>
    /// Builds the curve table, indexed by EaserEase. Calling it again does nothing.
    /// </summary>
    public static void Initialize()
    {
        if (curves != null)
        {
            return;
        }

        curves = new Func<float, float>[]
        {
            // Linear
            t => t,
            // InOutSine
            t => (1f - (float) Math.Cos(Math.PI * t)) / 2f,
            // CloudColorTransition: the source gives no shape; a plain linear fade is used.
            t => t,
            // EnemyDeathYPos: the source gives no shape; a plain quadratic ease-in (t * t) is
            // used, so the hit enemy drops like a falling body.
            t => t * t
        };
    }

    public static float Ease(EaserEase ease, float from, float to, float t)
    {
        if (t <= 0f)
        {
            return from;
        }

        if (!(t < 1f))
        {
            return to;
        }

        Initialize();
        return from + (to - from) * curves[(int) ease](t);
    }

    public static Vector3 EaseVector3(EaserEase ease, Vector3 from, Vector3 to, float t)
    {
        return new Vector3(Ease(ease, from.x, to.x, t),
                           Ease(ease, from.y, to.y, t),
                           Ease(ease, from.z, to.z, t));
    }

    public static Color EaseColor(EaserEase ease, Color from, Color to, float t)
    {
        return new Color(Ease(ease, from.r, to.r, t),
                         Ease(ease, from.g, to.g, t),
                         Ease(ease, from.b, to.b, t),
                         Ease(ease, from.a, to.a, t));
    }
}
