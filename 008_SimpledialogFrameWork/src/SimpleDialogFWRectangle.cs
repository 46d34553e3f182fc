/*
 * A rectangle component that stores only its colour, as a uint ARGB value defaulting to DarkBlue,
 * with the color property converting to and from Color.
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
    public class SimpleDialogFWRectangle : Componentbase
    {
        [CLSCompliant(false)] public uint ColorArgb32 = (uint)Color.DarkBlue.ToArgb();
        internal SimpleDialogFWRectangle(string name, (int,int) location, (int,int) size)
        {
            Name = name;
            LocationTup = location;
            SizeTup = size;
        }
        
        /// <summary>
        /// Every get builds a new Color from ColorArgb32, so the uint field is the single stored
        /// value.
        /// </summary>
        public Color color
        {
            get => ColorArgb32.ToSysDrawColor();
            set => ColorArgb32 = value.ToUArgb();
        }
    }
}
