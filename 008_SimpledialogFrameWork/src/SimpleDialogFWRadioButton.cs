/*
 * A radio button component that mirrors the check box: enabled and checked state choose an image
 * path and a color, with disabled taking precedence over checked. Image decodes the file for the
 * current state or falls back to a Skia-drawn radio image. RadioButtonGroupNo lets the scene
 * collect the buttons of one group; nothing in this class changes other group members when
 * checkedstate changes.
 */
using System;
using System.Linq;
using LanguageExt;
using SKColor = SkiaSharp.SKColor;
using Conversions = SimpledialogFrameWork.Graphics.Gdip.Conversions;
using static LanguageExt.Prelude ;

namespace SimpledialogFrameWork
{
    public class SimpleDialogFWRadioButton : Componentbase
    {
        public string ImageFile;
        public string CheckedImageFile;
        public string DisabledImageFile;
        public string DisabledCheckedImageFile;
        public bool checkedstate;
        /// <summary>
        /// The constructor does not set this, so each radio button is in group 0 until assigned;
        /// the scene's getRadioButtonListGroup matches on this number.
        /// </summary>
        public int RadioButtonGroupNo;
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
        /// The explicit nulls equal the field defaults; DisabledCheckedImageFile also stays null,
        /// so every state is drawn until paths are given.
        /// </summary>
        internal SimpleDialogFWRadioButton(string name, (int,int) location, (int,int)size, bool Checked, bool enabled) : base()
        {
            Name = name;
            LocationTup = location;
            SizeTup = size;
            ImageFile = null;
            CheckedImageFile = null;
            DisabledImageFile = null;
            Enabled = enabled;
            checkedstate = Checked;
        }


        /// <summary>
        /// Whitespace-only text counts as empty: " " gives None, "A" gives Some("A").
        /// </summary>
        internal Option<string> TextNotEmpty { get {
                var textOpt = Optional<string>(Text);

               var retval = textOpt.Bind(x => string.IsNullOrWhiteSpace(x) ? LanguageExt.Prelude.None : Some(x));
                return retval;
        } }

        /// <summary>
        /// Four outcomes: disabled and checked gives DisabledCheckedImageFile, disabled and
        /// unchecked DisabledImageFile, enabled and unchecked ImageFile, enabled and checked
        /// CheckedImageFile.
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
        /// <summary>
        /// Disabled color wins even when checked.
        /// </summary>
        private uint ActiveColor()
        {
            if (Enabled == false)
                return DisabledColorArgb32;
            else if (checkedstate == false)
                return ColorArgb32;
            else
                return CheckedColorArgb32;
        }

        private Option<string> ActivePathOpt()
        {
            var x = ActivePath();
            // File.Exists is false for a null path, so an unset file gives None.
            return System.IO.File.Exists(x) ? Some(ActivePath()) : None;
        }
        internal Option<SkiaSharp.SKImage> Image()
        {
            var bind = from path in ActivePathOpt()
                       from img in Optional(SkiaSharp.SKImage.FromEncodedData(path))
                       select img;

          // A decoded image passes through unchanged; a missing file or a null decode falls back
          // to DrawRadioButtonImage with the current size, active color, background and check
          // state.
          return  bind.BiBind<SkiaSharp.SKImage>(Some, () => Graphics.Skia.DrawSkia.DrawRadioButtonImage(SizeTup, ActiveColor(), BackgroundColorArgb32, checkedstate ) );
        }

    }
}
