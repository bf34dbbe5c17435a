// Stand-in for the HSBColor helper struct (hue, saturation, brightness, alpha, each 0..1) used by
// the game's Colorx extensions: conversion to and from RGB Color, and interpolation in HSB space.

using System;
using UnityEngine;

public struct HSBColor
{
    public float h;
    public float s;
    public float b;
    public float a;

    public HSBColor(float h, float s, float b, float a)
    {
        this.h = h;
        this.s = s;
        this.b = b;
        this.a = a;
    }

    public HSBColor(float h, float s, float b) : this(h, s, b, 1f)
    {
    }

    public static HSBColor FromColor(Color color)
    {
        float r = color.r, g = color.g, bl = color.b;
        float max = Math.Max(r, Math.Max(g, bl));
        float min = Math.Min(r, Math.Min(g, bl));
        float delta = max - min;

        float hue = 0f;
        if (delta > 0f)
        {
            // Sector of the colour wheel (in sixths) depending on which channel is largest.
            if (max == r)
            {
                hue = (g - bl) / delta;
                if (hue < 0f) hue += 6f;
            }
            else if (max == g)
            {
                hue = (bl - r) / delta + 2f;
            }
            else
            {
                hue = (r - g) / delta + 4f;
            }
            hue /= 6f;
        }

        float saturation = max > 0f ? delta / max : 0f;
        return new HSBColor(hue, saturation, max, color.a);
    }

    public static Color ToColor(HSBColor hsb)
    {
        float value = Clamp01(hsb.b);
        float saturation = Clamp01(hsb.s);
        float hue = hsb.h - (float)Math.Floor(hsb.h); // wrap into [0, 1)

        if (saturation <= 0f)
        {
            return new Color(value, value, value, hsb.a);
        }

        float sector = hue * 6f;
        int i = (int)Math.Floor(sector) % 6;
        float f = sector - (float)Math.Floor(sector);
        float p = value * (1f - saturation);
        float q = value * (1f - saturation * f);
        float t = value * (1f - saturation * (1f - f));

        switch (i)
        {
            case 0: return new Color(value, t, p, hsb.a);
            case 1: return new Color(q, value, p, hsb.a);
            case 2: return new Color(p, value, t, hsb.a);
            case 3: return new Color(p, q, value, hsb.a);
            case 4: return new Color(t, p, value, hsb.a);
            default: return new Color(value, p, q, hsb.a);
        }
    }

    public Color ToColor()
    {
        return ToColor(this);
    }

    /// <summary>
    /// Interpolates each component; the hue goes the shorter way round the colour wheel. A grey,
    /// black or white end has no hue of its own and takes the other end's.
    /// </summary>
    public static HSBColor Lerp(HSBColor from, HSBColor to, float t)
    {
        t = Clamp01(t);

        float h1 = from.h, h2 = to.h;
        if (from.s <= 0f || from.b <= 0f) h1 = h2;
        else if (to.s <= 0f || to.b <= 0f) h2 = h1;

        float dh = h2 - h1;
        if (dh > 0.5f) dh -= 1f;
        else if (dh < -0.5f) dh += 1f;

        float hue = h1 + dh * t;
        hue -= (float)Math.Floor(hue);

        return new HSBColor(
            hue,
            from.s + (to.s - from.s) * t,
            from.b + (to.b - from.b) * t,
            from.a + (to.a - from.a) * t);
    }

    public override string ToString()
    {
        return "H:" + h + " S:" + s + " B:" + b + " A:" + a;
    }

    private static float Clamp01(float v)
    {
        return v < 0f ? 0f : (v > 1f ? 1f : v);
    }
}
