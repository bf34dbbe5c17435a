/*
 * Inspector attribute that carries a header string and an optional second text; the one-argument
 * constructor leaves Text null.
 */
using UnityEngine;

namespace Assets.Scripts.System.Attributes
{
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string HeaderText;
        public readonly string Text;

        public HeaderAttribute(string header)
        {
            HeaderText = header;
        }

        public HeaderAttribute(string header, string text)
        {
            HeaderText = header;
            Text = text;
        }
    }
}
