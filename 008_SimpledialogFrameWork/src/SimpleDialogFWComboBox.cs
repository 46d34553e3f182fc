/*
 * Holds the settings of a combo box component: box, background and disabled colours stored as uint
 * ARGB with Color properties over them, the list of entries, the current selection and a font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SkiaSharp;
using static SimpledialogFrameWork.Graphics.Gdip.Conversions;

namespace SimpledialogFrameWork
{
    public class SimpleDialogFWComboBox : Componentbase
    {
        /// <summary>
        /// These uint fields hold the stored values; the Color properties below convert to and from
        /// them on every get and set.
        /// </summary>
        [CLSCompliant(false)] public uint BoxColorArgb32 = (uint)Color.Red.ToArgb();
        [CLSCompliant(false)] public uint BackgroundColorArgb32 = (uint)Color.Transparent.ToArgb();
        [CLSCompliant(false)] public uint DisabledColorArgb32 = (uint)Color.Gray.ToArgb();
        /// <summary>
        /// Unlike the font, TextArray and SelectedText get no initial value, so they stay null
        /// until the caller assigns them.
        /// </summary>
        public List<string> TextArray;
        public CFont Font = new CFont();
        internal Size LabelBoxSize;
        internal int StartLabelPosition;
        public List<string> SelectedText;
        public bool IsMultiSelect;
        internal SimpleDialogFWComboBox(string name, (int,int) location, (int,int) size)
        {
            Name = name;
            LocationTup = location;
            SizeTup = size;
        }
        // ReSharper disable once UnusedMember.Global
        public Color BoxColor
        {
            get => BoxColorArgb32.ToSysDrawColor();
            set => BoxColorArgb32 = value.ToUArgb();
        }
        // ReSharper disable once UnusedMember.Global
        public Color DisabledColor
        {
            get => DisabledColorArgb32.ToSysDrawColor();
            set => DisabledColorArgb32 = value.ToUArgb();
        }
        public Color BackGroundColor
        {
            get => BackgroundColorArgb32.ToSysDrawColor();
            set => BackgroundColorArgb32 = value.ToUArgb();
        }
    }

}
