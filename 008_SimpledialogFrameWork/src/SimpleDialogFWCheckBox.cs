/*
 * A check box component that chooses among four image files and three colors from its enabled and
 * checked state. Image returns the decoded file for the current state when it exists and decodes,
 * and otherwise a Skia-drawn box built from the size, active color, background color and check
 * state. TextNotEmpty lets callers treat a blank caption as absent.
 */
using System;
using System.Linq;
using Conversions = SimpledialogFrameWork.Graphics.Gdip.Conversions;

namespace SimpledialogFrameWork
{
    public class SimpleDialogFWCheckBox : Componentbase
    {
        public string ImageFile;
        public string CheckedImageFile;
        public string DisabledImageFile;
        public string DisabledCheckedImageFile;
        public bool checkedstate;
        public CFont Font = new CFont();
        public string Text;
        [System.CLSCompliant(false)]
        public uint ColorArgb32 = Graphics.Colors.Blue;
        public System.Drawing.Color Color { get => Conversions.ToSysDrawColor(ColorArgb32);set => ColorArgb32 = Conversions.ToUArgb(value); }
        [System.CLSCompliant(false)]
        public uint CheckedColorArgb32 = Graphics.Colors.Blue;
        public System.Drawing.Color CheckedColor { get => Conversions.ToSysDrawColor(CheckedColorArgb32);set => CheckedColorArgb32 = Conversions.ToUArgb(value); }
        [System.CLSCompliant(false)]
        public uint DisabledColorArgb32 = Graphics.Colors.Gray;
        public System.Drawing.Color DisabledColor { get => Conversions.ToSysDrawColor(DisabledColorArgb32);set => DisabledColorArgb32 = Conversions.ToUArgb(value); }
        [System.CLSCompliant(false)]
        public uint BackgroundColorArgb32 = Graphics.Colors.Transparent;
        public System.Drawing.Color BackGroundColor { get => Conversions.ToSysDrawColor(BackgroundColorArgb32);set => BackgroundColorArgb32 = Conversions.ToUArgb(value); }

        /// <summary>
        /// All image paths stay null here, so Image draws the box until a path is assigned.
        /// </summary>
        internal SimpleDialogFWCheckBox(string name, (int,int) location, (int,int) size, bool Checked, bool enabled) : base()
        {
            Name = name;
            LocationTup = location;
            SizeTup = size;
            Enabled = enabled;
            checkedstate = Checked;
        }

        /// <summary>
        /// Disabled is tested first: disabled and checked gives DisabledCheckedImageFile, enabled
        /// and unchecked gives ImageFile.
        /// </summary>
        private string ActivePath()
        {
            if (Enabled == false)
            {
                if (checkedstate == false)
                    return DisabledImageFile;
                else
                    return DisabledCheckedImageFile;
            }
            else if (checkedstate == false)
                return ImageFile;
            else
                return CheckedImageFile;
        }

        private uint ActiveColor()
        {
            if (Enabled == false)
                return DisabledColorArgb32;
            else if (checkedstate == false)
                return ColorArgb32;
            else
                return CheckedColorArgb32;
        }


        /// <summary>
        /// Null, "" and "   " all give None; "OK" gives Some("OK").
        /// </summary>
        internal LanguageExt.Option<string> TextNotEmpty
        {
            get
            {
                var textOpt = LanguageExt.Prelude.Optional(Text);
                return textOpt.Bind(x => string.IsNullOrWhiteSpace(x) ? LanguageExt.Prelude.None : LanguageExt.Prelude.Some(x));
                
            }
        }

        private LanguageExt.Option<string> ActivePathOpt()
        {
            var x = ActivePath();
            // File.Exists is false for a null path, so unset paths give None.
            return System.IO.File.Exists(x) ? LanguageExt.Prelude.Some(ActivePath()) : LanguageExt.Prelude.None;
        }

        internal LanguageExt.Option<SkiaSharp.SKImage> Image()
        {
            // Either step can yield None: the file is missing, or the decoder returns null.
            var bind = from path in ActivePathOpt()
                       from img in LanguageExt.Prelude.Optional(SkiaSharp.SKImage.FromEncodedData(path))
                       select img;

            // BiBind keeps a decoded image as is; on None it asks DrawCheckBoxImage for a
            // replacement sized by SizeTup.
            return bind.BiBind<SkiaSharp.SKImage>(LanguageExt.Prelude.Some, () => Graphics.Skia.DrawSkia.DrawCheckBoxImage(SizeTup, ActiveColor(), BackgroundColorArgb32, checkedstate));
        }

    }
}
