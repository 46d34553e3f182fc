/*
 * A text field component holding text, a font, a character limit, colours as uint ARGB values and
 * an optional picture as encoded bytes. Image returns a plain SKImage rather than an Option: the
 * decoded bytes when present, otherwise one produced by DrawTextFieldImage.
 */
using System;
using System.Drawing;
using System.IO;
using LanguageExt;
using Point = System.Drawing.Point;
using SkiaSharp;
using static SimpledialogFrameWork.Graphics.Gdip.Conversions;
using static SimpledialogFrameWork.Graphics.Skia.DrawSkia;
using static LanguageExt.Prelude;

namespace SimpledialogFrameWork
{
    public class SimpleDialogFWTextField : Componentbase
    {
        public CFont Font = new CFont();
        public int MaxNoOfChars;
        public string Text;
        [CLSCompliant(false)]
        public uint BoxColorArgb32 = (uint)Color.Red.ToArgb();
        [CLSCompliant(false)] public uint BackgroundColorArgb32 = (uint)Color.OrangeRed.ToArgb();

        public bool IsImg;
        public byte[] EncodedImage;

        /// <summary>
        /// Name, location, size and enabled state are assigned in one tuple deconstruction, while
        /// IsImg and EncodedImage stay false and null.
        /// </summary>
        internal SimpleDialogFWTextField(string name, (int,int) location, (int,int) size, bool enabled)
            => (Name, LocationTup, SizeTup, Enabled) = 
                (name, location, size, enabled);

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
        
        public Bitmap bmp
        {
            // As with the box's bmp, each read decodes a new Bitmap, so this throws while
            // EncodedImage is null.
            get => new Bitmap(new MemoryStream(EncodedImage));
            set => EncodedImage = value.ToPng();
        }
        
        /// <summary>
        /// IfNone takes a function, so DrawTextFieldImage runs only when the bytes are missing or
        /// fail to decode.
        /// </summary>
        internal SKImage Image() =>
            Optional(EncodedImage)
                .Bind(x => 
                    Optional(SKImage.FromEncodedData(x)))
            .IfNone(() => 
                DrawTextFieldImage(this));
    }
}
