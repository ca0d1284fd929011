/*
 * Measures how wide strings render in a given TextMesh by temporarily setting its text, reading
 * the renderer's world-space bounds and restoring the previous text. A Hashtable caches widths,
 * keyed by char for plain glyphs and by "<b>c</b>" strings for bold ones. The constructor seeds
 * the cache with the widths of 'a' and of a space.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSStringUtils {
    public class TextSizeWhenRenderedInTextMesh {
        private const float SizeInTextOffset = .99f;

        private readonly Hashtable dict;

        private readonly TextMesh textMesh;
        private readonly Renderer renderer;

        public TextSizeWhenRenderedInTextMesh(TextMesh tm) {
            textMesh = tm;
            renderer = tm.GetComponent<Renderer>();
            dict = new Hashtable();
            GetSpaceSize();
        }

        public float Width {
            get {
                return GetFullStringSize(textMesh.text);
            }
        }

        public float Height {
            get {
                return renderer.bounds.size.y;
            }
        }
        
        public float GetFullStringSize(string s, bool stripTags, bool textIsBold) {
            return GetFullStringSize(stripTags ? Strip.AllTags(s) : s, textIsBold);
        }

        /// <summary>
        /// A lone space and "&lt;b&gt; &lt;/b&gt;" come from the cache seeded in the constructor;
        /// any other string, including an empty one, is rendered. Bold mode strips tags and wraps
        /// the text in &lt;b&gt;...&lt;/b&gt;.
        /// </summary>
        public float GetFullStringSize(string s, bool textIsBold = false) {
            switch (s) {
                case " ":
                    return (float) dict[' '];
                case "<b> </b>":
                    return (float) dict["<b> </b>"];
            }
            string lastText = textMesh.text;
            textMesh.text = textIsBold ? string.Format("<b>{0}</b>", Strip.AllTags(s)) : s; //Garante que somente o texto que est� sendo verificado est� no text renderer
            float width = renderer.bounds.size.x;
            textMesh.text = lastText;
            return width;
        }

        /// <summary>
        /// Sums cached single-character widths, each scaled by 0.99, instead of rendering the whole
        /// string. A cache miss renders that character once and stores its width for later calls.
        /// </summary>
        public float GetApproximateTextWidth(string s, bool textIsBold = false) {
            // bold is always true, so the branches reduce to textIsBold false and true.
            bool bold = true;
            float finalSize = 0f;
            char[] chars = s.ToCharArray();
            string fullOldString = textMesh.text;
            if (textIsBold == !bold) {
                foreach (char c in chars) {
                    if (dict.ContainsKey(c)) {
                        finalSize += (float) dict[c];
                    } else {
                        textMesh.text = string.Empty + c;
                        float len = renderer.bounds.size.x*SizeInTextOffset;
                        dict.Add(c, len);
                        finalSize += len;
                    }
                }
            } else if (textIsBold == bold) {
                float len;
                foreach (char c in chars) {
                    if (dict.ContainsKey(string.Format("<b>{0}</b>", c))) {
                        finalSize += (float) dict["<b>" + c + "</b>"];
                    } else {
                        textMesh.text = string.Format("<b>{0}</b>", c);
                        len = renderer.bounds.size.x*SizeInTextOffset;
                        dict.Add(string.Format("<b>{0}</b>", c), len);
                        finalSize += len;
                    }
                }
            }
            textMesh.text = fullOldString;
            return finalSize;
        } 

        /// <summary>
        /// The space width is the gap left after two 'a' glyphs. With "a" 1.0 wide (0.99 after
        /// scaling) and "a a" 2.5 wide, a space is 2.5 - 1.98 = 0.52. Being called only from the
        /// constructor on a new table keeps these Add calls from meeting duplicate keys.
        /// </summary>
        private void GetSpaceSize() {
            string oldtext = textMesh.text;
            textMesh.text = "a";
            float aSize = renderer.bounds.size.x*SizeInTextOffset;
            textMesh.text = "a a";
            float spaceSize = renderer.bounds.size.x - 2*aSize;
            dict.Add(' ', spaceSize);
            dict.Add(" ", spaceSize);
            dict.Add("<b> </b>", spaceSize);
            dict.Add('a', aSize);
            textMesh.text = oldtext;
        }
    }
}
