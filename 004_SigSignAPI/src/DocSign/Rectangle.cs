/*
 * Public placement rectangle built only through the factories, which pick one of eight internal
 * subclasses by anchor corner and by sizing, either a zoom Level or explicit width and height. The
 * fluent With methods write into the instance's own appearance object and return the same
 * instance, so settings can be chained after a factory call.
 */
using SkiaSharp;
using Sig.SignAPI.Zoom;
using System.Drawing;

namespace Sig.SignAPI.DocSign {
    public abstract class Rectangle {
        internal Appearance appearance = new Appearance();
        public static Rectangle FromTopLeft(int top, int left, Level zoomLevel) => new TopLeftZoomRectangle(top, left, zoomLevel);

        public static Rectangle FromBottomLeft(int bottom, int left, Level zoomLevel) => new BottomLeftZoomRectangle(bottom, left, zoomLevel);

        public static Rectangle FromBottomRight(int bottom, int right, Level zoomLevel) => new BottomRightZoomRectangle(bottom, right, zoomLevel);

        public static Rectangle FromTopRight(int top, int right, Level zoomLevel) => new TopRightZoomRectangle(top, right, zoomLevel);

        public static Rectangle FromTopLeft(int top, int left, int width, int height) => new TopLeftSizeRectangle(top, left, width, height);

        public static Rectangle FromBottomLeft(int bottom, int left, int width, int height) => new BottomLeftSizeRectangle(bottom, left, width, height);

        public static Rectangle FromBottomRight(int bottom, int right, int width, int height) => new BottomRightSizeRectangle(bottom, right, width, height);

        public static Rectangle FromTopRight(int top, int right, int width, int height) => new TopRightSizeRectangle(top, right, width, height);

        public Rectangle WithBorderColor(int color32) {
            // The int is reinterpreted bit for bit as uint, so a negative packed ARGB value such
            // as -16711936 becomes 0xFF00FF00, opaque green, with alpha kept in the top byte.
            appearance.borderColor = new SKColor((uint)color32);
            return this;
        }

        /// <summary>
        /// Color.ToArgb packs alpha, red, green and blue into one int, which the int overload then
        /// reinterprets for SKColor.
        /// </summary>
        public Rectangle WithBorderColor(Color borderColor) => WithBorderColor(borderColor.ToArgb());

        public Rectangle WithBorderWidth(int borderWidth) {
            appearance.borderWidth = borderWidth;
            return this;
        }

        public Rectangle WithColor(int color32) {
            appearance.color = new SKColor((uint)color32);
            return this;
        }

        public Rectangle WithColor(Color color) => WithColor(color.ToArgb());
    }
}
