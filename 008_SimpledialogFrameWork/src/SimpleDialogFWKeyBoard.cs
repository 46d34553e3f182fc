/*
 * Describes an on-screen keyboard: a grid of keys held as rows of columns, colors for the
 * background, keys, pressed keys and key text, and the font that labels the keys. Colors are
 * stored as 32-bit ARGB values with System.Drawing views over them. ToSKPaint turns the font
 * settings and font color into a SkiaSharp paint for key labels.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using SimpledialogFrameWork.Graphics.Skia;
using SKColor = SkiaSharp.SKColor;
using SKPaint = SkiaSharp.SKPaint;
using SKFont = SkiaSharp.SKFont;
using SKFontMetrics = SkiaSharp.SKFontMetrics;
using SKTypeface = SkiaSharp.SKTypeface;
using SKFontStyle = SkiaSharp.SKFontStyle;
using Conversions = SimpledialogFrameWork.Graphics.Gdip.Conversions ;

namespace SimpledialogFrameWork
{
    /// <summary>
    /// Not a Componentbase, so it carries its own name, location and size fields.
    /// </summary>
    public class SimpleDialogFWKeyBoard
    {
        public string Name;
        internal bool ISActive;
        /// <summary>
        /// Outer list is rows, each inner list that row's keys in column order; empty after
        /// construction.
        /// </summary>
        internal List<List<Key>> RowColumnList;
        [System.CLSCompliant(false)]
        public uint ColorArgb32 = Graphics.Colors.Black;

        internal string FontName;
        internal int FontSize;
        /// <summary>
        /// The constructor does not set this, so the keyboard sits at (0,0) until Location or
        /// LocationTup is assigned.
        /// </summary>
        public (int,int) LocationTup;
        public FontStyle FontStyle2;
        /// <summary>
        /// Goes through the framework FontStyle, so assigning Bold | Italic reads back as Regular.
        /// </summary>
        public System.Drawing.FontStyle FontStyle { 
            get => FontStyleConversions.ToSysDrawFontStyle(FontStyle2);
            set => FontStyle2 = FontStyleConversions.ToFontStyle(value);}
        public System.Drawing.Point Location {
            get => new System.Drawing.Point(LocationTup.Item1, LocationTup.Item2);
            set => LocationTup = (value.X, value.Y);
        }

        /// <summary>
        /// Width and height; size reads and writes this same tuple.
        /// </summary>
        public (int,int) SizeTup;
        public System.Drawing.Size size {
            get => new System.Drawing.Size(SizeTup.Item1,SizeTup.Item2); 
            set => SizeTup =  (value.Width, value.Height); }
        [System.CLSCompliant(false)]
        public uint BackgroundColorArgb32;
        public System.Drawing.Color KeyBoardBGColor
        {
            get => Conversions.ToSysDrawColor(BackgroundColorArgb32);
            set => BackgroundColorArgb32 = Conversions.ToUArgb(value);
        }
        [System.CLSCompliant(false)]
        public uint ButtonColorArgb32;
        public System.Drawing.Color KeyBoardButtonColor
        {
            get => Conversions.ToSysDrawColor(ButtonColorArgb32);
            set => ButtonColorArgb32 = Conversions.ToUArgb(value);
        }
        [System.CLSCompliant(false)]
        public uint ButtonPressedColorArgb32;
        public System.Drawing.Color KeyBoardButtonPressedColor
        {
            get => Conversions.ToSysDrawColor(ButtonPressedColorArgb32);
            set => ButtonPressedColorArgb32 = Conversions.ToUArgb(value);
        }
        [System.CLSCompliant(false)]
        public uint FontColorArgb32 ;


        /// <summary>
        /// Takes colors as ARGB values and a framework FontStyle; the keyboard starts inactive with
        /// no rows.
        /// </summary>
        internal SimpleDialogFWKeyBoard(string name, uint backColor, uint buttonColor, uint buttonPressedColor, (int,int) sz, string fontName, int fontSize, FontStyle style, uint fontColor )
        {
            Name = name;
            BackgroundColorArgb32 = backColor;
            ButtonColorArgb32 = buttonColor;
            ButtonPressedColorArgb32 = buttonPressedColor;
            RowColumnList = new List<List<Key>>();
            SizeTup = sz;
            FontName = fontName;
            FontSize = fontSize;
            FontStyle2 = style;
            FontColorArgb32 = fontColor;
            ISActive = false;

        }
        private SKTypeface ToSkTypeFace()
        {
            return SKTypeface.FromFamilyName(FontName, FontStyleConversions.ToSKFontStyle(FontStyle2));
        }
        private SKFont ToSkFont()
        {
            return new SKFont(ToSkTypeFace(), FontSize);
        }
        /// <summary>
        /// Label color comes from FontColorArgb32, not ColorArgb32; a new typeface, font and paint
        /// is built on each call.
        /// </summary>
        internal SKPaint ToSKPaint()
        {
            return new SKPaint(ToSkFont()) { Color = FontColorArgb32 };
        }
    }
}
