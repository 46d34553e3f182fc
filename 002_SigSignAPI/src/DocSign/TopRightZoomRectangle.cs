/*
 * A rectangle placed by its distance from the top and right edges, and sized by a zoom level.
 */
using Sig.SignAPI.Zoom;

namespace Sig.SignAPI.DocSign
{
    internal class TopRightZoomRectangle : ZoomRectangle, IFromTop, IFromRight
    {
        public int FromTop { get; }
        public int FromRight { get; }

        internal TopRightZoomRectangle(int top, int right, Level zoomLevel) : base(zoomLevel)
        {
            FromTop = top;
            FromRight = right;
        }
    }
}
