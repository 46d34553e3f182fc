/*
 * Integer rectangle arithmetic for converting between lengths and dot counts, scaling sizes,
 * trimming margins, and fitting one rectangle inside another. System.Drawing rectangles are
 * structs passed by value, so each method returns a changed copy and leaves its input unaltered.
 * Every conversion truncates toward zero.
 */
using System;
using System.Drawing;

namespace Sig.SignAPI.DocSign
{
    internal class RectangleHelper
    {
        /// <summary>
        /// X and Width go through xTransform, and Y and Height go through yTransform, so a single
        /// linear scale maps both position and size.
        /// </summary>
        internal static System.Drawing.Rectangle Transform(Func<int, int> xTransform, Func<int, int> yTransform,
                                                   System.Drawing.Rectangle rectangle)
        {
            return new System.Drawing.Rectangle(xTransform(rectangle.X), yTransform(rectangle.Y),
                xTransform(rectangle.Width), yTransform(rectangle.Height));
        }

        internal static System.Drawing.Rectangle TransformToDots(double dotWidth, double dotHeight, System.Drawing.Rectangle rectangleMm)
        {
            // Divides, then truncates: 10 with a dot width of 0.3 gives 33, and the remaining
            // third of a dot is lost.
            var toDotsX = new Func<int, int>(x => (int) (x/dotWidth));
            var toDotsY = new Func<int, int>(y => (int) (y/dotHeight));
            return Transform(toDotsX, toDotsY, rectangleMm);
        }

        internal static System.Drawing.Rectangle TransformFromDots(double dotWidth, double dotHeight, System.Drawing.Rectangle rectangleMm)
        {
            var fromDotsX = new Func<int, int>(x => (int) (x*dotWidth));
            var fromDotsY = new Func<int, int>(y => (int) (y*dotHeight));
            return Transform(fromDotsX, fromDotsY, rectangleMm);
        }

        /// <summary>
        /// Scales only Width and Height while X and Y stay fixed, so the rectangle grows or shrinks
        /// away from its top-left corner.
        /// </summary>
        internal static RectangleF Zoom(RectangleF rectangle, double factor)
        {
            var zoomedRectangle = rectangle;
            zoomedRectangle.Width = zoomedRectangle.Width*(float) factor;
            zoomedRectangle.Height = zoomedRectangle.Height*(float) factor;

            return zoomedRectangle;
        }

        /// <summary>
        /// Example: 100 by 50 at factor 0.75 gives 75 by 37, because 37.5 truncates to 37.
        /// </summary>
        internal static (int, int) Rescale(int width, int height, double factor)
        {
            var newWidth = (int) (factor*width);
            var newHeight = (int) (factor*height);
            return (newWidth, newHeight);
        }

        /// <summary>
        /// The inputs are truncated before scaling, so 10.9 by 5.9 at factor 2 yields 20 by 10
        /// rather than 21 by 11.
        /// </summary>
        internal static (int, int) Rescale(double width, double height, double factor)
        {
            return Rescale((int) width, (int) height, factor);
        }

        internal static int GetMarginDots(double margin, double dotLength)
        {
            return (int) (margin/dotLength);
        }

        /// <summary>
        /// Moves the left edge right by the left margin and narrows the width to match. It then
        /// shortens the height while keeping Y, which raises the bottom edge by the bottom margin.
        /// </summary>
        internal static System.Drawing.Rectangle CalcDisplayAreaSansMargins(System.Drawing.Rectangle displayAreaWithMargins,
            int leftMarginDots, int bottomMarginDots)
        {
            var displayArea = displayAreaWithMargins;
            displayArea.X = displayArea.X + leftMarginDots;
            displayArea.Width = displayArea.Width - leftMarginDots;
            displayArea.Height = displayArea.Height - bottomMarginDots;
            return displayArea;
        }

        private static System.Drawing.Rectangle AlignWith(System.Drawing.Rectangle set, System.Drawing.Rectangle subSet)
        {
            subSet.X = set.X;
            subSet.Y = set.Y;
            return subSet;
        }

        /// <summary>
        /// AlignWith first moves the subset to the set's origin, so only the sizes are compared. A
        /// subset of equal size counts as fitting.
        /// </summary>
        internal static bool FitsInto(System.Drawing.Rectangle set, System.Drawing.Rectangle subSet)
        {
            return set.Contains(AlignWith(set, subSet));
        }

        internal static bool FitsInto(int setWidth, int setHeight, int subSetWidth, int subSetHeight)
        {
            if (subSetWidth > setWidth || subSetHeight > setHeight)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Moves the subset without resizing it, checking horizontally first and then vertically.
        /// The left or top check wins, so a subset wider or taller than the set ends up flush with
        /// the set's left or top edge. Example: a set at 0,0 sized 100 by 100 and a subset at X 90
        /// with width 20 gives X 80.
        /// </summary>
        internal static System.Drawing.Rectangle ShoveInto(System.Drawing.Rectangle set, System.Drawing.Rectangle subSet)
        {
            if (subSet.Left < set.Left)
            {
                subSet.X = set.X;
            }
            else if (set.Right < subSet.Right)
            {
                subSet.X = set.Right - subSet.Width;
            }

            if (subSet.Top < set.Top)
            {
                subSet.Y = set.Y;
            }
            else if (set.Bottom < subSet.Bottom)
            {
                subSet.Y = set.Bottom - subSet.Height;
            }

            return subSet;
        }

        /// <summary>
        /// Clipping only changes anything when the subset is larger than the set. For example, a
        /// subset of width 150 in a set of width 100 is first shoved to the set's X, then cut to
        /// width 100.
        /// </summary>
        internal static System.Drawing.Rectangle ShoveIntersectInto(System.Drawing.Rectangle set, System.Drawing.Rectangle subSet)
        {
            subSet = ShoveInto(set, subSet);
            subSet.Intersect(set);
            return subSet;
        }

        /// <summary>
        /// Never enlarges: it returns 1.0 when the subset already fits, and otherwise the smaller
        /// ratio so that both sides fit. Example: a set of 100 by 100 and a subset of 200 by 50
        /// gives min(0.5, 2.0) = 0.5.
        /// </summary>
        internal static double FindFitScale(int setWidth, int setHeight, int subSetWidth, int subSetHeight)
        {
            if (!FitsInto(setWidth, setHeight, subSetWidth, subSetHeight))
            {
                var scaleW = (double) setWidth/(double) subSetWidth;
                var scaleH = (double) setHeight/(double) subSetHeight;
                return Math.Min(scaleW, scaleH);
            }

            return 1.0;
        }
    }
}
