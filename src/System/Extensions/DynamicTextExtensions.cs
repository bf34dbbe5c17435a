/*
 * SetAlpha reads the text's color, replaces only the alpha, and writes the color back so red,
 * green and blue are kept.
 */
using UnityEngine;

namespace Assets.Scripts.System.Extensions
{
    public static class DynamicTextExtensions
    {
        public static void SetAlpha(this DynamicText text, float value)
        {
            var c = text.color;
            c.a = value;
            text.color = c;
        }
    }
}
