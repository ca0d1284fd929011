/*
 * Removes tags from strings, either all of them or all except bold, by scanning characters and
 * treating everything from '<' through the next '>' as a tag.
 */
using System;

namespace Assets.Scripts.System.SSUtils.SSStringUtils {
    public static class Strip {
        public static string AllTags(string s) {
            string ss = string.Empty;
            for (int i = 0; i < s.Length; i++) {
                // An unclosed '<' drops the rest of the string, and the loop's i++ steps past the
                // '>'. Example: "a<b>c</b>" gives "ac".
                if (s[i] == '<') {
                    //ignore all chars before the '>'
                    while (i < s.Length && s[i] != '>') {
                        i++;
                    }

                    continue;
                }
                ss += s[i];
            }
            return ss;
        }

        public static string AllTagsButBoldAndCloseAnyOpenBoldTags(string s) {
            string ss = string.Empty; //final string - without any tag but <b>
            string rts = string.Empty; //rich tag string - with all rich text tags
            bool hasOpenedBoldTag = false;
            for (int i = 0; i < s.Length; i++) {
                // Tag text builds up in rts until the next visible character, which is then
                // preceded by <b> or </b> if rts holds one. Other tags are dropped, and rts is
                // cleared only after a bold tag.
                if (s[i] == '<') {
                    while (i < s.Length && s[i] != '>') {
                        rts += s[i];
                        i++;
                    }
                    if (i < s.Length) rts += s[i];
                    continue;
                }

                rts = rts.Replace(" ", string.Empty);

                if (rts.Contains("<b>")) {
                    ss += "<b>" + s[i];
                    hasOpenedBoldTag = true;
                    rts = string.Empty;
                } else if (rts.Contains("</b>")) {
                    ss += "</b>" + s[i];
                    hasOpenedBoldTag = false;
                    rts = string.Empty;
                } else {
                    ss += s[i];
                }
            }
            // Example: "<b>x" becomes "<b>x</b>", and "x</b>y" becomes "<b>x</b>y".
            if (hasOpenedBoldTag) {
                ss += "</b>";
            }
            if (ss.Contains("</b>") && !ss.Contains("<b>")) {
                    ss = "<b>" + ss;
                }
            return ss;
        }
    }
}
