/*
 * A rectangle placed by its distance from the bottom and right edges, with an explicit width and
 * height.
 */
namespace Sig.SignAPI.DocSign
{
    internal class BottomRightSizeRectangle : SizeRectangle, IFromBottom, IFromRight
    {
        public int FromBottom { get; }
        public int FromRight { get; }

        internal BottomRightSizeRectangle(int bottom, int right, int width, int height) : base(width, height)
        {
            FromBottom = bottom;
            FromRight = right;
        }
    }
}
