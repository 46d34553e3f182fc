/*
 * A rectangle placed by its distance from the top and left edges, and sized by a zoom level.
 */
using Sig.SignAPI.Zoom;

namespace Sig.SignAPI.DocSign
{
    internal class TopLeftZoomRectangle : ZoomRectangle, IFromTop, IFromLeft
    {
        public int FromTop { get; }
        public int FromLeft { get; }

        internal TopLeftZoomRectangle(int top, int left, Level zoomLevel) : base(zoomLevel)
        {
            FromTop = top;
            FromLeft = left;
        }
    }
}
