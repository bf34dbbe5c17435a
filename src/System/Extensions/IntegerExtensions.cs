using System.Linq;

namespace Assets.Scripts.System.Extensions
{
    public static class IntegerExtensions
    {
        /// <summary>
        /// Returns true if all values are the same.
        /// If the values array is null or has a length of zero,
        /// returns true.
        /// </summary>
        public static bool EqualsAll(this int subject, params int[] values)
        {
            // Null or empty gives true; the null check also keeps All from throwing. Example:
            // 3.EqualsAll(3,3) is true, 3.EqualsAll(3,4) is false.
            if (values == null || values.Length == 0) return true;
            return values.All(v => v == subject);
        }
    }
}
