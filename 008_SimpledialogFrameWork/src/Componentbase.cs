/*
 * Holds a component's position, size, enabled flag and pressed state, and turns them into
 * SkiaSharp rectangles for drawing. The tuple fields are the stored state; Location and size are
 * copies built from them on each access.
 */
using System.Drawing;
using SimpledialogFrameWork.Graphics.Skia;

namespace SimpledialogFrameWork
{
    public class Componentbase
    {
       

		public string Name;
        public System.Drawing.Point Location
        {
            get { return new Point(LocationTup.Item1, LocationTup.Item2); }
            set { LocationTup = (value.X, value.Y); }
        }

        public (int, int) LocationTup;

        public bool Enabled = true;

        public System.Drawing.Size size
        {
            get { return new Size(SizeTup.Item1, SizeTup.Item2); }
            set { SizeTup = (value.Width, value.Height); }
        }

        public (int, int) SizeTup;

        internal bool Pressedstate = false;        
        /// <summary>
        /// A zero size counts as unset, so the component takes the image's size. Otherwise a
        /// mismatched image is resized and disposed, so callers must use only the returned image.
        /// </summary>
        private protected SkiaSharp.SKImage SetSizeIfNotSetOrResizeAndDispose(SkiaSharp.SKImage image)
        {
            if (size != default &&  (image.Info.Size.ToSizeTup() != SizeTup))
            {
                var newimage = image.SmartResize(size.Width, size.Height);
                image.Dispose();
                return newimage;
            }
            SizeTup = image.Info.Size.ToSizeTup();
            return image;
        }
        /// <summary>
        /// Bounds in parent coordinates: location (10,20) with size (30,40) gives left 10, top 20,
        /// right 40, bottom 60.
        /// </summary>
        internal SkiaSharp.SKRect Rect()
        {
            return new SkiaSharp.SKRect(LocationTup.Item1, LocationTup.Item2,
                LocationTup.Item1 + SizeTup.Item1, LocationTup.Item2 + SizeTup.Item2);
        }
        
        /// <summary>
        /// Same extent as Rect but with its origin at zero.
        /// </summary>
        internal SkiaSharp.SKRect SizeRect()
        {
            return new SkiaSharp.SKRect(0, 0,
                SizeTup.Item1, SizeTup.Item2);
        }
    }
}
