/*
 * Text wrapper holding its text and a MeasuredWord struct that pairs a word with its measured
 * width.
 */
#region Using Statements
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Fentato.Engine
{
    public class TextWrapper
    {
        struct MeasuredWord
        {
            public string word;
            public float width;
        }

        string text;
    }
}
