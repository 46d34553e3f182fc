/*
 * Describes one key of an on-screen keyboard: its trimmed label, a pressed flag, and its position
 * and size. Position and size are kept as integer tuples, and the System.Drawing properties
 * convert to and from them. Rect turns the tuples into a Skia rectangle, and IsBackspace compares
 * the label with the backspace marker.
 */
using System;
using System.Drawing;
using SKPoint = SkiaSharp.SKPoint;
using SKSize = SkiaSharp.SKSize;
using SKRect = SkiaSharp.SKRect;

namespace SimpledialogFrameWork
{
    public class Key
    {
        const string backspaceText = "BS";

        private string _text;
        public string Text
        { get => _text;
            // Trimming means a label set as " BS " still counts as backspace. Setting null throws,
            // because Trim is called on it.
            set { _text = value.Trim(); } }
        public bool Pressed;

        public  (int,int) LocationTup;
        public Point Location { get => new Point(LocationTup.Item1, LocationTup.Item2);set=>LocationTup=( value.X, value.Y); }

        public (int,int) SizeTup;
        public System.Drawing.Size size { get => new System.Drawing.Size(SizeTup.Item1, SizeTup.Item2);set => SizeTup=(  value.Width, value.Height);}
       
        internal bool IsBackspace()
        {
            return IsBackspace( Text);
        }
        internal static bool IsBackspace(string text)
        {
            return backspaceText == text;
        }

        internal SKRect Rect()
        {
            // SKRect takes left, top, right and bottom, so location (10,20) with size (30,40)
            // gives edges 10, 20, 40 and 60.
            return new SKRect( LocationTup.Item1, LocationTup.Item2, LocationTup.Item1 + SizeTup.Item1, LocationTup.Item2 + SizeTup.Item2);
        }
    }
}
