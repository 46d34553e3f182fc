/*
 * Rectangle variant whose size is given as explicit width and height, fixed at construction.
 */
using SkiaSharp;

namespace Sig.SignAPI.DocSign {
    internal class SizeRectangle : Rectangle {
        internal int Width { get; }
        internal int Height { get; }
        internal SizeRectangle(int width, int height) {
            Width = width;
            Height = height;
        }
    }
}
