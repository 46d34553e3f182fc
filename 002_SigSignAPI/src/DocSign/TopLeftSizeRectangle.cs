/*
 * A rectangle placed by its distance from the top and left edges, with an explicit width and
 * height.
 */
namespace Sig.SignAPI.DocSign
{
    internal class TopLeftSizeRectangle : SizeRectangle, IFromTop, IFromLeft
    {
        public int FromTop { get; }
        public int FromLeft { get; }

        internal TopLeftSizeRectangle(int top, int left, int width, int height) : base(width, height)
        {
            FromTop = top;
            FromLeft = left;
        }
    }
}
