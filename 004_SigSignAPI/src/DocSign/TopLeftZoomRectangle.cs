/*
 * Concrete placements anchored at the top-left or top-right corner, each sized either by a zoom
 * Level or by explicit width and height. The anchor offsets are exposed through the IFromTop,
 * IFromLeft and IFromRight properties and, like the size, cannot change after construction.
 * Rectangle's factories are the only place shown that creates them and take top before left or
 * right.
 */
using SkiaSharp;
using Sig.SignAPI.Zoom;

namespace Sig.SignAPI.DocSign {
    internal class TopLeftZoomRectangle : ZoomRectangle, IFromTop, IFromLeft {
        public int FromTop { get; }
        public int FromLeft { get; }
        internal TopLeftZoomRectangle(int top, int left, Level zoomLevel) : base(zoomLevel) {
            FromTop = top;
            FromLeft = left;
        }
    }

    internal class TopLeftSizeRectangle : SizeRectangle, IFromTop, IFromLeft {
        public int FromTop { get; }
        public int FromLeft { get; }
        internal TopLeftSizeRectangle(int top, int left, int width, int height): base(width, height) {
            FromTop = top;
            FromLeft = left;
        }
    }

    internal class TopRightSizeRectangle : SizeRectangle, IFromTop, IFromRight {
        public int FromTop { get; }
        public int FromRight { get; }
        internal TopRightSizeRectangle(int top, int right, int width, int height): base(width, height) {
            FromTop = top;
            FromRight = right;
        }
    }
    internal class TopRightZoomRectangle : ZoomRectangle, IFromTop, IFromRight {
        public int FromTop { get; }
        public int FromRight { get; }
        internal TopRightZoomRectangle(int top, int right, Level zoomLevel) : base(zoomLevel) {
            FromTop = top;
            FromRight = right;
        }
    }

}
