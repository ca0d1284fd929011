/*
 * Splits text into pages. LineWrapper wraps the text first, then the wrapped lines are dealt out
 * in order, linesPerPage per page, each line ending with '\n'.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSStringUtils {
    public static class ConvertInto {
        public static string[] TextToArrayOfPages(string text, int linesPerPage, int wordWrapPosition,
            float charWrapMaxLinePercentage, bool justifyText = false, TextMesh textMesh = null) {
            LineWrapper lw = new LineWrapper(text, wordWrapPosition, charWrapMaxLinePercentage, justifyText, textMesh);
            text = lw.WrappedText;

            // The page count is ceil(lines/linesPerPage), and linesPerPage 0 throws
            // DivideByZeroException. Example: 7 lines at 3 per page give pages of 3, 3 and 1
            // lines.
            int totalPagesToDisplay = Count.AmountOfPagesToDisplayAllLines(text, linesPerPage);
            int totalLinesInText = Count.LinesInString(text);
            string[] pagesToReturn = new string[totalPagesToDisplay];

            string[] lines = text.Split('\n');
            int currentLine = 0;
            int currPage = 0;
            int linesInPage = 0;
            for (; currentLine < totalLinesInText; currentLine++) {
                // The page index stops at the last page, so no line indexes past the array. Pages
                // start as null, and += treats null as empty.
                if (linesInPage == linesPerPage && currPage < totalPagesToDisplay - 1) {
                    currPage++;
                    linesInPage = 0;
                }
                pagesToReturn[currPage] += lines[currentLine] + "\n";
                linesInPage++;
            }
            return pagesToReturn;
        }

        /// <summary>
        /// Justifies only when a TextMesh is given.
        /// </summary>
        public static string[] TextToArrayOfPages(string text, int linesPerPage, int wordWrapPosition, TextMesh textMesh = null) {
            return TextToArrayOfPages(text, linesPerPage, wordWrapPosition, 0.9f, textMesh != null, textMesh);
        }
    }
}
