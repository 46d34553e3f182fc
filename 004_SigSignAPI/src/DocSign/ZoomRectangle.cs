/*
 * Rectangle variant sized by a zoom Level instead of explicit dimensions, fixed at construction.
 */
using SkiaSharp;
using Sig.SignAPI.Zoom;
using SkiaSharp.Views.Desktop;

namespace Sig.SignAPI.DocSign {
    internal class ZoomRectangle : Rectangle {
        internal Level ZoomLevel { get; }
        internal ZoomRectangle(Level zoomLevel) {
            ZoomLevel = zoomLevel;
        }
    }
}
