using System.Linq;
using Assets.Scripts.System.Constants;
using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSStringUtils {
    public class ParsersHelper {
        public readonly string[] RawTextLines;

        public ParsersHelper(string rawText) {
            RawText = rawText;
            // Text is split on '\n' only, so "\r\n" text keeps a '\r' at each line end.
            // LineIsValid rejects such lines.
            RawTextLines = RawText.Split('\n');
        }

        public string RawText {
            get;
            private set;
        }

        /// <summary>
        /// Verifies if a line contains windows line ending chars
        /// </summary>
        /// <param name="line">the string to be checked</param>
        /// <returns>true if the string does not contains the char '\r'</returns>
        public bool LineIsValid(string line) {
            if (!line.Contains('\r'))
                return true;
            if (GlobalDebugSwitches.DebugErrorsEnabled)
                Debug.LogError("ItemsDescriptions txt file contains windows line endings! This is game breaking and should be fixed!");
            return false;
        }
    }
}
