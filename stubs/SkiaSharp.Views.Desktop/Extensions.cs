// Stand-in for SkiaSharp.Views.Desktop (not served here): only the conversions the code calls,
// done through a lossless PNG round trip.
using System.Drawing;
using System.Drawing.Imaging;

namespace SkiaSharp.Views.Desktop
{
    public static class Extensions
    {
        /// <summary>
        /// A Skia image with the bitmap's pixels.
        /// </summary>
        public static SKImage ToSKImage(this Bitmap bitmap)
        {
            using var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            return SKImage.FromEncodedData(stream.ToArray());
        }

        /// <summary>
        /// A System.Drawing bitmap with the image's pixels; it keeps its own stream, as GDI+ needs.
        /// </summary>
        public static Bitmap ToBitmap(this SKImage image)
            => new Bitmap(new MemoryStream(image.Encode(SKEncodedImageFormat.Png, 100).ToArray()));
    }
}
