/*
 * Holds a dialog box whose colours are stored as unsigned 32-bit ARGB values and shown as
 * System.Drawing.Color through properties that convert on each get and set. Its picture is kept
 * only as encoded bytes in EncodedImage. The bmp property turns those bytes into a Bitmap and back
 * through PNG. Image() hands the bytes to Skia and falls back to drawing the box from its own
 * fields.
 */
using System;
using System.Drawing;
using System.IO;
using LanguageExt;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using SkiaSharp;
using static SimpledialogFrameWork.Graphics.Gdip.Conversions;
using static SimpledialogFrameWork.Graphics.Skia.DrawSkia;
using static LanguageExt.Prelude;

namespace SimpledialogFrameWork
{
    public class SimpleDialogFWBox : Componentbase
    {
        [CLSCompliant(false)]
        public uint ColorArgb32 = (uint)Color.Red.ToArgb();
        [CLSCompliant(false)]
        public uint LineColorArgb32 = (uint) Color.Red.ToArgb();
        [CLSCompliant(false)]
        public uint BackgroundColorArgb32 = (uint) Color.RosyBrown.ToArgb();
        [CLSCompliant(false)]
        public uint DisabledColorArgb32 = (uint) Color.Gray.ToArgb();
        public byte[] EncodedImage;
        public (int, int) AbsoluteLocationTup;
        // ReSharper disable once IdentifierTypo
        public bool Bitmapcaptured;
        public bool IsDrawLine;
        internal bool IsSignActive;

        /// <summary>
        /// The one starting location fills both AbsoluteLocationTup and LocationTup.
        /// Bitmapcaptured, IsDrawLine and IsSignActive all start false.
        /// </summary>
        internal SimpleDialogFWBox(string name, (int,int) loc, (int,int) sz, bool enabled) => 
            (Name, AbsoluteLocationTup, LocationTup, Enabled, SizeTup, Bitmapcaptured, IsDrawLine, IsSignActive) = 
            (name, loc, loc, enabled, sz, false, false, false);
        
        // ReSharper disable once UnusedMember.Global // framework property
        public Point AbsoluteLocation
        {
            get => new Point(AbsoluteLocationTup.Item1, AbsoluteLocationTup.Item2);
            set => AbsoluteLocationTup = (value.X, value.Y);
        }
        
        // ReSharper disable once UnusedMember.Global
        public Color BoxColor
        {
            get => ColorArgb32.ToSysDrawColor();
            set => ColorArgb32 = value.ToUArgb();
        }
        
        // ReSharper disable once UnusedMember.Global
        public Color LineColor
        {
            get => LineColorArgb32.ToSysDrawColor();
            set => LineColorArgb32 = value.ToUArgb();
        }
        
        public Color DisabledColor
        {
            get => DisabledColorArgb32.ToSysDrawColor();
            set => DisabledColorArgb32 = value.ToUArgb();
        }
        
        // ReSharper disable once UnusedMember.Global
        public Color BackGroundColor
        {
            get => BackgroundColorArgb32.ToSysDrawColor();
            set => BackgroundColorArgb32 = value.ToUArgb();
        }

        public Bitmap bmp
        {
            // Each read decodes EncodedImage into a new Bitmap, so every caller gets its own
            // object to dispose. A null EncodedImage makes the MemoryStream constructor throw.
            get => new Bitmap(new MemoryStream(EncodedImage));
            // Setting converts the bitmap to PNG bytes, so later reads return a PNG-decoded copy,
            // not the object that was assigned.
            set => EncodedImage = value.ToPng();
        }
        /// <summary>
        /// Null bytes and bytes that Skia cannot decode both become None. BiBind then swaps in
        /// DrawBoxImage(this), which gets the whole box and so sees its current colours and flags.
        /// </summary>
        internal Option<SKImage> Image() =>
            Optional(EncodedImage)
                .Bind(x => 
                    Optional(SKImage.FromEncodedData(x))).BiBind(
                    Some, 
                    () => DrawBoxImage(this));
    }

}
