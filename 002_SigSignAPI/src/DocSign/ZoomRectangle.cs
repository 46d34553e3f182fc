/*
 * Base for the four corner-anchored rectangles whose size comes from a zoom level.
 */
using Sig.SignAPI.Zoom;

namespace Sig.SignAPI.DocSign
{
    internal class ZoomRectangle : Rectangle
    {
        internal Level ZoomLevel { get; }

        internal ZoomRectangle(Level zoomLevel)
        {
            ZoomLevel = zoomLevel;
        }
    }
}
