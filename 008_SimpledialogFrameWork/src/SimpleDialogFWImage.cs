/*
 * Shows an image read from ImageFile. The bytes are loaded on first use and cached, then decoded
 * with Skia and passed through SetSizeIfNotSetOrResizeAndDispose.
 */
using LanguageExt;
using Point = System.Drawing.Point;
using SkiaSharp;
using static SimpledialogFrameWork.Internal.IO;
using static LanguageExt.Prelude;


namespace SimpledialogFrameWork
{
    public class SimpleDialogFWImage : Componentbase
    {
        public string ImageFile;
        private Option<byte[]> _image;
        /// <summary>
        /// Do stores the bytes only when the read returns Some, so later calls skip the file. A
        /// failed read leaves _image as None and is tried again next time.
        /// </summary>
        private Option<byte[]> EncodedImage => 
            _image.BiBind(Some, 
                () => ReadAllBytes(ImageFile)).Do(x =>
                    _image = x);
        
        internal SimpleDialogFWImage(string name, (int,int) location, (int,int) size)
        {
            Name = name;
            LocationTup = location;
            SizeTup = size;
        }
        internal Option<SKImage> Image() =>
            EncodedImage
                .Bind(x => 
                    Optional(SKImage.FromEncodedData(x)))
                .Map(SetSizeIfNotSetOrResizeAndDispose);
    }
}
