/*
 * Wraps text into lines no wider than a maximum width measured through a TextMesh, and can pad
 * finished lines with extra spaces to justify them. The constructors run LineWrap at once and keep
 * the result in WrappedText. LineWrap walks the text one character at a time and builds a word up
 * to and including each space. It then measures the current line plus that word through
 * TextSizeWhenRenderedInTextMesh, and either appends the word or emits the line with a '\n'. With
 * rich text, tag characters stay in the word but spaces inside a tag do not end it. An open <b> is
 * tracked across lines so widths are measured as bold.
 */
using Assets.Scripts.System.SSUtils.SSStringUtils;
using UnityEngine;
using Assets.Scripts.System.Extensions;
using SD  = Assets.Scripts.System.Constants.GlobalDebugSwitches;

namespace Assets.Scripts.System.SSUtils.SSStringUtils
{
    public class LineWrapper
    {
        /// <summary>
        /// Stores the settings and wraps at once, so WrappedText is ready as soon as the object
        /// exists. The justification flag is passed through but not stored.
        /// </summary>
        public LineWrapper(string stringToWrap, int maxLineWidth, float charWrapMaxLinePercentage, bool justifyText = false, TextMesh textMesh = null)
        {
            StringToWrap = stringToWrap;
            MaxLineWidth = maxLineWidth;
            TextMesh = textMesh;
            CharWrapMaxLinePercentage = charWrapMaxLinePercentage;
            WrappedText = LineWrap(StringToWrap, MaxLineWidth, CharWrapMaxLinePercentage, justifyText, TextMesh);
        }

        public LineWrapper(string stringToWrap, int maxLineWidth, TextMesh textMesh = null)
        {
            StringToWrap = stringToWrap;
            MaxLineWidth = maxLineWidth;
            TextMesh = textMesh;
            WrappedText = LineWrap(StringToWrap, MaxLineWidth, TextMesh);
        }

        /// <summary>
        /// Set only by the constructors. Later LineWrap calls return their result without changing
        /// it.
        /// </summary>
        public string WrappedText { get; private set; }

        private string StringToWrap { get; set; }
        private int MaxLineWidth { get; set; }
        private float CharWrapMaxLinePercentage { get; set; }
        private TextMesh TextMesh { get; set; }

        /// <summary>
        /// Returns the input unchanged when its full rendered width is below maxLineWidth.
        /// Otherwise each emitted line ends with the space after its last word, then '\n'. Example
        /// in mesh units: line buffer "hello " plus word "world " measures 8.5 against a maximum of
        /// 8. So "hello " is written out and "world " starts the next line.
        /// </summary>
        public string LineWrap(string stringToWrap, int maxLineWidth, float charWrapMaxLinePercentage, bool justifyText,
                                TextMesh textMesh = null)
        {
            bool parseRichText = false;

            // Measurement goes through the TextMesh only when useTextMesh is true, which is
            // when a mesh was passed.
            bool useTextMesh = textMesh != null;
            // True from a '<' until its '>'. While it is set, characters join the word without the
            // space check.
            bool tagCheck = false;
            // Whether a <b> from an earlier word is still open. It decides whether widths are
            // measured as bold.
            bool parsingBoldText = false;
            TextSizeWhenRenderedInTextMesh ts = null;

            string finalString = string.Empty;
            string currWordBuffer = string.Empty;
            string currLineBuffer = string.Empty;
            int currCharIndex = 0;
            // Width of one space, read from the mesh cache. JustifyLine uses it as the step for
            // each added space. It stays 0 without a mesh.
            float spaceSize = 0f;

            if (useTextMesh)
            {
                parseRichText = textMesh.richText;
                ts = new TextSizeWhenRenderedInTextMesh(textMesh);
                spaceSize = ts.GetFullStringSize(" ");
                // The comparison is strict, so text exactly as wide as the maximum still goes
                // through the loop.
                if (ts.GetFullStringSize(stringToWrap) < maxLineWidth)
                {
                    return stringToWrap;
                }
            }
            else
            {
                // Without a mesh, this check uses the character count instead of a rendered width.
                if (stringToWrap.Length < maxLineWidth)
                {
                    return stringToWrap;
                }
            }

            while (currCharIndex < stringToWrap.Length)
            {
                char currChar = stringToWrap[currCharIndex];
                // Every character, tag characters included, joins the word before any test. So the
                // word keeps its tags and its trailing space.
                currWordBuffer += currChar;
                if (parseRichText)
                {
                    // The last character is never treated as part of a tag, so it always reaches
                    // the space check below.
                    if (currCharIndex < stringToWrap.Length - 1)
                    {
                        if (currChar == '<')
                        {
                            tagCheck = true;
                        }

                        if (tagCheck)
                        {
                            if (currChar == '>')
                            {
                                tagCheck = false;
                            }
                            currCharIndex++;
                            continue;
                        }
                    }
                }

                // A space outside a tag ends the current word. The word buffer already ends with
                // that space.
                if (currChar == ' ' && !tagCheck)
                {
                    var lineBufferPlusWordBufferSize = LineBufferPlusWordBufferSize(parsingBoldText, ts, currWordBuffer, currLineBuffer);
                    if (lineBufferPlusWordBufferSize <= maxLineWidth)
                    {
                        if (parseRichText)
                        {
                            // Bold state changes only when a word joins a line (this one or the
                            // next), so measuring later words knows whether a <b> is still open.
                            parsingBoldText = ParsingBoldText(currWordBuffer, parsingBoldText);
                        }
                        currLineBuffer += currWordBuffer;
                        currWordBuffer = string.Empty;
                    }
                    else
                    {
                        if (justifyText)
                        {
                            // The finished line is justified with the bold state from before the
                            // overflowing word is applied, since that word belongs to the next
                            // line.
                            currLineBuffer = JustifyLine(currLineBuffer, maxLineWidth, spaceSize, parsingBoldText, ts);
                        }
                        if (parseRichText)
                        {
                            parsingBoldText = ParsingBoldText(currWordBuffer, parsingBoldText);
                        }
                        // The overflowing word starts the new line. A word wider than the maximum
                        // is still placed whole on a line of its own.
                        finalString = finalString + currLineBuffer + '\n';
                        currLineBuffer = currWordBuffer;
                        currWordBuffer = string.Empty;
                    }
                }
                currCharIndex++;
            }
            string lastLineOfText;
            // After the loop, the leftover word, which may lack a trailing space, gets the same
            // fit test. If it overflows, it goes after a '\n' on a last line of its own and only
            // the line before it is justified. Otherwise it ends the current line unjustified.
            if (LineBufferPlusWordBufferSize(parsingBoldText, ts, currWordBuffer, currLineBuffer) > maxLineWidth)
            {
                if (parseRichText)
                {
                    parsingBoldText = ParsingBoldText(currWordBuffer, parsingBoldText);
                }

                if (justifyText)
                {
                    currLineBuffer = JustifyLine(currLineBuffer, maxLineWidth, spaceSize, parsingBoldText, ts);
                }
                lastLineOfText = currLineBuffer + "\n" + currWordBuffer;
            }
            else
            {
                lastLineOfText = currLineBuffer + currWordBuffer;
            }
            finalString += lastLineOfText;
            return finalString;
        }

        /// <summary>
        /// This overload and the next two forward to the full LineWrap, using 0.9 and no
        /// justification unless those values are given.
        /// </summary>
        public string LineWrap(string stringToWrap, int maxLineWidth, TextMesh textMesh)
        {
            return LineWrap(stringToWrap, maxLineWidth, 0.9f, false, textMesh);
        }

        public string LineWrap(string stringToWrap, int maxLineWidth, float charWrapMaxLinePercentage, TextMesh textMesh)
        {
            return LineWrap(stringToWrap, maxLineWidth, charWrapMaxLinePercentage, false, textMesh);
        }

        public string LineWrap(string stringToWrap, bool justifyText, int maxLineWidth, TextMesh textMesh)
        {
            return LineWrap(stringToWrap, maxLineWidth, 0.9f, justifyText, textMesh);
        }

        public string LineWrap(string stringToWrap, int maxLineWidth)
        {
            throw new global::System.NotImplementedException("ainda preciso implementar o line wrap para wrap sem o uso de text meshes");
        }

        public string LineWrap(string stringToWrap, int maxLineWidth, float charWrapMaxLinePercentage)
        {
            throw new global::System.NotImplementedException("ainda preciso implementar o line wrap para wrap sem o uso de text meshes");
        }

        public string LineWrap(string stringToWrap, bool justifyText, int maxLineWidth)
        {
            throw new global::System.NotImplementedException("ainda preciso implementar o line wrap para wrap sem o uso de text meshes");
        }

        #region Helpers Method
        /// <summary>
        /// A word containing "&lt;b&gt;" turns bold on. One containing "&lt;/b&gt;" turns it off,
        /// even when the same word holds both, so "&lt;b&gt;hi&lt;/b&gt; " leaves bold off.
        /// </summary>
        private static bool ParsingBoldText(string currWordBuffer, bool parsingBoldText)
        {
            bool pB = parsingBoldText || currWordBuffer.Contains("<b>");
            if (currWordBuffer.Contains("</b>"))
            {
                pB = false;
            }
            return pB;
        }

        // ReSharper disable once TooManyArguments
        private static float LineBufferPlusWordBufferSize(bool parsingBoldText, TextSizeWhenRenderedInTextMesh ts,
                                                          string currWordBuffer, string currLineBuffer)
        {
            float lineBufferPlusWordBufferSize;
            var allWords = currLineBuffer + currWordBuffer;
            if(ts == null)
            {throw new global::System.NotImplementedException("implementar o uso de null no ts. Ele deve simplesmente pegar os .length das strings se for null");}
            // Line and word are measured together, as they would render on one line. While bold is
            // open and this line has no "<b>" of its own, the opening tag is in an earlier line.
            // So the tag-stripped text is measured inside a fresh <b>...</b> pair.
            if (parsingBoldText)
            {
                lineBufferPlusWordBufferSize = !currLineBuffer.Contains("<b>")
                                               ? ("<b>" + Strip.AllTags(allWords) + "</b>").SizeRenderedInTextMesh(ts, 0)
                                               : allWords.SizeRenderedInTextMesh(ts, 1);
            }
            else
            {
                lineBufferPlusWordBufferSize = allWords.SizeRenderedInTextMesh(ts, 1);
            }
            return lineBufferPlusWordBufferSize;
        }
        private static float LineBufferPlusWordBufferSize(string currWordBuffer, string currLineBuffer)
        {
            return LineBufferPlusWordBufferSize(false, null, currWordBuffer, currLineBuffer);
        }

        // ReSharper disable once TooManyArguments
        // ReSharper disable once ParameterTypeCanBeEnumerable.Local
        private static float GetRealWordSize(bool parsingBoldText, string word, TextSizeWhenRenderedInTextMesh ts)
        {
            // Measures a whole line as if it were a single word placed on an empty line.
            return LineBufferPlusWordBufferSize(parsingBoldText, ts, word, string.Empty);
        }

        // ReSharper disable once ParameterTypeCanBeEnumerable.Local
        private static string JustifyLine(string line, int maxLineWidth, float spaceSize, bool parsingBoldText,
                                          TextSizeWhenRenderedInTextMesh ts)
        {
            // JustifyLine pads a line with extra spaces until its width is within one space of
            // maxLineWidth. A line that is just one space is returned unchanged.
            if (line == " ")
            {
                return line;
            }
            float realWordSize = GetRealWordSize(parsingBoldText, line, ts);
            string[] stringsToCount = line.Split(' ');

            // A line measuring 2 units or less is returned without justification.
            if (realWordSize <= 2)
            {
                return line;
            }

            try
            {
                if (spaceSize <= 0)
                {
                    if (SD.DebugErrorsEnabled)
                    {
                        Debug.LogError("The space size of " + spaceSize + " is not valid. spaceSize must be greater than zero. Returning the line without justifying.");
                    }
                    return line;
                }
                if (maxLineWidth <= 0)
                {
                    if (SD.DebugErrorsEnabled)
                    {
                        Debug.LogError("The maxLineWidth of " + maxLineWidth + " is not valid. maxLineWidth must be greater than zero. Returning the line without justifying.");
                    }
                    return line;
                }

                var random = new global::System.Random();

                // Each pass adds one space's width to the running size, so the count follows from
                // the gap. Example: a line of 7.2 with spaceSize 1 and a maximum of 10 gets two
                // spaces, at 8.2 and then 9.2, which is not below 9.
                while (realWordSize < (maxLineWidth - spaceSize))
                {
                    realWordSize += spaceSize;
                    // The index runs from 0 to Length-3, so the last two split pieces never get
                    // padding. Lines from LineWrap end in a space, which makes the last piece
                    // empty. With only one piece, Next gets an upper bound below its lower bound
                    // and throws ArgumentOutOfRangeException, which the catch turns into returning
                    // the line unchanged.
                    int rIndex = random.Next(0, stringsToCount.Length - 2);
                    stringsToCount[rIndex] += ' ';
                }
                // Joining with single spaces puts back the original separators, so each padded
                // piece keeps its added spaces plus one.
                return string.Join(" ", stringsToCount);
            }
            catch (global::System.ArgumentException e)
            {
                if (SD.DebugErrorsEnabled)
                {
                    Debug.LogError("The JustifyLine was called with a wrong parameter and threw the exception: " + e);
                }
            }
            return line;
        }

        #endregion
    }
}
