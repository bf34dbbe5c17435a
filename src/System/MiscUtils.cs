using System.Linq;

namespace Assets.Scripts.System
{
    internal static class MiscUtils
    {
        public static bool AllEqual<T>(params T[] values)
        {
            // Null or empty input returns true. Every element is compared with the first through
            // object.Equals, which also takes null elements.
            return values == null || values.Length == 0 || values.All(v => Equals(v, values[0]));
        }
    }
}
