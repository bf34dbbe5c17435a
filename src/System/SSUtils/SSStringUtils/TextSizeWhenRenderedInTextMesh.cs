/*
 * Measures how wide strings render in a given TextMesh. It puts each string into the mesh for a
 * moment, reads the renderer's bounds, then restores the old text. A Hashtable caches widths: the
 * constructor seeds the space width and the width of 'a'. GetApproximateTextWidth adds a width for
 * each new character it meets, keyed by the char for plain text and by a "<b>c</b>" string for
 * bold. GetFullStringSize renders the whole string instead, except for the single-space cases it
 * answers from the cache.
 */
using UnityEngine;

namespace Assets.Scripts.System.SSUtils.SSStringUtils
{
    public class TextSizeWhenRenderedInTextMesh
    {
        /// <summary>
        /// Per-character widths are scaled by this factor. Whole-string widths from
        /// GetFullStringSize are not.
        /// </summary>
        private const float SizeInTextOffset = 0.99f;

        /// <summary>
        /// Keys mix boxed chars and strings, so ' ' and " " are separate entries.
        /// </summary>
        private readonly global::System.Collections.Hashtable dict;
        private readonly TextMesh textMesh;
        private readonly Renderer renderer;
        private static global::System.Collections.Generic.Dictionary<string, int> _ii;

        public TextSizeWhenRenderedInTextMesh(TextMesh tm)
        {
            textMesh = tm;
            renderer = tm.renderer;

            dict = new global::System.Collections.Hashtable();
            GetSpaceSize();
        }

        public float Width
        {
            // Width of whatever text the mesh currently shows.
            get { return GetFullStringSize(textMesh.text); }
        }

        public float Height
        {
            get { return renderer.bounds.size.y; }
        }

        public float GetFullStringSize(string s, bool stripTags, bool textIsBold)
        {
            return GetFullStringSize(stripTags ? Strip.AllTags(s) : s, textIsBold);
        }

        public float GetFullStringSize(string s, bool textIsBold = false)
        {
            switch (s)
            {
                case " ":
                    return (float)dict[' '];
                case "<b> </b>":
                    return (float)dict["<b> </b>"];
                default:
                    string oldText = textMesh.text;
                    // For bold, existing tags are stripped before the text is wrapped in
                    // <b>...</b>.
                    textMesh.text = textIsBold ? string.Format("<b>{0}</b>", Strip.AllTags(s)) : s;
                    float size = renderer.bounds.size.x;
                    // Restoring the text leaves the mesh showing its own content after the
                    // measurement.
                    textMesh.text = oldText;
                    return size;
            }
        }

        public float GetApproximateTextWidth(string s, bool textIsBold = false)
        {
            float width = 0;
            var chars = s.ToCharArray();
            string oldText = textMesh.text;
            bool parsingBoldText = textIsBold;
            if (parsingBoldText == false)
            {
                foreach (char c in chars)
                {
                    // Bold lookups below use string keys, so they never hit these plain char
                    // entries.
                    if (dict.ContainsKey(c))
                    {
                        width += (float)dict[c];
                    }
                    else
                    {
                        textMesh.text = string.Empty + c;
                        float charSize = renderer.bounds.size.x * SizeInTextOffset;
                        dict.Add(c, charSize);
                        width += charSize;
                    }
                }
            }
            else if (parsingBoldText == true)
            {
                foreach (char c in chars)
                {
                    if (dict.ContainsKey(string.Format("<b>{0}</b>", c)))
                    {
                        width += (float)dict["<b>" + c + "</b>"];
                    }
                    else
                    {
                        textMesh.text = string.Format("<b>{0}</b>", c);
                        float charSize = renderer.bounds.size.x * SizeInTextOffset;
                        dict.Add(string.Format("<b>{0}</b>", c), charSize);
                        width += charSize;
                    }
                }
            }
            textMesh.text = oldText;
            return width;
        }

        private void GetSpaceSize()
        {
            string oldText = textMesh.text;
            textMesh.text = "a";
            float letterSize = renderer.bounds.size.x * SizeInTextOffset;
            textMesh.text = "a a";
            // The gap between two letters is the space. If "a" measures 1.0, it is cached as 0.99.
            // If "a a" then measures 2.5, the space is 2.5 - 1.98 = 0.52.
            float spaceSize = renderer.bounds.size.x - (2 * letterSize);
            dict.Add(' ', spaceSize);
            dict.Add(" ", spaceSize);
            // The bold space key gets the same plain-space width rather than a bold measurement.
            dict.Add("<b> </b>", spaceSize);
            dict.Add('a', letterSize);
            textMesh.text = oldText;
        }
    }
}
