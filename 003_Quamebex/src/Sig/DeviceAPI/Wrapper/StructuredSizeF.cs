/*
 * Double-precision counterpart of the size struct: Of takes a (double, double) tuple and stores
 * Item1 as width and Item2 as height, in that field order.
 */
using System.Runtime.InteropServices;

namespace Sig.DeviceAPI.Wrapper
{
    [StructLayout(LayoutKind.Sequential)]
    public struct StructuredSizeF
    {
        private readonly double width;
        private readonly double height;

        private StructuredSizeF(double width, double height)
        {
            this.width = width;
            this.height = height;
        }

        private static StructuredSizeF Of(double width, double height) => new StructuredSizeF(
            width,
            height
        );

        internal static StructuredSizeF Of((double,double) tup) => Of(tup.Item1, tup.Item2);
    }
}
