// Stand-in for the signature pad's device library (a simulated pad, see SimulatedPad.cs):
// the interfaces, data holders and event arguments the project's code uses.
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using Color = System.Drawing.Color;

namespace Sig.DeviceAPI
{
    /// <summary>The part of the driver the signing flows use.</summary>
    public interface IDriver
    {
        IDeviceProperties? DeviceProperties { get; }
        event EventHandler SignStarted;
        event EventHandler SignFinished;
        event EventHandler<ButtonEventArgs> ButtonEvent;
        bool IsColorPad();
        Error StartSignatureMode(SignMode mode);
        Error StopSignatureCapture();
        Error SetPreliminaryDocumentHash(byte[] hash);
        Error GetEncryptedAESKey(out byte[] encryptedAesKey);
        Error ReadSignatureCertificate(out X509Certificate2 certificate, bool swSign);
        Error ReadSignatureSignedDocumentHash(out byte[] signature);
        Error ReadSignatureBiometricData(out string bioData, int format);
        Error ReadSignatureNotaryInfo(out string notaryInfo);
        Error ReadSignaturePublicNotaryKey(out byte[] notaryKey);
        Error ReadSignatureRTC(out DateTime time);
        Error GetButtonConfig(out ButtonBar bar, ButtonBarMode mode = ButtonBarMode.Sign);
        Error SetButtonConfig(ButtonBar bar, bool persist);
        Error LoadLicensestring(string licence);
    }

    /// <summary>How the signature image is drawn: colours are ARGB.</summary>
    public interface IReadSignatureImageOptions
    {
        Alignments Alignment { get; set; }
        ResizeOptions ResizeOptions { get; set; }
        double LineWidth { get; set; }
        Color LineColor { get; set; }
        Color BackgroundColor { get; set; }
    }

    /// <summary>The colours of the image options as ARGB ints.</summary>
    public static class IReadSignatureImageOptionsEx
    {
        public static void SetLineColor(this IReadSignatureImageOptions o, int argb) => o.LineColor = Color.FromArgb(argb);
        public static void SetBackgroundColor(this IReadSignatureImageOptions o, int argb) => o.BackgroundColor = Color.FromArgb(argb);
        public static int? GetBackgroundColor(this IReadSignatureImageOptions o) => o.BackgroundColor.ToArgb();
    }

    /// <summary>Which certificate and key the pad signs with.</summary>
    public interface ISetCertificate
    {
        Error FromPKCS12File(string p12Path, string password);
        Error Reset();
    }

    public interface IDeviceProperties
    {
        Hardware Hardware { get; }
        IStatus Status { get; }
        IFeatures Features { get; }
        int PadOpenState { get; }
        string CryptoIDInfo { get; }
        IEnumerable<CryptoId> GetCryptoIds();
        IEnumerable<byte[]> GetNotaryKeys();
        bool SetCryptoId(CryptoId id);
        bool SetTransPortProtocol(int protocol);
        int GetTransPortProtocol();
    }

    /// <summary>The pad's state flags (1 set, 0 not).</summary>
    public interface IStatus
    {
        int PadLocked { get; }
        int AdminKeySet { get; }
        int PreDocHashSet { get; }
        int FinalDocHashSet { get; }
        int AesContextSet { get; }
        int RsaSignStatus { get; }
        int BatteryState { get; }
        int RotationButtonVisible { get; }
        int UserScriptExecutionState { get; }
        int ConfigurationState { get; }
        int ErrorFlags { get; }
        int Mode { get; }
        DisplayOrientation DisplayOrientation { get; set; }
        byte Brightness { get; set; }
        byte OpenState { get; }
    }

    /// <summary>What the pad supports (1 yes, 0 no).</summary>
    public interface IFeatures
    {
        int ColorDeviceSupport { get; }
        int PortraitModeSupport { get; }
        int EmpenSupport { get; }
        int EmpenUpdateSupport { get; }
        int ConfigPromoscreenDelaySupport { get; }
        int SimpleDialogSupport { get; }
        int ContinuousScrollingSupport { get; }
        int SOIFormatSupport { get; }
        int VCOMSupport { get; }
        int TouchConfigSupport { get; }
        int EnhancedCryptoIdSupport { get; }
        int OpenStateDetectionSupport { get; }
        int BrightnessChangeSupport { get; }
        int InternalCLKSupport { get; }
    }

    public class Hardware
    {
        public int DisplayWidth { get; init; }
        public int DisplayHeight { get; init; }
        public int DisplayWidthSansButtonBar { get; init; }
        public int DisplayHeightSansButtonBar { get; init; }
        public double DisplayWidthInmm { get; init; }
        public double DisplayHeightInmm { get; init; }
        public int FreeRAMSize { get; init; }
        public int TouchWidth { get; init; }
        public int TouchHeight { get; init; }
        public int VendorID { get; init; }
        public int ProductID { get; init; }
        public string SerialNumber { get; init; } = "";
        public string ProductName { get; init; } = "";
        public string VendorName { get; init; } = "";
        public Version FirmwareVersion { get; init; } = new();
    }

    /// <summary>The buttons of one screen, by kind.</summary>
    public class ButtonBar
    {
        internal ButtonBar(ButtonBarMode mode) => Mode = mode;
        internal ButtonBarMode Mode { get; }
        public Dictionary<ButtonKind, ButtonConfig> Configs { get; } = new();
    }

    public class ButtonConfig
    {
        internal ButtonConfig(ButtonKind kind) => Kind = kind;
        public ButtonKind Kind { get; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public byte R { get; private set; } = 0x30;
        public byte G { get; private set; } = 0x60;
        public byte B { get; private set; } = 0xC0;
        public byte A { get; private set; } = 0xFF;
        public void FromArgb(byte a, byte r, byte g, byte b) => (A, R, G, B) = (a, r, g, b);
        internal ButtonConfig Copy() => (ButtonConfig)MemberwiseClone();
    }

    public class PadFileInfo
    {
        internal PadFileInfo(string name, int size) => (Name, Size) = (name, size);
        public string Name { get; }
        public int Size { get; }
    }

    public class CryptoId
    {
        internal CryptoId(string description, int padCertLength, int padNotaryLength) =>
            (Description, PadCertLength, PadNotaryLength) = (description, padCertLength, padNotaryLength);
        public string Description { get; }
        public int PadCertLength { get; }
        public int PadNotaryLength { get; }
    }

    /// <summary>Outcome of a blocking final hash: a button pressed while the pad signed, if any.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SetFinalDocHashResult
    {
        public Error Error;
        public bool ButtonClicked;
        public ButtonKind ButtonKind;
    }

    public class ButtonEventArgs(ButtonKind buttonKind) : EventArgs
    {
        public ButtonKind ButtonKind { get; } = buttonKind;
    }

    public class PenEventArgs(int x, int y, PenEventType penEventType) : EventArgs
    {
        public int X { get; } = x;
        public int Y { get; } = y;
        public PenEventType PenEventType { get; } = penEventType;
    }

    public class ScrollEventArgs(bool isPageNumber, int requestedNumber) : EventArgs
    {
        public bool IsPageNumber { get; } = isPageNumber;
        public int RequestedNumber { get; } = requestedNumber;
    }

    /// <summary>The driver licence (an XML certificate) last loaded with Driver.LoadLicense.</summary>
    public static class DriverInfo
    {
        internal static byte[] Certificate = [];
        public static byte[] GetDriverCert() => Certificate;
        /// <summary>The simulated pad never stamps a demo mark itself.</summary>
        public static bool MayDemoStamp() => false;
    }
}

namespace Sig.DeviceAPI.Helper
{
    public static class HardwareInfo
    {
        /// <summary>The connected pad's hardware.</summary>
        public static Hardware? Retrieve() => SimulatedPad.Hardware;
    }

    /// <summary>Sizes of a driver's pad; 255 stands for a size that is not known.</summary>
    public static class DisplayHelper
    {
        public static (int, int) GetDisplaySize(IDriver driver) =>
            driver.DeviceProperties?.Hardware is { } h ? (h.DisplayWidth, h.DisplayHeight) : (255, 255);

        public static (int, int) GetDisplaySizeSansBar(IDriver driver) =>
            driver.DeviceProperties?.Hardware is { } h ? (h.DisplayWidthSansButtonBar, h.DisplayHeightSansButtonBar) : (255, 255);

        /// <summary>Millimetres per dot, across and down.</summary>
        public static (double, double) GetPixelSize(IDriver driver) =>
            driver.DeviceProperties?.Hardware is { } h
                ? (h.DisplayWidthInmm / h.DisplayWidth, h.DisplayHeightInmm / h.DisplayHeight)
                : (0d, 0d);
    }
}
