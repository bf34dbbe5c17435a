// Stand-in for the StringLeakTest StringBuilder extensions (garbage-free number formatting in the
// original): here they simply append the formatted text.

using System;
using System.Globalization;
using System.Text;

namespace StringLeakTest
{
    public static class StringBuilderExtensions
    {
        /// <summary>Appends the decimal text of <paramref name="value"/>.</summary>
        public static StringBuilder Concat(this StringBuilder builder, int value)
        {
            return builder.Append(value.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>Appends <paramref name="format"/> with {0} replaced by <paramref name="arg"/>.</summary>
        public static StringBuilder ConcatFormat<A>(this StringBuilder builder, string format, A arg) where A : IConvertible
        {
            return builder.AppendFormat(CultureInfo.InvariantCulture, format, arg);
        }
    }
}
