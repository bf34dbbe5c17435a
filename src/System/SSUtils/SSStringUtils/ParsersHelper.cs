/*
 * Holds a raw text and its lines, split on '\n' only, and checks single lines for a carriage
 * return.
 */
using System.Linq;
using UnityEngine;
using GDS = Assets.Scripts.System.Constants.GlobalDebugSwitches;

namespace Assets.Scripts.System.SSUtils.SSStringUtils
{
    public class ParsersHelper
    {
        /// <summary>
        /// Filled once in the constructor. Text with Windows line endings leaves a '\r' at the end
        /// of each element.
        /// </summary>
        public readonly string[] RawTextLines;

        public ParsersHelper(string rawText)
        {
            RawText = rawText;
            RawTextLines = RawText.Split('\n');
        }

        public string RawText { get; private set; }


        /// <summary>
        /// Validation of the lines for potential and acknowledged future problems.
        /// </summary>
        /// <param name="line"></param>
        /// <returns>true if is acceptable</returns>
        public bool LineIsValid(string line)
        {
            // Any '\r' fails the line. The error is logged only when the global debug switch is
            // on.
            if (line.Contains('\r'))
            {
                if (GDS.DebugErrorsEnabled)
                {
                    Debug.LogError("ItemsDescriptions txt file contains windows line endings! This is game breaking and should be fixed!");
                }
                return false;
            }
            return true;
        }
    }
}
