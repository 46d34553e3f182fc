/*
 * A button component that picks an image file or a color from its enabled and pressed state, with
 * disabled taking precedence over pressed. Image decodes the file for the current state when it
 * exists and otherwise falls back to the redraw delegate, which by default draws the button with
 * Skia from the button's own fields.
 */
using System;
using Conversions = SimpledialogFrameWork.Graphics.Gdip.Conversions;

namespace SimpledialogFrameWork
{
    public class SimpleDialogFWButton : Componentbase
    {
        
            public string ImageFile;
            public string PressedImageFile;
            public string DisabledImageFile;
        public CFont Font = new CFont();
            public string Text ;

        [System.CLSCompliant(false)]
        public uint ColorArgb32;
            public System.Drawing.Color Color { get => Conversions.ToSysDrawColor(ColorArgb32);set => ColorArgb32 = Conversions.ToUArgb(value); }
        [System.CLSCompliant(false)]
        public uint PressedColorArgb32;
            public System.Drawing.Color PressedColor { get => Conversions.ToSysDrawColor(PressedColorArgb32);set => PressedColorArgb32 = Conversions.ToUArgb(value); }
        [System.CLSCompliant(false)]
        public uint DisabledColorArgb32;
            public System.Drawing.Color DisabledColor { get => Conversions.ToSysDrawColor(DisabledColorArgb32);set => DisabledColorArgb32 = Conversions.ToUArgb(value); }

        
            /// <summary>
            /// Colors are set here rather than by field initializers, so a new button starts green,
            /// dark green when pressed and gray when disabled.
            /// </summary>
            internal SimpleDialogFWButton(string name, (int,int) location, (int,int) size, bool enabled) : base()
            {
                Name = name;
                LocationTup = location;
                SizeTup = size;
                Enabled = enabled;
            Color = System.Drawing.Color.Green;
            PressedColor = System.Drawing.Color.DarkGreen;
            DisabledColor = System.Drawing.Color.Gray;
        }
        /// <summary>
        /// Replaceable fallback renderer; Image calls it when the state's file does not exist or
        /// decoding throws.
        /// </summary>
        internal RedrawButton redraw = (SimpleDialogFWButton button, bool pressed) => Graphics.Skia.DrawSkia.DrawButtonImage(button, pressed);


        /// <summary>
        /// A disabled button returns DisabledImageFile even while pressed.
        /// </summary>
        private string ActivePath(bool pressed)
            {
                if (Enabled == false)
                    return DisabledImageFile;
                else if (pressed == false)
                    return ImageFile;
                else
                    return PressedImageFile;
            }

            /// <summary>
            /// Same precedence as ActivePath: disabled, then unpressed, then pressed.
            /// </summary>
            internal uint ActiveColor(bool pressed)
            {
                if (Enabled == false)
                    return DisabledColorArgb32;
                else if (pressed == false)
                    return ColorArgb32;
                else
                    return PressedColorArgb32;
            }

        internal LanguageExt.Option<SkiaSharp.SKImage> Image(bool pressed)
        {
            LanguageExt.Option<SkiaSharp.SKImage> image;

            // File.Exists returns false for a null or empty path, so an image file that was never
            // set goes straight to the redraw fallback.
            if (System.IO.File.Exists(ActivePath(pressed)))
            {
                try
                {
                    image = LanguageExt.Prelude.Optional(SkiaSharp.SKImage.FromEncodedData(ActivePath(pressed)));
                    // Only an exception leads to redraw; if decoding returns null, image is None,
                    // Map skips the sizing step and None is returned.
                    image = image.Map(SetSizeIfNotSetOrResizeAndDispose);
                }
                catch (Exception) { image = redraw(this, pressed); }
            }
            else { return redraw(this, pressed); }
            return image;
        }

    }
}
