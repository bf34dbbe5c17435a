using System;

namespace Assets.Scripts.System.SSUtils.SSStringUtils
{
    ///<summary>
    ///This class handles all the Count calls for strings.
    ///</summary>
    public static class Count
    {
        ///<summary>
        /// Returns how many times the specified pattern string appeared in the given string
        ///</summary>
        public static int StringOccurrencesInString(string text, string pattern)
        {
            int count = 0;
            int i = 0;
            while ((i = text.IndexOf(pattern, i, StringComparison.Ordinal)) != -1)
            {
                // Searching resumes after the whole match, so overlapping matches are not counted.
                // Example: "aa" occurs once in "aaa".
                i += pattern.Length;
                count++;
            }
            return count;
        }

        ///<summary>
        /// Returns the amount of line breaks found in the given text.
        ///</summary>
        public static int LineBreaksInString(string text)
        {
            return StringOccurrencesInString(text, "\n");
        }

        ///<summary>
        /// Returns the amount of actual lines found on the given text. A last line without an ending line break
        /// is counted as well.
        ///</summary>
        public static int LinesInString(string text)
        {
            // Empty text has 0 lines. Example: "a\nb" and "a\nb\n" both count as 2 lines.
            if (text.Length > 0 && text[text.Length - 1] != '\n')
            {
                return StringOccurrencesInString(text, "\n") + 1;
            }
            return StringOccurrencesInString(text, "\n");
        }

        ///<summary>
        /// Returns how many pages will be needed in order to display all the lines of the given text, considering that
        /// there are a limited amount of lines that can be shown per page.
        ///</summary>
        public static int AmountOfPagesToDisplayAllLines(string text, int linesPerPage)
        {
            int totalLines = LinesInString(text);
            if (linesPerPage == 0)
            {
                throw new DivideByZeroException("parâmetro amountOflinesPerPage deve ser maior que zero (from AmountOfPagesToDisplayAllLines @ SSUtils)");
            }
            // Example: 5 lines at 2 per page is 2.5, which rounds up to 3 pages.
            double pagesrequired = (float)totalLines /(float)linesPerPage;
            return (int)Math.Ceiling(pagesrequired);
        }
    }
}
