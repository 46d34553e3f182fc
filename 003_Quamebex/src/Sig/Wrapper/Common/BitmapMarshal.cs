/*
 * Converts between SkiaSharp images and encoded bytes: a length-prefixed native buffer is copied
 * into a stream and decoded, and an image is encoded as PNG into a stream.
 */
using LanguageExt;
using SkiaSharp;

namespace Sig.Wrapper.Common;

public static class BitmapMarshal
{
    public static Option<SkiaSharp.SKImage> ToSKImage(MemoryStream stream)
    {
        return SkiaSharp.SKImage.FromEncodedData(stream);
    }
    public static Option<MemoryStream> ToMemoryStreamPng(SkiaSharp.SKImage image)
    {
        var ms = new MemoryStream();
        image.Encode(SKEncodedImageFormat.Png,50).SaveTo(ms);
        // Rewinds so the caller reads from the start.
        ms.Seek(0, SeekOrigin.Begin);
        return ms;
    }
    public static Option<SkiaSharp.SKImage> ToBitmapFromLengthPrefixedImage(this nint image)
    {
        return ByteMarshal.FromLengthPrefixedHArray(image)
            .Map(ByteMarshal.ToMemoryStream)
            .Bind(ToSKImage);
    }
}
