/*
 * Extension helpers that move between System.Drawing types and the plain forms the components
 * store: colours as uint ARGB values, sizes and points as int tuples, and bitmaps as PNG bytes.
 */
using System.Drawing;
using System.Linq;
using static SimpledialogFrameWork.Graphics.Gdip.Conversions;
using static LanguageExt.Prelude;
using LanguageExt;
using StringAlignment = System.Drawing.StringAlignment;


namespace SimpledialogFrameWork.Graphics.Gdip {
    internal static class Conversions {
        internal static Bitmap Resize(this Bitmap bitmap, int width, int height) =>
            new Bitmap(bitmap, width, height);
        
        /// <summary>
        /// The cast keeps the bit pattern in the default unchecked context, so opaque colours
        /// become large values. For example, Red's ToArgb of -65536 becomes 4294901760, and
        /// ToSysDrawColor casts it back.
        /// </summary>
        internal static uint ToUArgb(this Color c) => 
            (uint) c.ToArgb();

        internal static Color ToSysDrawColor(this uint c) =>
            Color.FromArgb((int) c);

        internal static (int, int) ToSizeTup(this Size s) =>
            (s.Width, s.Height);
        internal static (int, int) ToLocationTup(this Point p) =>
            (p.X, p.Y);
        
        internal static byte[] ToPng(this Bitmap bmp) {
            var stream = new System.IO.MemoryStream();
            bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            return stream.ToArray();
        }
    }
}
