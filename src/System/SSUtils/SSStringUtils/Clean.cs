/*
 * Tidies spaces around tags in one pass. It drops a space right after '>', collapses a run of
 * spaces to one, and puts a space before a '<' that follows other text.
 */
using System;

namespace Assets.Scripts.System.SSUtils.SSStringUtils
{
    /// <summary> This class is responsible for cleaning the excess of spaces in strings before or after tags
    /// </summary>
    public static class Clean
    {
        public static string SanitizeSpaces(string theString)
        {
            string tempString = String.Empty;

            for (int i = 0; i < theString.Length; i++)
            {
                if (i != 0 && theString[i - 1] == '>' && theString[i] == ' ')
                {
                    continue;
                }
                // This compares against the original previous character, so only the first space
                // of a run is kept.
                if (i != 0 && theString[i - 1] == ' ' && theString[i] == ' ')
                {
                    continue;
                }
                tempString += theString[i];

                // Example: "a<b>  x" becomes "a <b>x".
                if (i + 1 < theString.Length && theString[i + 1] == '<' && theString[i] != '>' && theString[i] != ' ')
                {
                    tempString += ' ';
                }
            }
            return tempString;
        }
    }
}
