/*
 * Packs a button event into a sequentially laid out struct that holds the button kind as an int
 * and converts implicitly to Common.HGlobalToFree.
 */
using System.Runtime.InteropServices;
using Common = Sig.Wrapper.Common;

namespace Sig.DeviceAPI.Wrapper
{
    [StructLayout(LayoutKind.Sequential)]
    public struct StructuredButtonArgs
    {
        private readonly int buttonKind;

        private StructuredButtonArgs (int buttonKind)
        {
            this.buttonKind = buttonKind;
        }

        internal static StructuredButtonArgs Of (ButtonEventArgs e) => new StructuredButtonArgs(
            (int)e.ButtonKind
        );

        /// <summary>
        /// The implicit conversion passes the struct to Common.StructMarshal.ToHGlobal and wraps
        /// the result with Common.HGlobalToFree.Of.
        /// </summary>
        public static implicit operator Common.HGlobalToFree(StructuredButtonArgs e) =>
            Common.HGlobalToFree.Of(Common.StructMarshal.ToHGlobal(e));
    }
}
