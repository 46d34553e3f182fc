/*
 * Packs a pen event's X and Y coordinates and its event type, cast to int, into a sequentially
 * laid out struct that converts implicitly to Common.HGlobalToFree.
 */
using System.Runtime.InteropServices;
using Common = Sig.Wrapper.Common;

namespace Sig.DeviceAPI.Wrapper
{
    [StructLayout(LayoutKind.Sequential)]
    public struct StructuredPenArgs
    {
        private readonly int x;
        private readonly int y;
        private readonly int type;

        private StructuredPenArgs (int x, int y, int type)
        {
            this.x = x;
            this.y = y;
            this.type = type;
        }

        internal static StructuredPenArgs Of (PenEventArgs e) => new StructuredPenArgs(
            e.X, e.Y, (int)e.PenEventType
        );

        /// <summary>
        /// Passes the struct to Common.StructMarshal.ToHGlobal and wraps the result with
        /// Common.HGlobalToFree.Of.
        /// </summary>
        public static implicit operator Common.HGlobalToFree(StructuredPenArgs e) =>
            Common.HGlobalToFree.Of(Common.StructMarshal.ToHGlobal(e));
    }
}
