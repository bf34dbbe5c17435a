using System.Linq;

namespace Assets.Scripts.System
{
    internal static class MiscUtils
    {
        public static bool AllEqual<T>(params T[] values)
        {
            // Null or empty input returns true. Every element is compared with the first through
            // Equals.
            return values == null || values.Length == 0 || values.All(v => v.Equals(values[0]));
        }
    }
}
