/*
 * Base for the four corner-anchored rectangles that carry an explicit width and height.
 */
namespace Sig.SignAPI.DocSign
{
    internal class SizeRectangle : Rectangle
    {
        internal int Width { get; }
        internal int Height { get; }

        internal SizeRectangle(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
