/*
 * Copies the support flags of an IFeatures object into a sequentially laid out struct of ints,
 * with one field per feature after a leading Reserved field. Instances are made only through Of,
 * which reads each Support property and passes it to the private constructor in the same order as
 * the fields. Because the layout is sequential, the field order sets the struct's memory layout,
 * so reordering or inserting fields changes where each value sits.
 */
using System.Runtime.InteropServices;
using static Sig.Wrapper.Common.F;

namespace Sig.DeviceAPI.Wrapper
{
    [StructLayout(LayoutKind.Sequential)]
    public struct StructuredDeviceFeatures
    {
        /// <summary>
        /// IFeatures does not supply this value; the constructor always sets it to 0, so every
        /// feature field starts one int past the start of the struct.
        /// </summary>
        public readonly int Reserved;
        public readonly int ColorDevice;
        public readonly int PortraitMode;
        public readonly int Empen;
        public readonly int EmpenUpdate;
        public readonly int ConfigPromoScreenDelay;
        public readonly int SimpleDialog;
        public readonly int ContinuousScrolling;
        public readonly int SOIFormat;
        public readonly int VCom;
        public readonly int TouchConfig;
        public readonly int EnhancedCryptoId;
        public readonly int OpenStateDetection;
        public readonly int BrightnessChange;
        public readonly int InternalCLK;

        private StructuredDeviceFeatures (
            int colorDevice,
            int portraitMode,
            int empen,
            int empenUpdate,
            int configPromoScreenDelay,
            int simpleDialog,
            int continuousScrolling,
            int soiFormat,
            int vCom,
            int touchConfig,
            int enhancedCryptoId,
            int openStateDetection,
            int brightnessChange,
            int internalCLK
        )
        {
            this.Reserved = 0;
            this.ColorDevice = colorDevice;
            this.PortraitMode = portraitMode;
            this.Empen = empen;
            this.EmpenUpdate = empenUpdate;
            this.ConfigPromoScreenDelay = configPromoScreenDelay;
            this.SimpleDialog = simpleDialog;
            this.ContinuousScrolling = continuousScrolling;
            this.SOIFormat = soiFormat;
            this.VCom = vCom;
            this.TouchConfig = touchConfig;
            this.EnhancedCryptoId = enhancedCryptoId;
            this.OpenStateDetection = openStateDetection;
            this.BrightnessChange = brightnessChange;
            this.InternalCLK = internalCLK;
        }

        /// <summary>
        /// The arguments are positional and all of type int, so the compiler cannot catch a swapped
        /// pair; keep this list, the constructor parameters and the field order aligned.
        /// </summary>
        internal static StructuredDeviceFeatures Of (IFeatures x) => new StructuredDeviceFeatures(
            x.ColorDeviceSupport,
            x.PortraitModeSupport,
            x.EmpenSupport,
            x.EmpenUpdateSupport,
            x.ConfigPromoscreenDelaySupport,
            x.SimpleDialogSupport,
            x.ContinuousScrollingSupport,
            x.SOIFormatSupport,
            x.VCOMSupport,
            x.TouchConfigSupport,
            x.EnhancedCryptoIdSupport,
            x.OpenStateDetectionSupport,
            x.BrightnessChangeSupport,
            x.InternalCLKSupport
        );
    }
}
