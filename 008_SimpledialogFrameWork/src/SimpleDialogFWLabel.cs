/*
 * Defines two text components, a public label and an internal label box, each holding a name,
 * location, size, font and text. The label box also carries a colour that starts at the gray
 * DefaultColor. In both, TextNotEmpty turns null, empty or whitespace-only text into None.
 */
using LanguageExt;
using Point = System.Drawing.Point;
using SkiaSharp;
using static SimpledialogFrameWork.Graphics.Skia.DrawSkia;
using static LanguageExt.Prelude;

namespace SimpledialogFrameWork
{
    public class SimpleDialogFWLabel : Componentbase
    {
        public CFont Font = new CFont();
        public string Text;

        internal SimpleDialogFWLabel(string name, (int,int) location, (int, int) size)
        {
            Name = name;
            LocationTup = location;
            SizeTup = size;
        }

        /// <summary>
        /// For example, "   " gives None, while " a " gives Some(" a ") with its spaces kept.
        /// </summary>
        internal Option<string> TextNotEmpty => Optional(Text)
            .Bind(x => string.IsNullOrWhiteSpace(x) ? None : Some(x));

    }

    internal class SimpleDialogFWLabelBox : Componentbase
    {
        internal const uint DefaultColor = Graphics.Colors.Gray;
        /// <summary>
        /// DefaultColor is a const, so its value is copied into compiled callers.
        /// </summary>
        internal uint color = DefaultColor;

        internal CFont Font = new CFont();
        internal string Text;

        internal SimpleDialogFWLabelBox(string name, (int, int) location, (int, int) size)
        {
            Name = name;
            LocationTup = location;
            SizeTup = size;
        }

        internal Option<string> TextNotEmpty => Optional(Text)
            .Bind(x => string.IsNullOrWhiteSpace(x) ? None : Some(x));
        
    }
    
}
