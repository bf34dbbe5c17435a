/*
 * Removes markup tags from strings. AllTags drops every tag, while
 * AllTagsButBoldAndCloseAnyOpenBoldTags keeps only bold markers and balances them.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSStringUtils
{
    ///<summary>
    /// This class is responsible for stripping some string's modifier from a given string.
    ///</summary>
    public static class Strip
    {
        /// <summary>
        /// Everything from a '&lt;' through its '&gt;' is dropped, and an unclosed '&lt;' drops the
        /// rest of the string. "a&lt;b&gt;c&lt;/b&gt;" becomes "ac".
        /// </summary>
        public static string AllTags(string s)
        {
            string temp = string.Empty;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '<')
                {
                    for (; i < s.Length && s[i] != '>'; i++)
                        ;
                    continue;
                }
                temp += s[i];
            }
            return temp;
        }
        public static string AllTagsButBoldAndCloseAnyOpenBoldTags(string s)
        {
            var nString = string.Empty;
            var tempString = string.Empty;
            bool hadUncloseBoldTag = false;
            for (int i = 0; i < s.Length; i++)
            {
                // Tag text is gathered into tempString and acted on at the next ordinary
                // character, so tags at the very end of the string are dropped.
                if (s[i] == '<')
                {
                    for (; i < s.Length && s[i] != '>'; i++)
                    {
                       tempString += s[i];
                    }
                    // Adds the closing '>' to the gathered tag text; an unclosed tag has none.
                    if (i < s.Length)
                    {
                        tempString += s[i];
                    }
                    continue;
                }
                
                // Spaces are removed so "< b >" counts as "<b>". If the gathered text holds both
                // markers, the opening one wins. tempString is cleared only when a bold marker is
                // emitted, so other tags pile up until then.
                tempString = tempString.Replace(" ", string.Empty);
                
                if (tempString.Contains("<b>"))
                {
                    nString += "<b>" + s[i];
                    hadUncloseBoldTag = true;
                    tempString = string.Empty;
                    continue;
                }

                if (tempString.Contains("</b>"))
                {
                    nString = nString + "</b>" + s[i];
                    hadUncloseBoldTag = false;
                    tempString = string.Empty;
                    continue;
                }

                nString += s[i];
            }
            // A <b> still open at the end gets a closing tag.
            if (hadUncloseBoldTag)
            {
                nString += "</b>";
            }

            // Example: "x</b>y" keeps its closing tag and gains an opening one at the start,
            // giving "<b>x</b>y".
            if (nString.Contains("</b>") && !nString.Contains("<b>"))
            {
                nString = "<b>" + nString;
            }
            return nString;
        }
    }
}
