/*
 * Converts a rectangle given in document units into display pixels, using the size of one display
 * dot in those units. Edge offsets are divided by the dot size and truncated to whole pixels.
 * Positions are clamped to the display, and each extent is cut so it ends inside the display.
 */
using System;
using LanguageExt;
using Sig.SignAPI.DocSign;
using static LanguageExt.Prelude;

namespace Sig.SignAPI
{
    internal static class RectangleCalculation
    {
        /// <summary>
        /// Example: with a display 800 wide, a dot width of 0.5, and FromRight 40 with Width 100,
        /// defaultWidth is 200. Then x = 800 − 80 − 200 = 520, and the width is min(280, 200) =
        /// 200. The result is None if either dot size is not positive or the rectangle has no
        /// usable horizontal or vertical edge.
        /// </summary>
        internal static Option<(int, int, int, int)> CalcRectangle((int x, int y) disp_p, (double x, double y) pixel,
            SignAPI.SizeRectangle rectangle)
        {
            var defaultWidth = (int) (rectangle.sizeRectangle.Width / pixel.x);

            var mayX = FromLeftEdge(disp_p.x, pixel.x, rectangle.sizeRectangle, defaultWidth);
            var defaultHeight = (int) (rectangle.sizeRectangle.Height / pixel.y);
            var mayY = FromTopEdge(disp_p.y, pixel.y, rectangle.sizeRectangle, defaultHeight);

            // When x is None, 0 is subtracted here, but the query below still returns None.
            var restrictedX_p = disp_p.x - mayX.IfNone(0);
            var restrictedWidth_p = RestrictToInterval(restrictedX_p, defaultWidth);
            var restrictedY_p = disp_p.y - mayY.IfNone(0);
            var restrictedHeight_p = RestrictToInterval(restrictedY_p, defaultHeight);

            return from x in mayX
                from y in mayY
                select (x, y, restrictedWidth_p, restrictedHeight_p);
        }

        /// <summary>
        /// The upper bound comes first: the result is x kept within 0 to max.
        /// </summary>
        internal static int RestrictToInterval(int max, int x)
        {
            return Math.Min(max, Math.Max(0, x));
        }

        internal static Option<int> FromLeftEdge(int displayWidth, double displayDotWidth,
            Sig.SignAPI.DocSign.Rectangle docSignRectangle, int width)
        {
            if (displayDotWidth <= 0)
            {
                return None;
            }

            return (docSignRectangle switch
                {
                    IFromLeft fromLeft => (int) (fromLeft.FromLeft / displayDotWidth),
                    IFromRight fromRight => displayWidth - (int) (fromRight.FromRight / displayDotWidth) - width, 
                    _ => (Option<int>) None
                })
                .Map(x => RestrictToInterval(displayWidth, x));
        }

        internal static Option<int> FromTopEdge(int displayHeight, double displayDotHeight,
            Sig.SignAPI.DocSign.Rectangle docSignRectangle, int height)
        {
            if (displayDotHeight <= 0)
            {
                return None;
            }

            return (docSignRectangle switch
                {
                    IFromTop fromTop => (int) (fromTop.FromTop / displayDotHeight),
                    IFromBottom fromBottom => displayHeight - (int) (fromBottom.FromBottom / displayDotHeight) -
                                              height,
                    _ => (Option<int>) None
                })
                .Map(x => RestrictToInterval(displayHeight, x));
        }
    }
}
