/*
 * Flattens a SetFinalDocHashResult into a sequentially laid out struct of three ints: the error,
 * whether a button was clicked, and the button kind.
 */
using System.Runtime.InteropServices;
using static Sig.Wrapper.Common.F;

namespace Sig.DeviceAPI.Wrapper
{
    [StructLayout(LayoutKind.Sequential)]
    public struct StructuredSetFinalDocHashResult
    {
        private readonly int error;
        private readonly int buttonClicked;
        private readonly int buttonKind;

        private StructuredSetFinalDocHashResult(int error, int buttonClicked, int buttonKind)
        {
            this.error = error;
            this.buttonClicked = buttonClicked;
            this.buttonKind = buttonKind;
        }

        internal static StructuredSetFinalDocHashResult Of(
            int error,
            int buttonClicked,
            int buttonKind
        ) => new StructuredSetFinalDocHashResult(error, buttonClicked, buttonKind);

        /// <summary>
        /// Error and ButtonKind are cast to int and ButtonClicked is converted with ToInt; the int
        /// overload of Of then builds the struct in field order.
        /// </summary>
        internal static StructuredSetFinalDocHashResult Of(SetFinalDocHashResult x) => Of(
            (int)x.Error,
            x.ButtonClicked.ToInt(),
            (int)x.ButtonKind
        );
    }
}
