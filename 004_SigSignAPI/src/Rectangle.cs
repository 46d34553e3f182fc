/*
 * Public factory for where a signature goes. Each corner-anchored method picks the matching
 * DocSign rectangle for that pair of edges and wraps it in SizeRectangle. Standard returns a
 * marker that holds no coordinates.
 */
using Sig.SignAPI.DocSign;

namespace Sig.SignAPI
{
    public abstract class Rectangle
    {
        public static Rectangle FromTopLeft(int top, int left, int width, int height)
        {
            return new SizeRectangle(new DocSign.TopLeftSizeRectangle(top, left, width, height));
        }

        public static Rectangle FromBottomLeft(int bottom, int left, int width, int height)
        {
            return new SizeRectangle(new DocSign.BottomLeftSizeRectangle(bottom, left, width, height));
        }

        public static Rectangle FromBottomRight(int bottom, int right, int width, int height)
        {
            return new SizeRectangle(new DocSign.BottomRightSizeRectangle(bottom, right, width, height));
        }

        public static Rectangle FromTopRight(int top, int right, int width, int height)
        {
            return new SizeRectangle(new DocSign.TopRightSizeRectangle(top, right, width, height));
        }

        public static Rectangle Standard()
        {
            return new StandardRectangle();
        }
    }

    /// <summary>
    /// Holds no position or size at all.
    /// </summary>
    internal class StandardRectangle : Rectangle
    {
    }

    internal class SizeRectangle : Rectangle
    {
        /// <summary>
        /// RectangleCalculation reads this wrapped rectangle's edges, width and height.
        /// </summary>
        internal readonly DocSign.SizeRectangle sizeRectangle;

        internal SizeRectangle(DocSign.SizeRectangle sizeRectangle)
        {
            this.sizeRectangle = sizeRectangle;
        }
    }
}
