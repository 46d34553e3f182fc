/*
 * Public way to describe where a rectangle goes on a page. Static factories pick one of eight
 * hidden subclasses by anchor corner and by whether a zoom level or an explicit width and height
 * is given. The With methods then adjust the drawing style. Each With call changes this same
 * object and returns it, so calls can be chained and no copy is made.
 */
using System.Drawing;
using Sig.SignAPI.Zoom;

namespace Sig.SignAPI.DocSign
{
    public abstract class Rectangle
    {
        public static Rectangle FromTopLeft(int top, int left, Level zoomLevel)
        {
            return new TopLeftZoomRectangle(top, left, zoomLevel);
        }

        public static Rectangle FromBottomLeft(int bottom, int left, Level zoomLevel)
        {
            return new BottomLeftZoomRectangle(bottom, left, zoomLevel);
        }

        public static Rectangle FromBottomRight(int bottom, int right, Level zoomLevel)
        {
            return new BottomRightZoomRectangle(bottom, right, zoomLevel);
        }

        public static Rectangle FromTopRight(int top, int right, Level zoomLevel)
        {
            return new TopRightZoomRectangle(top, right, zoomLevel);
        }

        /// <summary>
        /// Passing a width and height instead of a Level selects the size variants. The values are
        /// stored as given, without any checks.
        /// </summary>
        public static Rectangle FromTopLeft(int top, int left, int width, int height)
        {
            return new TopLeftSizeRectangle(top, left, width, height);
        }

        public static Rectangle FromBottomLeft(int bottom, int left, int width, int height)
        {
            return new BottomLeftSizeRectangle(bottom, left, width, height);
        }

        public static Rectangle FromBottomRight(int bottom, int right, int width, int height)
        {
            return new BottomRightSizeRectangle(bottom, right, width, height);
        }

        public static Rectangle FromTopRight(int top, int right, int width, int height)
        {
            return new TopRightSizeRectangle(top, right, width, height);
        }

        public Rectangle WithBorderColor(Color borderColor)
        {
            appearance.borderColor = borderColor;
            return this;
        }

        public Rectangle WithBorderWidth(int borderWidth)
        {
            appearance.borderWidth = borderWidth;
            return this;
        }

        public Rectangle WithColor(Color color)
        {
            appearance.color = color;
            return this;
        }

        /// <summary>
        /// A new Appearance is created with each instance, so style changes on one rectangle never
        /// reach another.
        /// </summary>
        internal Appearance appearance = new Appearance();
    }
}
