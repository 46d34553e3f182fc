/*
 * Integer rectangle helpers for converting to and from dot units, scaling sizes, stripping margins
 * and fitting one rectangle inside another. The conversions go through Transform, which maps
 * position and size with one function per axis and truncates to int. The fitting helpers work on
 * their own: FitsInto compares sizes, ShoveInto moves a rectangle inside a container,
 * ShoveIntersectInto also clips it, and FindFitScale gives the shrink factor needed.
 */
using LanguageExt;
using SkiaSharp;
using System;
using static LanguageExt.Prelude;
using Sig.SignAPI.Zoom;

namespace Sig.SignAPI.DocSign {
    internal class RectangleHelper {
        /// <summary>
        /// Width and Height are mapped on their own, not through Right and Bottom, so each value is
        /// truncated separately.
        /// </summary>
        internal static SKRectI Transform(Func<int, int> xTransform, Func<int, int> yTransform, SKRectI rectangle) =>
            SKRectI.Create(xTransform(rectangle.Left), yTransform(rectangle.Top), xTransform(rectangle.Width), yTransform(rectangle.Height));

        /// <summary>
        /// Dividing by dot size truncates toward zero, e.g. Left 10 with dotWidth 0.3 gives 33.
        /// </summary>
        internal static SKRectI TransformToDots(double dotWidth, double dotHeight, SKRectI rectangleMm) => Transform(
            x => (int)(x / dotWidth),
            y => (int)(y / dotHeight),
            rectangleMm);

        internal static SKRectI TransformFromDots(double dotWidth, double dotHeight, SKRectI rectangleMm) => Transform(
            x => (int)(x * dotWidth),
            y => (int)(y * dotHeight),
            rectangleMm);

        internal static SKRect Zoom(SKRect rectangle, double factor) =>
            SKRect.Create(rectangle.Left, rectangle.Top, (int)(rectangle.Width * factor), (int)(rectangle.Height * factor));

        internal static (int, int) Rescale(int width, int height, double factor) => ((int)(factor * width), (int)(factor * height));

        /// <summary>
        /// Inputs are truncated before scaling, so 10.9 with factor 2 gives 20, not 21.
        /// </summary>
        internal static (int, int) Rescale(double width, double height, double factor) => Rescale((int)width, (int)height, factor);

        internal static int GetMarginDots(double margin, double dotLength) => (int)(margin / dotLength);

        /// <summary>
        /// Right and Bottom stay put: (0,0,100,200) with margins 10 and 20 becomes (10,20,90,180).
        /// </summary>
        internal static SKRectI CalcDisplayAreaSansMargins(SKRectI displayAreaWithMargins, int leftMarginDots, int bottomMarginDots)
        {
            var Src = displayAreaWithMargins;
            return SKRectI.Create(Src.Left + leftMarginDots, Src.Top + bottomMarginDots, Src.Width - leftMarginDots, Src.Height - bottomMarginDots);
        }

        static SKRectI AlignWith(SKRectI set, SKRectI subSet) => SKRectI.Create(set.Left, set.Top, subSet.Width, subSet.Height);

        /// <summary>
        /// Note that a Left aligned .1px wide line will not fit into a Left aligned 0 width SKRect,
        /// while a Center-Aligned .1px wide line will.
        /// To avoid this, we align the destSubSet against the origin
        /// So a zero-width subSet aligned with a Set always returns true.
        /// </summary>
        internal static bool FitsInto(SKRectI set, SKRectI subSet) => set.Contains(AlignWith(set, subSet));

        internal static bool FitsInto(int setWidth, int setHeight, int subSetWidth, int subSetHeight) =>
            !(subSetWidth > setWidth || subSetHeight > setHeight);

        /// <summary>
        /// Size never changes; when subSet is larger than set, the left or top edge wins. Example:
        /// set 0..100, Left 90, Width 20 gives Left 80.
        /// </summary>
        internal static SKRectI ShoveInto(SKRectI set, SKRectI subSet)
        {
            var shoveRight = subSet.Left < set.Left;
            var shoveLeft = set.Right < subSet.Right;
            var left = shoveRight ? set.Left :
                       shoveLeft ? set.Right - subSet.Width : subSet.Left;

            var shoveBelow = subSet.Top < set.Top;
            var shoveAbove = set.Bottom < subSet.Bottom;
            var top = shoveBelow ? set.Top :
                      shoveAbove ? set.Bottom - subSet.Height : subSet.Top;

            return SKRectI.Create(left, top, subSet.Width, subSet.Height);
        }

        internal static SKRectI ShoveIntersectInto(SKRectI set, SKRectI subSet) {
            subSet = ShoveInto(set, subSet);
            // Crops only what still sticks out, which happens when subSet is larger than set.
            subSet.Intersect(set);
            return subSet;
        }

        /// <summary>
        /// Never enlarges: set 100x50 and subSet 200x50 give min(0.5, 1) = 0.5.
        /// </summary>
        internal static double FindFitScale(int setWidth, int setHeight, int subSetWidth, int subSetHeight) =>
            FitsInto(setWidth, setHeight, subSetWidth, subSetHeight) ? 1 :
                Math.Min((double)setWidth / subSetWidth, (double)setHeight / subSetHeight);
    }
}
