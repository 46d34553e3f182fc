/*
 * A text-entry component holding a font, text, a character limit and two colours. The colours are
 * stored as unsigned 32-bit ARGB values and exposed as System.Drawing.Color through properties
 * that convert on every get and set. TextNotEmpty returns None for null, empty or whitespace-only
 * text.
 */
using System;
using System.Drawing;
using LanguageExt;
using Point = System.Drawing.Point;
using SkiaSharp;
using static SimpledialogFrameWork.Graphics.Gdip.Conversions;
using static SimpledialogFrameWork.Graphics.Skia.DrawSkia;
using static LanguageExt.Prelude;

namespace SimpledialogFrameWork
{
    public class SimpleDialogFWRichText : Componentbase
    {
        public CFont Font = new CFont();
        /// <summary>
        /// The constructor does not set this field, so it stays 0 until assigned.
        /// </summary>
        public int MaxNoOfChars;
        public string Text;
        [CLSCompliant(false)]
        public uint BoxColorArgb32 = (uint) Color.Red.ToArgb();
        [CLSCompliant(false)] public uint BackgroundColorArgb32 = (uint) Color.OrangeRed.ToArgb();

        // ReSharper disable once IdentifierTypo
        internal int CursurLocation;

        internal SimpleDialogFWRichText(string name, (int,int) location, (int,int) size, bool enabled)
        {
            Name = name;
            LocationTup = location;
            SizeTup = size;
            Enabled = enabled;
            // The cursor starts at 1, not 0. Nothing in this class keeps it within Text's length
            // or MaxNoOfChars.
            CursurLocation = 1;
        }

        internal Option<string> TextNotEmpty => Optional(Text)
            .Bind(x => string.IsNullOrWhiteSpace(x) ? None : Some(x));

        // ReSharper disable once UnusedMember.Global
        public Color BoxColor
        {
            get => BoxColorArgb32.ToSysDrawColor();
            set => BoxColorArgb32 = value.ToUArgb();
        }

        public Color BackGroundColor
        {
            get => BackgroundColorArgb32.ToSysDrawColor();
            set => BackgroundColorArgb32 = value.ToUArgb();
        }
        
    }

}
