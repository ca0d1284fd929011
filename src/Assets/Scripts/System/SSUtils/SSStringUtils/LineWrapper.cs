/*
 * Wraps text by measuring candidate lines in a TextMesh and breaking at a space whenever the
 * current line plus the next word would exceed a maximum width; it can also pad finished lines
 * with extra spaces to approach that width. The constructors store their arguments and run the
 * wrap at once, so WrappedText is ready afterwards. LineWrap walks the text character by character
 * with a line buffer and a word buffer. It skips breaks inside rich-text tags and tracks whether
 * an open <b> makes widths bold. LineBufferPlusWordBufferSize does every measurement through
 * TextSizeWhenRenderedInTextMesh.
 */
using System;
using System.Linq;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Extensions;
using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSStringUtils {
    /// <summary>
    /// Wraps text into lines that do not exceed a maximum width, measuring the text with a TextMesh and optionally justifying the lines
    /// </summary>
    public class LineWrapper {
        public LineWrapper(string stringToWrap, int maxLineWidth, float charWrapMaxLinePercentage, bool justifyText = false, TextMesh textMesh = null) {
            StringToWrap = stringToWrap;
            MaxLineWidth = maxLineWidth;
            TextMesh = textMesh;
            CharWrapMaxLinePercentage = charWrapMaxLinePercentage;

            WrappedText = LineWrap(StringToWrap, MaxLineWidth, CharWrapMaxLinePercentage, justifyText, TextMesh);
        }

        /// <summary>
        /// Runs the wrap without justification; CharWrapMaxLinePercentage keeps its default of 0.
        /// </summary>
        public LineWrapper(string stringToWrap, int maxLineWidth, TextMesh textMesh = null) {
            StringToWrap = stringToWrap;
            MaxLineWidth = maxLineWidth;
            TextMesh = textMesh;

            WrappedText = LineWrap(StringToWrap, MaxLineWidth, TextMesh);
        }

        public string WrappedText {
            get; private set;
        }

        private string StringToWrap {
            get; set;
        }

        private int MaxLineWidth {
            get; set;
        }

        private float CharWrapMaxLinePercentage {
            get; set;
        }

        private TextMesh TextMesh {
            get; set;
        }

        /// <summary>
    /// Central part of the wrapper. Performs the wrap with all the desired options passed in
    /// </summary>
    /// <param name="stringToWrap">The string to be wrapped</param>
    /// <param name="maxLineWidth">The maximum width of a line</param>
        /// <param name="charWrapMaxLinePercentage">Not used by the wrap</param>
    /// <param name="justifyText">Stipulates if the text must be justified.When justifying the text every line will try to reach at max the maxLineWidth</param>
    /// <param name="textMesh">A reference to a textMesh that must have the same font and font size as the one that's going to show the wrapped text. Defaults to null</param>
        /// <returns>A string that, if run through a text mesh, would not exceed the maxLineWidth, and eventually, justify the line</returns>

        public string LineWrap(string stringToWrap, int maxLineWidth, float charWrapMaxLinePercentage, bool justifyText, TextMesh textMesh = null) {
            bool usingRichText = false;
            bool workingWithTm = textMesh != null; //apenas uma maneira mais verbosa de sab�-lo
            bool hasOpenRichTextTag = false; //true when the textMesh is accounting for rich text tags in the string, currently with an 'open' rich text tag
            bool parsingBoldText = false;

            TextSizeWhenRenderedInTextMesh ts = null;

            string finalString = string.Empty;
            string currentWordBuffer = string.Empty;
            string processingLine = string.Empty;

            int i = 0;

            float spaceSize = 0;

            int totalCharsInString = stringToWrap.Length;
            if (workingWithTm) {
                usingRichText = textMesh.richText;
                ts = new TextSizeWhenRenderedInTextMesh(textMesh);
                spaceSize = ts.GetFullStringSize(" ");

                // With a TextMesh the whole text is measured once; if that width, truncated to an
                // int, is under maxLineWidth, the text is returned unchanged.
                if ((int) ts.GetFullStringSize(stringToWrap) < maxLineWidth) {
                    return stringToWrap;
                }
            }
            else {
                // Without a TextMesh only text shorter than maxLineWidth characters comes back.
                // Longer text reaches the measuring helper, which throws NotImplementedException.
                if (totalCharsInString < maxLineWidth) {
                    return stringToWrap;
                }
            }

            while (i < totalCharsInString) {
                char currentChar = stringToWrap[i];
                currentWordBuffer += currentChar;

                if (usingRichText) //handle tags char by char
                {
                    // A '<' opens a tag span that lasts through the next '>'. Those characters
                    // still go into the word buffer and the output; the skip only keeps a space
                    // inside a tag from ending a word. The last character of the text is never
                    // treated as part of a tag.
                    if (i < totalCharsInString - 1)
                    {
                        if (currentChar == '<') {
                            hasOpenRichTextTag = true;
                        }

                        if (hasOpenRichTextTag) {
                            if (currentChar == '>') {
                                hasOpenRichTextTag = false;
                            }

                            i++;
                            continue; //do not count tags as chars
                        }
                    }
                    
                }

                // Each word keeps its trailing space, because the space is appended before this
                // check. Example: line "aa bb " plus word "cc " measured too wide emits "aa bb \n"
                // and leaves "cc " as the new line. A word wider than the limit is never split; if
                // it is the first word, an empty line precedes it.
                if (currentChar == ' ' && !hasOpenRichTextTag) {
                    float lineAndWordLength = LineBufferPlusWordBufferSize(parsingBoldText, ts, currentWordBuffer, processingLine);
                    if (lineAndWordLength <= maxLineWidth) {
                        if (usingRichText) {
                            // Bold state is updated after measuring, so the word that opens <b> is
                            // measured with the state from before it.
                            parsingBoldText = ParsingBoldText(currentWordBuffer, parsingBoldText);
                        }
                        processingLine += currentWordBuffer;
                        currentWordBuffer = string.Empty;
                    } else {
                        if (justifyText) {
                            processingLine = JustifyLine(processingLine, maxLineWidth, spaceSize, parsingBoldText, ts);
                        }
                        if (usingRichText) {
                            parsingBoldText = ParsingBoldText(currentWordBuffer, parsingBoldText);
                        }
                        finalString += processingLine + '\n';
                        processingLine = currentWordBuffer;
                        currentWordBuffer = string.Empty;
                    }
                }

                i++;
            }
            string remainderHandler;

            // The last word has no trailing space; it either joins the last line or moves to a
            // line of its own. The final line of output is never justified.
            if (LineBufferPlusWordBufferSize(parsingBoldText, ts, currentWordBuffer, processingLine) > maxLineWidth) {
                if (justifyText) {
                    processingLine = JustifyLine(processingLine, maxLineWidth, spaceSize, parsingBoldText, ts);
                }
                if (usingRichText) {
                    parsingBoldText = ParsingBoldText(currentWordBuffer, parsingBoldText);
                }
                remainderHandler = processingLine + "\n" + currentWordBuffer;
            } else {
                remainderHandler = processingLine + currentWordBuffer;
            }
            finalString += remainderHandler;
            return finalString;
        }

        public string LineWrap(string stringToWrap, int maxLineWidth, TextMesh textMesh) {
            return LineWrap(stringToWrap, maxLineWidth, 0.9f, false, textMesh);
        }

        public string LineWrap(string stringToWrap, int maxLineWidth, float charWrapMaxLinePercentage, TextMesh textMesh) {
            return LineWrap(stringToWrap, maxLineWidth, charWrapMaxLinePercentage, false, textMesh);
        }

        public string LineWrap(string stringToWrap, bool justifyText, int maxLineWidth, TextMesh textMesh) {
            return LineWrap(stringToWrap, maxLineWidth, 0.9f, justifyText, textMesh);
        }

        /// <summary>
        /// A &lt;/b&gt; anywhere in the word ends bold, even if the same word also contains
        /// &lt;b&gt;. Otherwise bold stays on once any word has opened it. Example:
        /// "&lt;b&gt;x&lt;/b&gt; " gives false.
        /// </summary>
        private static bool ParsingBoldText(string currWordBuffer, bool parsingBoldText)
        {
            bool returnVal = parsingBoldText || currWordBuffer.Contains("<b>");
            if (currWordBuffer.Contains("</b>"))
            {
                returnVal = false;
            }
            return returnVal;
        }

        private static float LineBufferPlusWordBufferSize(bool parsingBoldText, TextSizeWhenRenderedInTextMesh ts, string currWordBuffer,
            string currLineBuffer) {
            float width;
            string concatenatedLine = currLineBuffer + currWordBuffer;

            if (ts == null)
                throw new NotImplementedException(
                    "implementar o uso de null no ts. Ele deve simplesmente pegar os .length das strings se for null");

            // When bold was opened on an earlier line, the line buffer holds no <b>, so tags are
            // stripped and the text is wrapped in <b>...</b> to measure it with bold glyphs.
            if (parsingBoldText) {
                width = currLineBuffer.Contains("<b>")
                    ? concatenatedLine.SizeRenderedInTextMesh(ts, 1)
                    : ("<b>" + Strip.AllTags(concatenatedLine) + "</b>").SizeRenderedInTextMesh(ts, 0);
            } else {
                width = concatenatedLine.SizeRenderedInTextMesh(ts, 1);
            }

            return width;
        }

        private static float GetRealWordSize(bool parsingBoldText, string word, TextSizeWhenRenderedInTextMesh ts) {
            return LineBufferPlusWordBufferSize(parsingBoldText, ts, word, string.Empty);
        }

        /// <summary>
        /// A single space or a measured width of 2 or less is returned unchanged. A non-positive
        /// spaceSize or maxLineWidth is logged when DebugErrorsEnabled, and the line is returned as
        /// is.
        /// </summary>
        private static string JustifyLine(string line, int maxLineWidth, float spaceSize, bool parsingBoldText, TextSizeWhenRenderedInTextMesh ts) {
            if (line == " ") {
                return line;
            }

            float actualLineSize = GetRealWordSize(parsingBoldText, line, ts);
            string[] words = line.Split(new char[] { ' ' });

            if (actualLineSize <= 2) {
                return line;
            }

            try {
                if (spaceSize <= 0) {
                    if (GlobalDebugSwitches.DebugErrorsEnabled) {
                        Debug.LogError("The space size of " + spaceSize + " is not valid. spaceSize must be greater than zero. Returning the line without justifying.");
                    }
                    return line;
                }

                if (maxLineWidth <= 0) {
                    if (GlobalDebugSwitches.DebugErrorsEnabled) {
                        Debug.LogError("The maxLineWidth of " + maxLineWidth + " is not valid. maxLineWidth must be greater than zero. Returning the line without justifying.");
                    }
                    return line;
                }


                var ran = new global::System.Random();
                // Instead of re-measuring, each added space raises the estimate by spaceSize, so
                // the loop ends once the estimate is within one space of maxLineWidth. Next
                // excludes its upper bound, so indices run from 0 to Length-3. Emitted lines end
                // with a space, so the split's last element is empty and the last real word never
                // gets padding. A line without spaces gives Next(0,-1), which throws
                // ArgumentOutOfRangeException, and the catch returns the line unchanged.
                while ((actualLineSize) < (maxLineWidth - spaceSize)) {
                    actualLineSize += spaceSize;
                    int randIndex = ran.Next(0, words.Length - 2);
                    words[randIndex] += ' ';
                }
                // Rejoining with single spaces restores the original separators, and the trailing
                // empty element restores the final space.
                return words.Aggregate((x, y) => x + " " + y);
            } catch (ArgumentException e) {
                if (GlobalDebugSwitches.DebugErrorsEnabled) {
                    Debug.LogError("The JustifyLine was called with a wrong parameter and threw the exception: " + e);
                }
                return line;
            }
        }
    }
}
