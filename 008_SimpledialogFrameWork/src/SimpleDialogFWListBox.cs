/*
 * Holds a list box component's settings: the entries in TextArray, the selection as SelectedIndex
 * and SelectedText with an IsMultiSelect flag, a font, and colours kept as uint ARGB behind Color
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SkiaSharp;
using static SimpledialogFrameWork.Graphics.Gdip.Conversions;

namespace SimpledialogFrameWork
{
    public class SimpleDialogFWListBox : Componentbase
    {
        public int SelectedIndex;
        [CLSCompliant(false)] public uint BoxColorArgb32 = (uint)Color.Red.ToArgb();
        [CLSCompliant(false)] public uint BackgroundColorArgb32 = (uint)Color.Transparent.ToArgb();
        [CLSCompliant(false)] public uint DisabledColorArgb32 = (uint)Color.Gray.ToArgb();
        internal Size LabelBoxSize;
        internal int StartLabelPosition;
        /// <summary>
        /// Both lists start empty rather than null, so callers can add entries straight away.
        /// </summary>
        public List<string> SelectedText = new List<string>();
        public List<string> TextArray = new List<string>();
        public bool IsMultiSelect;

        public CFont Font = new CFont();

        /// <summary>
        /// Enabled comes from the caller, and name, location and size are copied into the base
        /// members; SelectedIndex stays at its default of 0.
        /// </summary>
        internal SimpleDialogFWListBox(string name, (int,int) location, (int,int) size, bool enabled)
        {
            Enabled = enabled;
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
