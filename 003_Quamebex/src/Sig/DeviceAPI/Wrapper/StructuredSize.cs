/*
 * Turns an (int, int) tuple into a sequentially laid out width and height struct; for example,
 * Of((800, 480)) stores width 800 and height 480.
 */
using System.Runtime.InteropServices;

namespace Sig.DeviceAPI.Wrapper
{
    [StructLayout(LayoutKind.Sequential)]
    public struct StructuredSize
    {
        private readonly int width;
        private readonly int height;

        private StructuredSize(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        private static StructuredSize Of(int width, int height) => new StructuredSize(
            width,
            height
        );

        internal static StructuredSize Of((int,int) tup) => Of(tup.Item1, tup.Item2);
    }
}
