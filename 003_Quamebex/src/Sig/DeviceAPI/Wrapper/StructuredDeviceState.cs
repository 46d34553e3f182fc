/*
 * Takes a snapshot of an IStatus in a sequentially laid out struct of ints, built only through Of.
 * Of reads each status property and casts Mode and DisplayOrientation to int. The private
 * constructor assigns the values to fields whose declared order fixes the struct's memory layout.
 * IsValid and ButtonEvent are not taken from IStatus; both are set to constants.
 */
using System.Runtime.InteropServices;
using static Sig.Wrapper.Common.F;

namespace Sig.DeviceAPI.Wrapper
{
    [StructLayout(LayoutKind.Sequential)]
    public struct StructuredDeviceState
    {
        public readonly int IsValid;
        public readonly int PadLocked;
        public readonly int AdminKeySet;
        public readonly int PreDocHashSet;
        public readonly int FinalDocHashSet;
        public readonly int AesContextSet;
        public readonly int Mode;
        public readonly int Rotated;
        public readonly int RsaSignStatus;
        public readonly int ButtonEvent;
        public readonly int BatteryState;
        public readonly int RotationButtonVisible;
        public readonly int Brightness;
        public readonly int OpenState;
        public readonly int UserScriptExecutionState;
        public readonly int ConfigurationState;
        public readonly int ErrorFlags;

        private StructuredDeviceState (
            int padLocked,
            int adminKeySet,
            int preDocHashSet,
            int finalDocHashSet,
            int aesContextSet,
            int mode,
            int rotated,
            int rsaSignStatus,
            int batteryState,
            int rotationButtonVisible,
            int brightness,
            int openState,
            int userScriptExecutionState,
            int configurationState,
            int errorFlags
        )
        {
            // Every instance built by this constructor has IsValid = 1; only a default-initialized
            // struct, with all fields zero, has IsValid = 0.
            this.IsValid = 1;

            this.PadLocked = padLocked;
            this.AdminKeySet = adminKeySet;
            this.PreDocHashSet = preDocHashSet;
            this.FinalDocHashSet = finalDocHashSet;
            this.AesContextSet = aesContextSet;
            this.Mode = mode;
            // Rotated receives the DisplayOrientation value that Of passes, as an int.
            this.Rotated = rotated;
            this.RsaSignStatus = rsaSignStatus;
            // ButtonEvent has no constructor parameter and is always 0 here, so from rsaSignStatus
            // onward the parameters sit one position off from the fields.
            this.ButtonEvent = 0;
            this.BatteryState = batteryState;
            this.RotationButtonVisible = rotationButtonVisible;
            this.Brightness = brightness;
            this.OpenState = openState;
            this.UserScriptExecutionState = userScriptExecutionState;
            this.ConfigurationState = configurationState;
            this.ErrorFlags = errorFlags;
        }

        /// <summary>
        /// The arguments are positional ints in constructor order; the enum values Mode and
        /// DisplayOrientation are cast to int first.
        /// </summary>
        internal static StructuredDeviceState Of (IStatus status) => new StructuredDeviceState(
            status.PadLocked,
            status.AdminKeySet,
            status.PreDocHashSet,
            status.FinalDocHashSet,
            status.AesContextSet,
            (int)status.Mode,
            (int)status.DisplayOrientation,
            status.RsaSignStatus,
            status.BatteryState,
            status.RotationButtonVisible,
            status.Brightness,
            status.OpenState,
            status.UserScriptExecutionState,
            status.ConfigurationState,
            status.ErrorFlags
        );
    }
}
