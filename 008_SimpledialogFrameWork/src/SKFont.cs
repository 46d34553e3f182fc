/*
 * Translates the framework's FontStyle values to and from System.Drawing and SkiaSharp styles, and
 * holds a font description in CFont. CFont's System.Drawing-typed properties read and write the
 * same stored framework-typed fields, so both forms stay in step. Drawing code calls ToSKPaint to
 * turn name, style, size and color into a SkiaSharp paint.
 */
using System;
using SkiaSharp;
using SKColor = SkiaSharp.SKColor;
using SKPaint = SkiaSharp.SKPaint;
using SKFont = SkiaSharp.SKFont;
using SKFontMetrics = SkiaSharp.SKFontMetrics;
using SKTypeface = SkiaSharp.SKTypeface;
using SKFontStyle = SkiaSharp.SKFontStyle;
using Conversions = SimpledialogFrameWork.Graphics.Gdip.Conversions;
using System.Runtime.CompilerServices;

namespace SimpledialogFrameWork
{
    static class FontStyleConversions
    {
        internal static System.Drawing.FontStyle ToSysDrawFontStyle(this FontStyle style)
        {
            // Matches exact values only, so a combined flag value such as Bold | Italic hits no
            // case and maps to Regular, as does Strikeout.
            switch (style)
            {
                case FontStyle.Italic:
                    return System.Drawing.FontStyle.Italic;

                case FontStyle.Bold:
                    return System.Drawing.FontStyle.Bold;
                case FontStyle.Underline:
                    return System.Drawing.FontStyle.Underline;

                default:
                    return System.Drawing.FontStyle.Regular;
            }
        }
        /// <summary>
        /// Italic, Bold and Underline round-trip with ToSysDrawFontStyle; any other value,
        /// combinations included, becomes Normal.
        /// </summary>
        internal static FontStyle ToFontStyle(this System.Drawing.FontStyle style)
        {
            switch (style)
            {
                case System.Drawing.FontStyle.Italic:
                    return FontStyle.Italic;

                case System.Drawing.FontStyle.Bold:
                    return FontStyle.Bold;
                case System.Drawing.FontStyle.Underline:
                    return FontStyle.Underline;

                default:
                    return FontStyle.Normal;
            }
        }

        internal static SKFontStyle ToSKFontStyle(this FontStyle style)
        {
            switch (style)
            {

                case FontStyle.Bold:
                    return SKFontStyle.Bold;
                case FontStyle.Italic:
                    return SKFontStyle.Italic;
                case FontStyle.Underline:
                    return SKFontStyle.BoldItalic;

                default:
                    return SKFontStyle.Normal;
            }
        }
    }

    /// <summary>
    /// Font settings kept as framework types; color and Style convert on every get and set rather
    /// than storing a second copy.
    /// </summary>
    public class CFont
    {
        public string Name;
        public FontStyle Style2;
        /// <summary>
        /// Passed straight to SKFont as the text size, 16 unless changed.
        /// </summary>
        public int Size = 16;
        [System.CLSCompliant(false)]
        public uint ColorArgb32 = Graphics.Colors.Black;

        public System.Drawing.Color color
        {
            get => Conversions.ToSysDrawColor(ColorArgb32);
            set => ColorArgb32 = Conversions.ToUArgb(value);
        }

        /// <summary>
        /// Setting Style to Bold | Italic stores Normal in Style2, so reading Style back gives
        /// Regular.
        /// </summary>
        public System.Drawing.FontStyle Style
        {
            get => FontStyleConversions.ToSysDrawFontStyle(Style2);
            set => Style2 = FontStyleConversions.ToFontStyle(value);
        }

        private SKTypeface ToSkTypeFace()
        {
            return SKTypeface.FromFamilyName(Name, FontStyleConversions.ToSKFontStyle(Style2));
        }
        private SKFont ToSkFont()
        {
            return new SKFont(ToSkTypeFace(), Size);
        }
        /// <summary>
        /// Each call builds a new typeface, font and paint from the current fields, so later field
        /// changes need another call to take effect.
        /// </summary>
        internal SKPaint ToSKPaint()
        {
            return new SKPaint(ToSkFont()) { Color = ColorArgb32 };
        }
    }

}
