using System;
using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSStringUtils
{
    public static class ConvertInto
    {
        ///<summary>
        /// Wraps the given text and splits it into an array of pages, each holding at most linesPerPage lines.
        ///</summary>
        /// <param name="text">Any given text regardless of the formatting and the parameters.</param>
        /// <param name="linesPerPage">The amount of lines that will be displayed per page</param>
        /// <param name="wordWrapPosition">The maximum width of a line</param>
        /// <returns>An array of strings which represents the pages</returns>
        public static string[] TextToArrayOfPages(
            string text, int linesPerPage, int wordWrapPosition, float charWrapMaxLinePercentage, bool justifyText = false, TextMesh textMesh = null)
        {
            var LW = new LineWrapper(
                    text, wordWrapPosition, charWrapMaxLinePercentage, justifyText, textMesh);
            text = LW.WrappedText;
            // Pages are counted from the wrapped text, not from the input text.
            int amountOfPages = Count.AmountOfPagesToDisplayAllLines(text, linesPerPage);
            int totalLines = Count.LinesInString(text);

            var paginatedText = new string[amountOfPages];
            string[] linesArray = text.Split('\n');
            int currPage = 0;
            int linesOfCurrPage = 0;

            for (int i = 0; i < totalLines; i++)
            {
                // A new page starts once the current one holds linesPerPage lines. The last page
                // takes any surplus.
                if (linesOfCurrPage == linesPerPage && currPage < amountOfPages - 1)
                {
                    currPage++;
                    linesOfCurrPage = 0;
                }
                // Every line gets a trailing '\n'. Example: 5 lines at 2 per page give pages of 2,
                // 2 and 1 lines.
                paginatedText[currPage] += linesArray[i] + '\n';
                linesOfCurrPage++;
            }
            return paginatedText;
        }

        public static string[] TextToArrayOfPages(
            string text, int linesPerPage, int wordWrapPosition, TextMesh textMesh = null)
        {
            // Uses a char-wrap percentage of 0.9 and no justification.
            return TextToArrayOfPages(text, linesPerPage, wordWrapPosition, 0.9f, false, textMesh);
        }
    }
}
