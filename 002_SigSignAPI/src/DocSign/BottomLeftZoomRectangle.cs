/*
 * A rectangle placed by its distance from the bottom and left edges, and sized by a zoom level
 * instead of a width and height.
 */
using Sig.SignAPI.Zoom;

namespace Sig.SignAPI.DocSign
{
    internal class BottomLeftZoomRectangle : ZoomRectangle, IFromBottom, IFromLeft
    {
        public int FromBottom { get; }
        public int FromLeft { get; }

        internal BottomLeftZoomRectangle(int bottom, int left, Level zoomLevel) : base(zoomLevel)
        {
            FromBottom = bottom;
            FromLeft = left;
        }
    }
}
