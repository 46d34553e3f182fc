/*
 * A rectangle placed by its distance from the bottom and left edges, with an explicit width and
 * height.
 */
namespace Sig.SignAPI.DocSign
{
    internal class BottomLeftSizeRectangle : SizeRectangle, IFromBottom, IFromLeft
    {
        public int FromBottom { get; }
        public int FromLeft { get; }

        internal BottomLeftSizeRectangle(int bottom, int left, int width, int height) : base(width, height)
        {
            FromBottom = bottom;
            FromLeft = left;
        }
    }
}
