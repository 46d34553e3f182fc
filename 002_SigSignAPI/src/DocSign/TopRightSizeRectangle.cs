/*
 * A rectangle placed by its distance from the top and right edges, with an explicit width and
 * height.
 */
namespace Sig.SignAPI.DocSign
{
    internal class TopRightSizeRectangle : SizeRectangle, IFromTop, IFromRight
    {
        public int FromTop { get; }
        public int FromRight { get; }

        internal TopRightSizeRectangle(int top, int right, int width, int height) : base(width, height)
        {
            FromTop = top;
            FromRight = right;
        }
    }
}
