/*
 * Adds an extension that turns a Skia integer size into a (width, height) tuple.
 */
using SkiaSharp;

namespace SimpledialogFrameWork.Graphics.Skia
{
    internal static class Conversions
    {
        internal static (int, int) ToSizeTup(this SKSizeI x) => (x.Width, x.Height); 
    }
}
