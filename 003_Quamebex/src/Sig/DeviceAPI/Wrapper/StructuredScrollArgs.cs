/*
 * Packs a scroll request into a sequentially laid out struct. It holds whether the number is a
 * page number, as an int from Common.F.ToInt, and the requested number.
 */
using System.Runtime.InteropServices;
using Common = Sig.Wrapper.Common;

namespace Sig.DeviceAPI.Wrapper
{
    [StructLayout(LayoutKind.Sequential)]
    public struct StructuredScrollArgs
    {
        private readonly int isPageNumber;
        private readonly int number;

        private StructuredScrollArgs (int isPageNumber, int number)
        {
            this.isPageNumber = isPageNumber;
            this.number = number;
        }

        private static StructuredScrollArgs Of (
            int isPageNumber,
            int number
        ) => new StructuredScrollArgs(isPageNumber, number);

        /// <summary>
        /// This is the only Of overload reachable outside the struct; IsPageNumber goes through
        /// Common.F.ToInt before it is stored.
        /// </summary>
        internal static StructuredScrollArgs Of (ScrollEventArgs e) => new StructuredScrollArgs(
            Common.F.ToInt(e.IsPageNumber),
            e.RequestedNumber
        );

        public static implicit operator Common.HGlobalToFree(StructuredScrollArgs e) =>
            Common.HGlobalToFree.Of(Common.StructMarshal.ToHGlobal(e));
    }
}
