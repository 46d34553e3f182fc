/*
 * Default field rectangle style: transparent fill, red border of width 2.
 */
using SkiaSharp;

namespace Sig.SignAPI.DocSign
{
    internal class Appearance
    {
        internal SKColor color = SKColors.Transparent;
        internal SKColor borderColor = SKColors.Red;
        internal int borderWidth = 2;
    }
}
