using LanguageExt;
using SkiaSharp;
using static LanguageExt.Prelude;

namespace Sig.SignAPI.Helper
{
    /// <summary>
    /// Image steps of the signing flows: PNG encoding, resizing and surface snapshots. A size
    /// below one pixel gives None.
    /// </summary>
    internal static class ImageHelper
    {
        internal static byte[] ToPngOctets(SKImage image) => image.Encode(SKEncodedImageFormat.Png, 100).ToArray();

        internal static SKImage FlushSnapshot(this SKSurface surface) =>
            SimpledialogFrameWork.Graphics.Skia.ImageHelper.FlushSnapshot(surface);

        /// <summary>
        /// Scales both sides by the same factor.
        /// </summary>
        internal static Option<SKImage> ResizeKeepingAspectRatio(SKImage image, double factor) =>
            Resize(image, (int)(factor * image.Width), (int)(factor * image.Height));

        /// <summary>
        /// Always a new image, so the caller may dispose the source.
        /// </summary>
        internal static Option<SKImage> Resize(SKImage image, int width, int height)
        {
            if (width < 1 || height < 1) return None;
            using var surface = SKSurface.Create(new SKImageInfo(width, height));
            using var paint = new SKPaint { FilterQuality = SKFilterQuality.High };
            surface.Canvas.DrawImage(image, new SKRect(0, 0, width, height), paint);
            return surface.FlushSnapshot();
        }
    }

    /// <summary>
    /// ImageHelper.Resize in the extension form the dialog calls.
    /// </summary>
    internal static class ImageHelperEx
    {
        internal static Option<SKImage> Resize(this SKImage image, int width, int height) =>
            ImageHelper.Resize(image, width, height);
    }
}
