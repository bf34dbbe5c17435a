/*
 * Marker inspector attribute with no data; putting it on a field is the whole signal.
 */
using UnityEngine;

namespace Assets.Scripts.System.Attributes
{
    public class CompactAttribute : PropertyAttribute
    {
        public CompactAttribute()
        {
        }
    }
}
