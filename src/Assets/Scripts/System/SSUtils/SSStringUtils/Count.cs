using System;

namespace Assets.Scripts.System.SSUtils.SSStringUtils {
    public static class Count {
        /// <summary>
        /// Matches do not overlap: "aa" occurs once in "aaa".
        /// </summary>
        public static int StringOccurrencesInString(string text, string pattern) {
            int count = 0;
            int i = 0;
            while ((i = text.IndexOf(pattern, i, StringComparison.Ordinal)) != -1) {
                i += pattern.Length;
                count++;
            }
            return count;
        }

        public static int LineBreaksInString(string text) {
            return StringOccurrencesInString(text, "\n");
        }

        public static int LinesInString(string text) {
            // An empty text has no lines.
            if (text.Length > 0 && text[text.Length - 1] != '\n') {
                //adds one to add the last line in the page that does not have the \n
                return StringOccurrencesInString(text, "\n") + 1;
            }
            //if the paragraph has a '\n' char in the last char position the last line is already counted
            return StringOccurrencesInString(text, "\n");
        }

        public static int AmountOfPagesToDisplayAllLines(string text, int linesPerPage)
        {
            int totalLinesInText = LinesInString(text);

            if (linesPerPage == 0)
                throw new DivideByZeroException(
                    "par�metro amountOflinesPerPage deve ser maior que zero (from AmountOfPagesToDisplayAllLines @ SSUtils)");

            // Rounds up: 10 lines at 4 per page need 3 pages.
            double result = (float)totalLinesInText / linesPerPage;
            return (int)Math.Ceiling(result);
        }
    }
}
