/*
 * Provides SkiaSharp image operations: resizing, quarter-turn rotation, filling behind
 * transparency, and packing an image into a one-bit-per-pixel byte array. Every operation draws
 * onto a new surface and returns an image taken through FlushSnapshot. SmartResize and
 * ResizeKeepingAspectRatio return the input image itself when a target size is below 1, and
 * SmartResize also does so when the size already matches; otherwise they end in Resize.
 */
using System;
using NLog;
using SkiaSharp;



namespace SimpledialogFrameWork.Graphics.Skia
{
    internal static class ImageHelper
    {
        /// <summary>
        /// Flushes pending drawing before the snapshot is taken, so the returned image holds
        /// everything drawn so far.
        /// </summary>
        internal static SKImage FlushSnapshot(this SKSurface surface)
        {
            surface.Flush();
            return surface.Snapshot();
        }

        private static SKImage Resize(SKImage image, int width, int height)
        {            
            var info = new SKImageInfo(width, height);
            using (var surface = SKSurface.Create(info))
            using (var paint = new SKPaint
            {
                FilterQuality = SKFilterQuality.High
            })
            {
  
                // Stretches the whole image to fill the new size, so the aspect ratio changes
                // unless the caller has already matched it.
                surface.Canvas.DrawImage(image, info.Rect, paint);

                return surface.FlushSnapshot();
            }
        }

        internal static SKImage SmartResize(this SKImage image, int width, int height)
            => width < 1 || height < 1 || ((image.Height == height) && (image.Width == width)) ? image : Resize(image, width, height);

        internal static SKImage ResizeKeepingAspectRatio(this SKImage image, int newWidth, int newHeight)
        {
            SKImage ResizedImage(int width, int height)
            {
                // Uses the smaller scale factor so the image fits inside both limits, for example
                // 200x100 into 100x100 gives ratio 0.5 and a 100x50 result, with fractions
                // truncated by the int cast.
                var ratio = Math.Min((float)height / (float)image.Height, (float)width / (float)image.Width);
                var w = (int)(ratio * image.Width);
                var h = (int)(ratio * image.Height);
                return image.SmartResize(w, h);
            }
            return newWidth < 1 || newHeight < 1 ? image : ResizedImage(newWidth, newHeight);
        }

        internal static SKImage Rotate90(this SKImage image)
        {
            var originalImageInfo = image.Info;
            // Width and height are swapped because a quarter turn exchanges them.
            var rotatedImageInfo = new SKImageInfo(image.Info.Height, image.Info.Width);

            using (var surface = SKSurface.Create(rotatedImageInfo))
            {
                surface.Canvas.Translate(rotatedImageInfo.Width / 2, rotatedImageInfo.Height / 2);
                // The translations around this call rotate about the image centre, and the
                // negative angle turns it counterclockwise.
                surface.Canvas.RotateDegrees(-90);
                surface.Canvas.Translate(-originalImageInfo.Width / 2, -originalImageInfo.Height / 2);
                surface.Canvas.DrawImage(image, 0, 0);
                return surface.FlushSnapshot();
            }
        }

        internal static SKImage Rotate90Clockwise(this SKImage image)
        {
            var originalImageInfo = image.Info;
            var rotatedImageInfo = new SKImageInfo(image.Info.Height, image.Info.Width);

            using (var surface = SKSurface.Create(rotatedImageInfo))
            {
                surface.Canvas.Translate(rotatedImageInfo.Width / 2, rotatedImageInfo.Height / 2);
                surface.Canvas.RotateDegrees(90);
                surface.Canvas.Translate(-originalImageInfo.Width / 2, -originalImageInfo.Height / 2);
                surface.Canvas.DrawImage(image, 0, 0);
                return surface.FlushSnapshot();
            }
        }

        internal static SKImage BlendWithUniformColor(SKImage image, SKColor color)
        {
            var info = image.Info;
            SKSurface surface = SKSurface.Create(info);
            // Fills with the colour first and then draws the image on top, so transparent parts of
            // the image show the colour.
            surface.Canvas.DrawRect(info.Rect, new SKPaint { Color = color, Style = SKPaintStyle.Fill});
            surface.Canvas.DrawImage(image, info.Rect, null);
            return surface.FlushSnapshot();
        }


        internal static byte[] BwRender(this SKImage image)
        {
            byte[] ReorderedBitmapData(SKPixmap bitmap, Predicate<SKColor> isBlack)
            {
                // Rows are packed in bands of eight, and rows after the last full band of eight
                // are not read.
                var height = bitmap.Height / 8;
                var width = bitmap.Width;
                var newData = new byte[width * height];
                int newData_ndx = 0;
                int bit_tracker = 0;
                while(height > 0)
                {
                    for(var nColumns = 0; nColumns < width; nColumns++)
                    {
                        byte eightBits = 0;
                        for(var ndx = bit_tracker; ndx < bit_tracker + 8; ndx++)
                        {
                            var current_bit = bitmap.GetPixelColor(nColumns, ndx);
                            // The top row of the band goes to the lowest bit, so for a 16x16 image
                            // a set pixel at column 3, row 10 sets bit 2 of byte 19, which is band
                            // 1 times 16 plus 3.
                            var bit = (byte)(isBlack(current_bit) ? 1 << (ndx - bit_tracker) : 0);
                            eightBits |= bit;
                        }
                        newData[newData_ndx] = eightBits;
                        newData_ndx++;
                    }
                    height--;
                    bit_tracker += 8;
                }
                    
                    return newData;
            }
            // Any pixel whose red, green or blue channel is below 255 counts as set, so only pure
            // white gives a zero bit.
            return ReorderedBitmapData(image.ToRasterImage().PeekPixels(), (c) => c.Red < 255 || c.Green < 255 || c.Blue < 255);
        }
    }
}
