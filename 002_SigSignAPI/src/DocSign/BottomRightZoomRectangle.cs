/*
 * A rectangle placed by its offsets from the bottom and right edges and sized by a zoom level. The
 * constructor's second argument is stored as FromRight.
 */
using Sig.SignAPI.Zoom;

namespace Sig.SignAPI.DocSign
{
    internal class BottomRightZoomRectangle : ZoomRectangle, IFromBottom, IFromRight
    {
        public int FromBottom { get; }
        public int FromRight { get; }

        internal BottomRightZoomRectangle(int bottom, int left, Level zoomLevel) : base(zoomLevel)
        {
            FromBottom = bottom;
            FromRight = left;
        }
    }
}
