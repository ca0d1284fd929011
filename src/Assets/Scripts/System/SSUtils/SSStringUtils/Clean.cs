/*
 * Normalises spacing around tags. Runs of spaces collapse to one, a space right after '>' is
 * dropped, and a space is inserted before '<' unless a space or '>' already precedes it.
 */
namespace Assets.Scripts.System.SSUtils.SSStringUtils {
    public static class Clean {
        public static string SanitizeSpaces(string theString) {
            string newString = string.Empty;
            for (int i = 0; i < theString.Length; i++) {
                if (i != 0 && theString[i - 1] == '>' && theString[i] == ' ')
                    continue;
                if (i != 0 && theString[i - 1] == ' ' && theString[i] == ' ')
                    continue;
                newString += theString[i];
                if (i + 1 < theString.Length && theString[i + 1] == '<' && theString[i] != '>' && theString[i] != ' ')
                    newString += ' ';
            }
            return newString;
        }
    }
}
