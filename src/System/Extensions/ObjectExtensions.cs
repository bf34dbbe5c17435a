/*
 * IsNull returns true for a null reference and also for an object that Unity treats as destroyed.
 */
using UnityEngine;

namespace Assets.Scripts.System.Extensions
{
    public static class ObjectExtensions
    {
        public static bool IsNull(this Object obj)
        {
            return obj == null || obj.Equals(null);
        }
    }
}
