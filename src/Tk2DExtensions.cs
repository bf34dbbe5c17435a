/*
 * SetAlpha overloads for tk2d sprites and text meshes read the color, change only its alpha and
 * assign it back.
 */
using UnityEngine;

public static class Tk2DExtensions
{
    public static void SetAlpha(this tk2dSprite sprite, float value)
    {
        var c = sprite.color;
        c.a = value;
        sprite.color = c;
    }

    public static void SetAlpha(this tk2dTextMesh sprite, float value)
    {
        var c = sprite.color;
        c.a = value;
        sprite.color = c;
    }
}
