using System;
using System.Linq;
using Assets.Scripts.System.SSUtils;
using Assets.Scripts.System.SSUtils.SSStringUtils;
using UnityEngine;

namespace Assets.Scripts.System.Extensions
{
    public static class StringExtensions
    {
        public static bool IsIn(this string s, params string[] strings)
        {
            // Empty list gives false; a null list throws in Any.
            return strings.Any(part => part == s);
        }

        public static string[] ToArrayOfPages(this string value, int linesPerPage, int maxWidthInPixels,
            float charWrapMaxLinePercentage, bool justifyText, TextMesh textMesh)
        {
            return ConvertInto.TextToArrayOfPages(value, linesPerPage, maxWidthInPixels,
                charWrapMaxLinePercentage, justifyText, textMesh);
        }

        public static string[] ToArrayOfPages(this string value, int linesPerPage, int maxWidthInPixels,
           float charWrapMaxLinePercentage, TextMesh textMesh)
        {
            return ConvertInto.TextToArrayOfPages(value, linesPerPage, maxWidthInPixels,
                charWrapMaxLinePercentage, textMesh);
        }

        public static string[] ToArrayOfPages(this string value, int linesPerPage, int maxWidthInPixels, TextMesh textMesh)
        {
            return ConvertInto.TextToArrayOfPages(value, linesPerPage, maxWidthInPixels, textMesh);
        }

        /// <summary>
        /// Returns the rendered size of the value after stripping text tags. Available tagStrippingLevels:
        /// 0 - No tag stripping.
        /// 1 - All tags except bold tags are stripped if any is found and last bold tag is closed if left opened.
        /// 2 - All tags are stripped in all cases.
        /// </summary>
        /// <param name="value">The text to be evaluated</param>
        /// <param name="ts">The size being used by the text render</param>
        public static float SizeRenderedInTextMesh(this string value, TextSizeWhenRenderedInTextMesh ts, int tagStrippingLevel = 1)
        {
            // A null ts always throws; size is measured only through ts.
            if (ts == null) { throw new NotImplementedException("implementar o uso de null no ts. Ele deve simplesmente pegar os .length das strings se for null"); }
            // Level 1 is the default: bold tags are kept and an open bold tag is closed before
            // measuring.
            switch (tagStrippingLevel)
            {
                case 0:
                    return ts.GetFullStringSize(value, false);
                case 1:
                    return ts.GetFullStringSize(Strip.AllTagsButBoldAndCloseAnyOpenBoldTags(value), false);
                case 2:
                    return ts.GetFullStringSize(Strip.AllTags(value), false);
            }
            // Any level other than 0, 1 or 2 throws.
            throw new NotImplementedException(string.Format("Tag stripping level must be 0, 1 or 2. Passed value of {0} is invalid.", tagStrippingLevel));
        }

        /// <summary>
        /// Gets the length of this string ignoring any rich text tags
        /// </summary>
        /// <param name="value">The string which the length is being evaluated</param>
        public static int LengthIgnoringMarkup(this string value)
        {
            var length = 0;
            var totalLength = value.Length;
            // Empty string returns 0 here, before the all-tag check below can throw.
            if (totalLength == 0) return 0;
            var isInTag = false;
            var isDisabled = false;
            var valueChars = value.ToCharArray();

            for (int i = 0; i < totalLength; i++)
            {
                // A backslash before < or > is not counted, and that bracket counts as text.
                // Example: "a\<b" has length 3.
                if (valueChars[i] == '\\' && i + 1 < totalLength)
                {
                    var nextChar = valueChars[i + 1];
                    if (nextChar == '<' || nextChar == '>')
                    {
                        isDisabled = true;
                        continue;
                    }
                    // A backslash before any other character is counted as a normal character.
                    isDisabled = false;
                }
                // Characters between < and > are skipped. Example: "<b>hi</b>" has length 2.
                if (valueChars[i] == '>' && !isDisabled) { isInTag = false; }
                else if (valueChars[i] == '<' && !isDisabled) { isInTag = true; }
                else if (!isInTag) { length++; }
                // The escape covers only the bracket right after the backslash.
                isDisabled = false;
            }
            // A non-empty string with nothing outside tags, or with an unclosed <, throws instead
            // of returning 0.
            if (length == 0)
                throw new Exception("There is an open tag < but it was either never closed or the string contains nothing but the tag. The error occurred next to the string " + value);
            return length;
        }

    }
}
