using SkiaSharp;

namespace Sig.PdfClient
{
    static class DemoStamper
    {
        private const string demoText = "Demo version";

        /// <summary>Recursively makes the text smaller by factor 0.9 until it is contained
        /// in the rectangle. The value 0.9 is giving about 10 iterations between
        /// the min(width, height) of the maximum rectangle and zero.</summary>
        /// <param name="maxSize">The rectangle to fit the text in</param>
        /// <param name="paint">The current paint giving the textsize.</param>
        /// <returns>Font size that should make the text fit the rectangle.</returns>
        private static SKPaint FittingFontSize(SKRect maxSize, SKPaint paint)
        {
            // Casting to int truncates, so a size of 5 becomes 4, and sizes below 2 shrink to 0
            // and then keep returning size 0.
            SKPaint SmallerTextSizeThan(SKPaint s)
            {
                var font = s.Clone();
                font.TextSize = (int) (0.9 * s.TextSize);
                return font;
            }

            // The text is measured at the same left edge and vertical center where Stamp later
            // draws it.
            var bounds = PathBounds(paint.GetTextPath(demoText, maxSize.Left, maxSize.Top + maxSize.Height / 2));
            // Recursion ends only once the text fits. With a starting size of 100 the sizes go 90,
            // 81, 72 and so on.
            return maxSize.Contains(bounds)
                ? paint
                : FittingFontSize(maxSize, SmallerTextSizeThan(paint));
        }

        internal static SKImage Stamp(SKImage image)
        {
            var paint = new SKPaint {Color = SKColors.Red, TextSize = image.Height};
            // The text must fit in the top quarter of the image, at full width.
            var rect = SKRect.Create(0, 0, image.Width, image.Height / 4);
            var font = FittingFontSize(rect, paint);
            // Copies the image onto a new surface, so the input image is not modified.
            using var surface = SKSurface.Create(image.Info);
            surface.Canvas.DrawImage(image, 0, 0);
            surface.Canvas.DrawText(demoText,
                                    rect.Left,
                                    rect.Top + rect.Height / 2.0f,
                                    font);
            var snapshot = surface.Snapshot();
            return snapshot;
        }

        /// <summary>
        /// Falls back to the normalized stored bounds when no tight bounds can be computed.
        /// </summary>
        internal static SKRect PathBounds(SKPath path) =>
            path.GetBounds(out var rect) ? rect : path.Bounds.Standardized;
    }
}
