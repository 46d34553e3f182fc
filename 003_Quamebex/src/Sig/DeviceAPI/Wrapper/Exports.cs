using NLog;
using SkiaSharp;
using System;
using System.Linq;
using Sig.DeviceCom;
using Sig.Shared.Helper;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using Sig.DeviceAPI.Helper;
using Sig.DeviceCom.Constants;
using Sig.Crypto.Extensions;
using Sig.DeviceAPI.Helper.Constants;
using LanguageExt;
using Sig.DeviceAPI.Helper.Extensions;
using Sig.DeviceAPI.Helper.Extension;
using Sig.DeviceAPI.Helper.Models;
using Sig.Wrapper.Common;

namespace Sig.DeviceAPI.Wrapper;

public static partial class Exports
{
    /// <summary>
    /// Shared by all exports. The driver is created lazily on first use and is replaced only
    /// through SetDriver or cleared by CleanUp.
    /// </summary>
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    private static readonly object lockExports = new();
    private static Driver? _driver;

    /// <summary>
    /// The first export that needs a driver creates a HID one when none exists yet, or when Free or
    /// FreeAll has disposed the last one, so the caller does not have to call SetCommunicationType
    /// first.
    /// </summary>
    internal static Driver GetDriver() =>
        _driver is { } driver && MemoryTree.HasDisposable(driver) ? driver : SetDriver();

    /// <summary>
    /// Falls back to a default-constructed Driver when the factory returns null, so GetDriver never
    /// yields null.
    /// </summary>
    private static Driver SetDriver() =>
        SetDriver(Driver.FromCommunicationType(CommunicationType.HID, "127.0.0.1", "8888") ?? new Driver());

    /// <summary>
    ///     Unmanaged export to free resources
    /// </summary>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int CleanUp() => CleanUpNet();

    internal static int CleanUpNet()
    {
        logger.Debug("Clean up initiated ...");
        // The driver is disposed before FreeAll. It is also in the memory tree, so its Dispose may
        // run a second time there.
        _driver?.Dispose();

        logger.Debug("Freeing Memory initiated ...");
        MemoryTree.Free();
        var res = 0;

        logger.Debug("Freeing Returned error = {err}", res);
        // Cleared last so the next export call builds a fresh HID driver through GetDriver.
        _driver = null;
        return res;
    }

    /// <summary>
    ///     Unmanaged export to set communication type
    /// </summary>
    /// <param name="comType"></param>
    /// <param name="address"></param>
    /// <returns>true (0, 1) or false (-1)</returns>
    [UnmanagedCallersOnly]
    public static int SetCommunicationType(int comType, IntPtr address, int port) =>
        FromCommunicationType(comType, address, port)
            .Map(SetDriver)
            .Match(_ => LastError.SetReturn(0)(), LastError.SetReturn(-1));

    /// <summary>
    /// Events are moved from the old driver to the new one, so callbacks fire only for the active
    /// driver. The old driver is left in the memory tree and is freed only on CleanUp.
    /// </summary>
    private static Driver SetDriver(Driver driver)
    {
        if(_driver is not null)
            _driver.UnRegisterEvents();

        _driver = driver;
        _driver.RegisterEvents();

        // Every driver ever set is registered, so CleanUp frees replaced drivers as well as the
        // current one.
        MemoryTree.Add(DisposableToFree.Of(_driver));
        return _driver;
    }

    private static Option<Driver> FromCommunicationType(int comType, IntPtr address, int port) =>
        ParseCommunicationType(comType)
            .Bind(theComType => FromCommunicationType(theComType, address, port));

    /// <summary>
    /// HID ignores the address and port. Other transports need a readable address string, or None
    /// is returned and SetCommunicationType reports -1.
    /// </summary>
    private static Option<Driver> FromCommunicationType(CommunicationType comType, IntPtr address, int port) =>
        comType switch
        {
            CommunicationType.HID =>
                Prelude.Optional(Driver.FromCommunicationType(CommunicationType.HID, String.Empty, string.Empty)),

            _ =>
                address
                    .ToManagedString()
                    .SelectMany(theAddress => Prelude.Optional(Driver.FromCommunicationType(comType, theAddress, port.ToString())),
                                (theAddress, theDriver) => theDriver)
        };

    /// <summary>
    ///     Unmanaged export to all devices connected to the computer
    /// </summary>
    /// <returns>IntPtr containing PChar for each connected device</returns>
    [UnmanagedCallersOnly]
    public static IntPtr EnumerateDevices() => EnumerateDevicesNet(0);

    /// <summary>
    ///     Unmanaged export to all devices connected to the computer filtered by device kind
    /// </summary>
    /// <returns>IntPtr containing PChar for each connected device</returns>
    [UnmanagedCallersOnly]
    public static IntPtr EnumerateDevicesFilter(int filter) => EnumerateDevicesNet(filter);

    private static IntPtr EnumerateDevicesNet(int dk) => MayEnumerateDevicesNet(dk).MemReturn();

    private static IEnumerable<string> MayEnumerateDevicesNet(int dk)
    {
        // Any driver error or a null list is collapsed into an empty list. The caller cannot tell
        // a failure from "no devices".
        var res = GetDriver().EnumerateDevices(out var deviceNames, out var _, ParseFilterDeviceKind(dk));
        if (res != Error.OK || deviceNames is null)
            return new List<string>();

        return deviceNames;
    }

    /// <summary>
    ///     Unmanaged export to to search all device kind
    /// </summary>
    /// <returns>IntPtr containing PChar for each connected device</returns>
    [UnmanagedCallersOnly]
    public static IntPtr DeviceSearch(int filter) => DeviceSearchNet(filter);

    private static IntPtr DeviceSearchNet(int filter) => MaySearchDevices(filter).MemReturn();

    private static IEnumerable<string> MaySearchDevices(int dk)
    {
        // The search waits on the driver with a fixed timeout of 2, so this export blocks for that
        // long.
        var res = GetDriver().DeviceSearch(out var deviceNames, searchTimeout: 2, ParseFilterDeviceKind(dk));
        if (res != Error.OK || deviceNames is null)
            return new List<string>();

        return deviceNames;
    }

    #region Initialisation and options

    /// <summary>
    ///     Unmanaged export to set the language to be used on the driver and the signature pad
    /// </summary>
    /// <param name="language">desired language</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int SetLanguage(int language) => GetDriver().SetLanguage(ParseLanguage(language)).SetReturnError();

    /// <summary>
    ///     Unmanaged export to set the desired device to sign with
    /// </summary>
    /// <param name="deviceName">name of device</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int SetDevice(IntPtr deviceName) => SetDeviceNet(deviceName);

    private static int SetDeviceNet(IntPtr deviceName)
    {
        // A null or unreadable name string yields INVALID_HANDLE_VALUE without touching the
        // driver.
        var res = deviceName.ToManagedString()
            .Map(device => GetDriver().SetDevice(device));
        return res.Match(error => (int)error,
                         () => (int)Error.INVALID_HANDLE_VALUE);
    }

    /// <summary>
    ///     Unmanaged export to start screen with sign option and parse
    /// </summary>
    /// <param name="signMode">Signature process mode</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int StartSignatureMode(int signMode) =>
        GetDriver().StartSignatureMode(ParseSignMode(signMode)).SetReturnError();

    /// <summary>
    ///     Unmanaged export to return encoded signature image as IntPtr
    ///     HBitmap (GDI Bitmap) and caller is responsible for de-allocating,
    ///     otherwise the value will leak memory
    /// </summary>
    /// <param name="width">Width of image</param>
    /// <param name="height">Height of image</param>
    /// <returns>Image as bitmap</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetSignatureImageAsHBitmap(int width, int height) =>
        GetSignatureImageAsHBitmapNet(width, height);

    /// <summary>
    /// The PNG bytes are decoded into a GDI+ bitmap and turned into an HBITMAP. The handle is
    /// registered for freeing by the memory tree. HBITMAPs are Windows' own, so elsewhere this
    /// yields a zero pointer with -1.
    /// </summary>
    private static IntPtr GetSignatureImageAsHBitmapNet(int width, int height) =>
        ReadEncodedSignatureImage(width, height)
            .Filter(_ => OperatingSystem.IsWindows())
            .Map(octets => new Bitmap(new MemoryStream(octets)))
            .Map(bitmap => bitmap.GetHbitmap())
            .Map(HBitmapToFree.Of)
            .Do(AddToMemoryTree)
            .Match(x => (AddressableToFree)x, LastError.SetReturnZero(-1));

    /// <summary>
    ///     Unmanaged export to return encoded signature as a raw data pointer to allocated heap space as an image as a .png format.
    ///     The caller is responsible for dis-allocating, otherwise memory will leak!
    ///     The returned pointer operates as an array:
    ///     0: Size of data in bytes (32-bit integer)
    ///     4: Byte encoded image data, for instance 0x89 0x50 0x4E 0x47 .. in the case of a PNG image
    /// </summary>
    /// <param name="width">Width of image</param>
    /// <param name="height">Height of image</param>
    /// <returns>Image as a .png format</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetSignatureImageAsPng(int width, int height) => GetSignatureImageAsPngNet(width, height);

    private static IntPtr GetSignatureImageAsPngNet(int width, int height) =>
        ReadEncodedSignatureImage(width, height)
            .Map(ByteMarshal.ToLengthPrefixedHArray)
            .Map(HGlobalToFree.Of)
            .Do(AddToMemoryTree)
            .Match(x => (AddressableToFree)x, LastError.SetReturnZero(-1));

    private static Option<byte[]> ReadEncodedSignatureImage(int width, int height)
    {
        // Width and height are passed straight to the driver, which decides how it scales or
        // rejects them.
        var error = GetDriver().ReadSignatureImage(width, height, out var image);
        if (error != Error.OK || image is null)
        {
            // On failure the image exports return a zero pointer with -1 as the last error, not
            // the driver's error code.
            logger.Error("Something went wrong, {error}", error);
            return Prelude.None;
        }

        return Prelude.Optional(image);
    }

    /// <summary>
    ///     Unmanaged export to set signature duration in ms
    /// </summary>
    /// <param name="duration">Duration time in ms</param>
    /// <returns>success value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignTimeoutMilliseconds(int duration)
    {
        // No range check: negative values become a negative TimeSpan and are left for the driver
        // to interpret.
        GetDriver().SignTimeout = TimeSpan.FromMilliseconds(duration);
        return 0;
    }

    /// <summary>
    ///     Unmanaged export to get signature duration in ms
    /// </summary>
    /// <returns>duration in ms</returns>
    [UnmanagedCallersOnly]
    public static int GetSignTimeoutMilliseconds() => (int)GetDriver().SignTimeout.TotalMilliseconds;

    /// <summary>
    ///     Unmanaged export to stop signature capture manually
    /// </summary>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int StopSignatureCapture() => (int)GetDriver().StopSignatureCapture();

    /// <summary>
    ///     Unmanaged export to set a value in ms that throttles how many times signature image will be pushed to the user
    /// </summary>
    /// <param name="interval">Interval in ms</param>
    /// <returns>value error error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignImageChangedMillisecondsThrottle(int interval)
    {
        GetDriver().SignImgChangedThrottle = TimeSpan.FromMilliseconds(Math.Max(0, interval));
        // The stored throttle is read back and compared with the request. Any negative interval is
        // clamped to 0 above, so it never matches and reports -1 even though the throttle was set
        // to 0.
        if (interval != GetSignImageChangedMillisecondsThrottleNet())
            return LastError.SetReturn(-1)();
        return 0;
    }

    /// <summary>
    ///     Unmanaged export to get a value in ms that throttles how many times signature image will be pushed to the user
    /// </summary>
    /// <returns>throttle be</returns>
    [UnmanagedCallersOnly]
    public static int GetSignImageChangedMillisecondsThrottle() => GetSignImageChangedMillisecondsThrottleNet();

    private static int GetSignImageChangedMillisecondsThrottleNet() => (int)GetDriver().SignImgChangedThrottle.TotalMilliseconds;

    #endregion

    #region Signature flow commands

    /// <summary>
    ///     Unmanaged export to set preliminary document hash
    /// </summary>
    /// <param name="_32octets">document hash</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int SetPreliminaryDocumentHash32(IntPtr _32octets) => SetPreliminaryDocumentHash32Net(_32octets);

    /// <summary>
    /// Reads exactly 32 bytes from the pointer. Any other hash length cannot be passed through this
    /// export.
    /// </summary>
    private static int SetPreliminaryDocumentHash32Net(nint _32octets) =>
        _32octets.FromHArray(32)
            .Map(prelimDocHash => GetDriver().SetPreliminaryDocumentHash(prelimDocHash))
            .Match(x => (int)x, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to return encrypted AES key generated from certificate
    /// </summary>
    /// <returns>encrypted AES key pointer</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetEncryptedAesKey() => GetEncryptedAesKeyNet();

    private static IntPtr GetEncryptedAesKeyNet()
    {
        // The key is returned length-prefixed so the caller can size a copy without knowing the
        // key length in advance.
        var error = GetDriver().GetEncryptedAESKey(out var encryptedAesKey);
        if (error != Error.OK || encryptedAesKey is null)
            return LastError.SetReturnZero(-1)();

        return ToLengthPrefixedAddMemoryTree(encryptedAesKey);
    }

    /// <summary>
    ///     Unmanaged export to return certificate
    /// </summary>
    /// <param name="swSign">indicate sign signature or not</param>
    /// <returns>certificate</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetSignatureCertificate(int swSign) => GetSignatureCertificateNet(swSign);

    private static IntPtr GetSignatureCertificateNet(int swSign)
    {
        // A nonzero swSign is treated as true.
        var error = GetDriver().ReadSignatureCertificate(out var certificate, swSign != 0);

        if (error != Error.OK || certificate is null)
            return LastError.SetReturnZero(-1)();

        // Exported as DER (X509ContentType.Cert): the public certificate only, with no private
        // key.
        return ToLengthPrefixedAddMemoryTree(certificate.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Cert));
    }

    /// <summary>
    ///     Unmanaged export to return set final document hash
    /// </summary>
    /// <param name="_32octets">document hash</param>
    /// <param name="swSign">indicate sign signature or not</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int SetFinalDocumentHash32(IntPtr _32octets, int swSign) => SetFinalDocumentHash32Net(_32octets, swSign);

    /// <summary>
    /// Shares the 32-byte hash rule with SetPreliminaryDocumentHash32.
    /// </summary>
    private static int SetFinalDocumentHash32Net(nint _32octets, int swSign) =>
        _32octets.FromHArray(32)
            .Map(hash => GetDriver().SetFinalDocumentHash(hash, swSign != 0))
            .Match(x => (int)x, LastError.SetReturn(-1));

    /// <summary>
    ///     Set final document hash blocking
    /// </summary>
    /// <param name="_32octets">document hash</param>
    /// <param name="swSign">indicate sign signature or not</param>
    /// <returns>result structure pointer</returns>
    [UnmanagedCallersOnly]
    public static IntPtr SetFinalDocumentHash32Blocking(IntPtr _32octets, int swSign) =>
        _32octets.FromHArray(32)
            .Map(hash => StructuredSetFinalDocHashResult.Of(GetDriver().SetFinalDocumentHashBlocking(hash, swSign != 0)))
            .Match(MemReturn, LastError.SetReturnZero(-1));

    #endregion

    #region Signature results to fetch after signature commands have been completed

    /// <summary>
    ///     Unmanaged export to return signed document hash
    /// </summary>
    /// <returns>signed document hash</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetSignedDocumentHash() => GetSignedDocumentHashNet();

    private static IntPtr GetSignedDocumentHashNet()
    {
        var error = GetDriver().ReadSignatureSignedDocumentHash(out var signedDocumentHash);

        if (error != Error.OK || signedDocumentHash is null)
            return LastError.SetReturnZero(-1)();

        return ToLengthPrefixedAddMemoryTree(signedDocumentHash);
    }

    /// <summary>
    ///     Unmanaged export to return biometric data
    /// </summary>
    /// <param name="format">format</param>
    [UnmanagedCallersOnly]
    public static IntPtr GetBioData(int format) => GetBioDataNet(format);

    private static IntPtr GetBioDataNet(int format)
    {
        // A null bioData after OK still goes through MemReturn, which turns it into a zero pointer
        // with -1.
        var error = GetDriver().ReadSignatureBiometricData(out var bioData, format);
        if (error != Error.OK)
            return LastError.SetReturnZero(-1)();

        return bioData.MemReturn();
    }

    #endregion


    #region Driver License

    /// <summary>
    ///     Unmanaged export to set the license 
    /// </summary>
    /// <param name="path">driver license path</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int SetDriverXmlCertificateFromPath(IntPtr path) => SetDriverXmlCertificateFromPathNet(path);

    /// <summary>
    /// An unreadable path string returns -1. Otherwise the driver's LoadLicense code is passed back
    /// as is.
    /// </summary>
    private static int SetDriverXmlCertificateFromPathNet(IntPtr path) =>
        path.ToManagedString()
            .Map(x => GetDriver().LoadLicense(x))
            .Match(x => (int)x, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to get the license
    /// </summary>
    /// <returns>license as unsigned char*</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDriverXmlCertificate()
    {
        // An empty certificate is returned as a zero pointer without setting the last error.
        var data = DriverInfo.GetDriverCert().ToArray();
        return data.Any() ? ToLengthPrefixedAddMemoryTree(data) : IntPtr.Zero;
    }

    #endregion

    #region Function to comply with HID Device

    /// <summary>
    ///     Unmanaged export to tell the pad to display the
    ///     uploaded customer image or configuration in pad ram.
    ///     Has to be called after all pad configuration modifications have been done.
    /// </summary>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int SetCustomerLogoMode() => SetCustomerLogoModeNet();

    /// <summary>
    /// Per the export's contract, this goes last, after all pad configuration changes.
    /// </summary>
    private static int SetCustomerLogoModeNet() => GetDriver().SetCustomerLogoMode().SetReturnError();

    /// <summary>
    ///     Unmanaged export to calibrate pen / touch sensor over LCD part of pad
    /// </summary>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int CalibrateSensor() => GetDriver().CalibrateSensor().SetReturnError();

    /// <summary>
    ///     Unmanaged export to check whether a device is connected
    /// </summary>
    /// <param name="deviceName">name of device</param>
    /// <returns>1 if connected, 0 if not, otherwise error value</returns>
    [UnmanagedCallersOnly]
    public static int CheckConnectedDevice(IntPtr deviceName) => CheckConnectedDeviceNet(deviceName)
        .Map(F.BoolToInt)
        .Match(Prelude.identity, LastError.SetReturn());

    /// <summary>
    /// Left carries an error code, Right the connection flag. A null name gives -1, a driver error
    /// its own code, and a success 1 or 0.
    /// </summary>
    private static Either<int, bool> CheckConnectedDeviceNet(IntPtr device) => device.ToManagedString()
        .Match(
         x =>
         {
             var result = GetDriver().CheckConnectedDevice(x, out var connected);
             return result == Error.OK ? Prelude.Right<int, bool>(connected) : Prelude.Left<int, bool>((int)result);
         }, Prelude.Left<int, bool>(-1));

    /// <summary>
    /// Clear the image displayed on LCD. Pad State Controller HID feature (PSC2HIDST)
    /// </summary>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int ClearLcd() => GetDriver().ClearLcd().SetReturnError();

    /// <summary>
    ///     Unmanaged export to set the standard signature rectangle.
    ///     For devices with an integrated screen. This function is used to define the signing area on the LCD
    ///     of the device matching the entire 'signable' size of the screen and
    ///     with the size of the screen minus the button bar for pads with an external LCD.
    ///     For devices with an external LCD (Sigpads). This function is used to set the values within the signature
    ///     rectangle control so that it matches the entire area of the external LCD
    /// </summary>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignatureRectangleStandard() => GetDriver().SetSignatureRectangle().SetReturnError();

    /// <summary>
    ///     Unmanaged export to set custom signature rectangle boundries
    /// </summary>
    /// <param name="left">Left position of rectangle</param>
    /// <param name="top">Top position of rectangle</param>
    /// <param name="width">Width of rectangle</param>
    /// <param name="height">Height of rectangle</param>
    /// <returns>Error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignatureRectangle(int left, int top, int width, int height) =>
        SetReturnError(GetDriver().SetSignatureRectangle(left, top, width, height));

    /// <summary>
    ///     Unmanaged export to set custom signature rectangle boundries as a window handle
    /// </summary>
    /// <param name="left">Left position of rectangle</param>
    /// <param name="top">Top position of rectangle</param>
    /// <param name="width">Width of rectangle</param>
    /// <param name="height">Height of rectangle</param>
    /// <param name="windowHandle">Valid windows handle</param>
    /// <returns>Error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignatureRectangleWindow(int left, int top, int width, int height, IntPtr windowHandle) =>
        SetReturnError(GetDriver().SetSignatureRectangle(left, top, width, height, windowHandle));

    /// <summary>
    ///     Unmanaged export to set custom signature rectangle boundries
    ///     including scrolling, columns and rows
    /// </summary>
    /// <param name="left">Left position of rectangle</param>
    /// <param name="top">Top position of rectangle</param>
    /// <param name="width">Width of rectangle</param>
    /// <param name="height">Height of rectangle</param>
    /// <param name="scrollColumn">Column option as an int, ignored with 0</param>
    /// <param name="scrollRow">Row option as an int, ignored with 0</param>
    /// <param name="scrollOption">Scrolling option as an int</param>
    /// <param name="scrollCorrect">Alignment option as an int</param>
    /// <returns>Error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignatureRectangleAndScrolling(
        int left,
        int top,
        int width,
        int height,
        int scrollColumn,
        int scrollRow,
        int scrollOption,
        int scrollCorrect) =>
        SetReturnError(GetDriver().SetSignatureRectangle(
            left, top, width, height,
            scrollColumn, scrollRow,
            ParseScrollOption(scrollOption),
            ParseScrollCorrect(scrollCorrect)));

    /// <summary>
    ///     Converts a jpg file to soi format. The output file is in the hid soi format.
    /// </summary>
    /// <param name="pathToImage">path to a .jpg file. Must be in the format accepted by the pad</param>
    /// <param name="pathToSoi">Destination path where the converted .soi file will be stored</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int ConvertImageToSoi(IntPtr pathToImage, IntPtr pathToSoi) =>
        ConvertImageToSoiNet(pathToImage, pathToSoi)
            .Match(LastError.SetReturn(), LastError.SetReturn(-1));

    /// <summary>
    /// Both path strings must be readable. If either is null, -1 is returned without calling the
    /// driver.
    /// </summary>
    private static Option<int> ConvertImageToSoiNet(IntPtr pathToImage, IntPtr pathToSoi) =>
        pathToImage.ToManagedString()
            .SelectMany(
                    pathToImageManaged => pathToSoi.ToManagedString(),
                    (pathToImageManaged, pathToSoiManaged) => (int)GetDriver().ConvertImageToSoi(pathToImageManaged, pathToSoiManaged));

    /// <summary>
    ///     Converts a soi file to jpg format. The output file is in the dsb image format.
    /// </summary>
    /// <param name="pathToSoi">Path to a .soi file in the hid soi format.</param>
    /// <param name="pathToImage">Destination path where the .jpg file will be stored</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int ConvertSoiToImage(IntPtr pathToSoi, IntPtr pathToImage) =>
        ConvertSoiToImageNet(pathToSoi, pathToImage)
            .Match(LastError.SetReturn(), LastError.SetReturn(-1));

    /// <summary>
    /// The path to the image is read first here. Null handling is the same as ConvertImageToSoiNet.
    /// </summary>
    private static Option<int> ConvertSoiToImageNet(IntPtr pathToSoi, IntPtr pathToImage) =>
        pathToImage.ToManagedString()
            .SelectMany(
                pathToImageManaged => pathToSoi.ToManagedString(),
                (pathToImageManaged, pathToSoiManaged) => (int)GetDriver().ConvertSoiToImage(pathToSoiManaged, pathToImageManaged)
            );

    /// <summary>
    ///     Creates (or updates) common central palette colors for both the display ram and  lcd ram.
    ///     If startLineNo and endLineNo are set to 0, a font palette will be written.
    /// </summary>
    /// <param name="buffer">swap buffer display ram, lcd ram or display and lcd ram</param>
    /// <param name="startLineNo">start line number of PUCK palette.</param>
    /// <param name="endLineNo">end line number of PUCK palette.</param>
    /// <param name="xStartPosPalette0">x start pos of PUCK palette 0.</param>
    /// <param name="xStartPosPalette1">x start pos of PUCK palette 1.</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int SetPalette(int buffer, int startLineNo, int endLineNo, int xStartPosPalette0, int xStartPosPalette1) =>
        GetDriver().SetPalette(ParseSelectBuf(buffer), startLineNo, endLineNo, xStartPosPalette0, xStartPosPalette1)
            .SetReturnError();

    /// <summary>
    ///     Updates updates only configurable colors in the palettes.
    ///     The palettes must have been created with SetPalette before calling this function
    /// </summary>
    /// <param name="buffer">swap buffer ram, lcd ram or display and lcd ram</param>
    /// <param name="_12octets">RGB565 (2 bytes) x 6 Colors = 12bytes, please be careful. Dont put IntPtr.Zero.</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int UpdatePaletteColors(int buffer, IntPtr _12octets) => UpdatePaletteColorsNet(buffer, _12octets);

    /// <summary>
    /// The pointer is read without a null check in ConvertToSKColors.
    /// </summary>
    private static int UpdatePaletteColorsNet(int buffer, IntPtr _12octets) =>
        GetDriver().UpdatePaletteColors(ParseSelectBuf(buffer), ConvertToSKColors(_12octets)).SetReturnError();

    /// <summary>
    ///     Unmanaged export to to get a list of files. If no file is found it will return an empty list.
    /// </summary>
    /// <returns>list of file names</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetFileInfos() => GetFileInfosNet();

    /// <summary>
    /// Each file info is kept alive and handed out by pointer. GetFileInfoName, GetFileInfoSize and
    /// DeleteFile accept those pointers only while this node lives.
    /// </summary>
    private static IntPtr GetFileInfosNet() => DriverGetFileInfos()
        .Map(ToHGlobalToFree)
        .Bind(ToHeapArrayOrInvalidHandle)
        .Do(AddToMemoryTree)
        .Match(x => (AddressableToFree)x, e => LastError.SetReturnZero((int)e)());

    /// <summary>
    /// A null list after OK is reported as INVALID_HANDLE_VALUE rather than as an empty list.
    /// </summary>
    private static Either<Error, List<PadFileInfo>> DriverGetFileInfos()
    {
        var error = GetDriver().GetFileInfo(out var list);
        if (error != Error.OK)
            return error;

        if (list is null)
            return Error.INVALID_HANDLE_VALUE;

        return list;
    }

    /// <summary>
    ///     Unmanaged export to get file name from file info
    /// </summary>
    /// <param name="fileInfo">IntPtr to struct</param>
    /// <returns>(IntPtr) file name</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetFileInfoName(IntPtr fileInfo) => GetFileInfoNameNet(fileInfo);

    /// <summary>
    /// The name is copied into a new unmanaged string, and each call registers another allocation.
    /// </summary>
    private static IntPtr GetFileInfoNameNet(IntPtr fileInfo) => fileInfo.GetInstance<RefPadFileInfo>()
        .Map(x => x.Name)
        .Bind(StringToFree.Of)
        .Do(AddToMemoryTree)
        .Match(x => (AddressableToFree)x, LastError.SetReturnZero(-1));

    /// <summary>
    ///     Unmanaged export to get size of file in bytes
    /// </summary>
    /// <param name="fileInfo">IntPtr to struct</param>
    /// <returns>(int) size</returns>
    [UnmanagedCallersOnly]
    public static int GetFileInfoSize(IntPtr fileInfo) => fileInfo.GetInstance<RefPadFileInfo>()
        .Map(x => x.Size)
        .Match(Prelude.identity, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to delete file from filesystem with file info
    /// </summary>
    /// <param name="fileInfo">IntPtr to struct</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int DeleteFile(IntPtr fileInfo) => DeleteFileNet(fileInfo)
        .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    /// Deletion goes by the info's Name only, so it works the same as DeleteFileWithName.
    /// </summary>
    private static Option<Error> DeleteFileNet(nint fileInfo) =>
        fileInfo.GetInstance<RefPadFileInfo>()
        .Select(theFileInfo =>
                    GetDriver().DeleteFileFromPad(theFileInfo.Name));

    /// <summary>
    ///     Unmanaged export to delete file from filesystem with file name
    /// </summary>
    /// <param name="fileName">file name as a C-string</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int DeleteFileWithName(IntPtr fileName) => DeleteFileWithNameNet(fileName)
        .Match(SetReturnError, LastError.SetReturn(-1));

    private static Option<Error> DeleteFileWithNameNet(nint fileName) =>
        fileName.ToManagedString()
        .Select(theFileName =>
                    GetDriver().DeleteFileFromPad(theFileName));

    /// <summary>
    ///     Unmanaged export to copy file from file system to the device
    /// </summary>
    /// <param name="path">path to the file</param>
    /// <param name="deviceFileName">file name as a copied to the device</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int CopyFileToDevice(IntPtr path, IntPtr deviceFileName) => CopyFileToDeviceNet(path, deviceFileName)
        .Match(SetReturnError, LastError.SetReturn(-1));

    private static Option<Error> CopyFileToDeviceNet(IntPtr path, IntPtr deviceFileName) =>
        path.ToManagedString()
        .SelectMany(
                    thePath => deviceFileName.ToManagedString(),
                    (thePath, theDeviceFileName) =>
                        GetDriver().CopyFileToDevice(thePath, theDeviceFileName));

    /// <summary>
    ///     Unmanaged export to copy file from device to file system
    /// </summary>
    /// <param name="deviceFileName">file name as a copied to file</param>
    /// <param name="path">path to the file</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int CopyFileFromDevice(IntPtr deviceFileName, IntPtr path) => CopyFileFromDeviceNet(deviceFileName, path)
        .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    /// The driver gets the device name first, then the destination path, which is the reverse of
    /// the export's argument order.
    /// </summary>
    private static Option<Error> CopyFileFromDeviceNet(IntPtr deviceFileName, IntPtr path) =>
        path.ToManagedString()
        .SelectMany(
                    thePath => deviceFileName.ToManagedString(),
                    (thePath, theDeviceFileName) =>
                        GetDriver().CopyFileFromDevice(theDeviceFileName, thePath));

    /// <summary>
    ///     Unmanaged export to rename file on pad
    /// </summary>
    /// <param name="oldFileName">path to the file</param>
    /// <param name="newFileName">file name as a copied to the device</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int RenameFileOnDevice(IntPtr oldFileName, IntPtr newFileName) => RenameFileOnDeviceNet(oldFileName, newFileName)
        .Match(SetReturnError, LastError.SetReturn(-1));

    private static Option<Error> RenameFileOnDeviceNet(IntPtr oldFileName, IntPtr newFileName) =>
        oldFileName.ToManagedString()
        .SelectMany(
                    theOldFileName => newFileName.ToManagedString(),
                    (theOldFileName, theNewFileName) =>
                        GetDriver().RenameFileOnPad(theOldFileName, theNewFileName));

    /// <summary>
    ///     Unmanaged export to set the simple dialog mode
    /// </summary>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SDialogSetMode() => GetDriver().SetSimpleDialogMode().SetReturnError();

    /// <summary>
    ///     Unmanaged export to set the simple dialog image with a prefixed bitmap of the image
    /// </summary>
    /// <param name="image">IntPtr to prefixed image (first IntPtr contains size in bytes, the second contains the encoded image)</param>
    /// <param name="column">x position to start drawing to</param>
    /// <param name="row">y position to start drawing to</param>
    /// <param name="buffer">swap buffer that has been selected by user in simple dialog</param>
    [UnmanagedCallersOnly]
    public static int SDialogSetImage(IntPtr image, int column, int row, int buffer) => SDialogSetImageNet(image, column, row, buffer)
        .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    /// The image is decoded and then re-encoded before upload, so the bytes the driver receives may
    /// differ from what the caller passed.
    /// </summary>
    private static Option<Error> SDialogSetImageNet(nint image, int column, int row, int buffer) =>
        image.ToBitmapFromLengthPrefixedImage()
        .Select(x => GetDriver().SetSimpleDialogResourceImage(x.Encode().ToArray(), column, row, ParseSelectBuf(buffer)));


    /// <summary>
    ///     Unmanaged export to set the simple dialog image from a path to the image in the file system
    /// </summary>
    /// <param name="path">Path to file</param>
    /// <param name="column">x position to start drawing to</param>
    /// <param name="row">y position to start drawing to</param>
    /// <param name="buffer">swap buffer that has been selected by user in simple dialog</param>
    /// <param name="loadOption">file load option</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SDialogSetImageFromPath(IntPtr path, int column, int row, int buffer, int loadOption) =>
        SDialogSetImageFromPathNet(path, column, row, buffer, loadOption)
            .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    /// An undefined loadOption falls back to LoadFileDefaultPallette.
    /// </summary>
    private static Option<Error> SDialogSetImageFromPathNet(nint path, int column, int row, int buffer, int loadOption) =>
        path.ToManagedString().Select(thePath =>
                                          GetDriver().SetSimpleDialogResourceImage(thePath, column, row, ParseSelectBuf(buffer),
                                                                                   ParseLoadOption(loadOption)));

    /// <summary>
    ///     Unmanaged export to update the display of the simple dialog
    /// </summary>
    /// <param name="copyBufferOption">copy buffer option</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SDialogUpdateDisplay(int copyBufferOption) =>
        GetDriver().UpdateSimpleDialogDisplay(ParseCopyBufOption(copyBufferOption)).SetReturnError();

    /// <summary>
    ///     Unmanaged export to clear the display of the simple dialog
    /// </summary>
    /// <param name="buffer">swap buffer</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SDialogClearDisplay(int buffer) =>
        GetDriver().SetSimpleDialogClearDisplay(ParseBufClearOption(buffer)).SetReturnError();

    /// <summary>
    ///     Unmanaged export to set the font used with simple dialog from file system
    /// </summary>
    /// <param name="path">path to the file</param>
    /// <param name="loadOption">file load option</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SDialogSetFontFromPath(IntPtr path, int loadOption) =>
        path.ToManagedString()
        .Map(thePath =>
                    GetDriver().SetSimpleDialogResourceFont(thePath, ParseLoadOption(loadOption)))
        .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to add text which will be sent to the device with simple dialog
    /// </summary>
    /// <param name="text">text</param>
    /// <param name="column">x position to start drawing to</param>
    /// <param name="row">y position to start drawing to</param>
    /// <param name="textColor">color word, first 6 bits is red, the others 5 bits are green and blue</param>
    /// <param name="backgroundColor">color word, first 6 bits is red, the others 5 bits are green and blue</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SDialogSetText(IntPtr text, int column, int row, int textColor, int backgroundColor) =>
        SDialogSetTextNet(text, column, row, textColor, backgroundColor)
            .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    /// Colors are passed through unchecked as raw ints.
    /// </summary>
    private static Option<Error> SDialogSetTextNet(nint text, int column, int row, int textColor, int backgroundColor) =>
        text.ToManagedString()
        .Select(
                theText => GetDriver().CreateSimpleDialogText(theText, column, row, textColor, backgroundColor));

    /// <summary>
    ///     Unmanaged export to decrypt aes key
    /// </summary>
    /// <param name="encryptedAesKey">an encrypted aes key which will be decrypted</param>
    /// <param name="preliminaryDocumentHash">document hash that was used to set preliminary encrypted aes key</param>
    /// <param name="pemPath">a pem is that was generated to encrypt aes key</param>
    /// <returns>decrypted aes key as an unsigned char*</returns>
    [UnmanagedCallersOnly]
    public static IntPtr DecryptAesKeyWithPemPath(IntPtr encryptedAesKey, IntPtr preliminaryDocumentHash, IntPtr pemPath) =>
        DecryptAesKeyWithPemPathNet(encryptedAesKey, preliminaryDocumentHash, pemPath)
            .Map(ByteMarshal.ToHArray)
            .Map(HGlobalToFree.Of)
            .Do(AddToMemoryTree)
            .Match(x => (AddressableToFree)x, LastError.SetReturnZero(-1));

    /// <summary>
    /// Each step must succeed: the key and hash as length-prefixed arrays, then the PEM path, then
    /// the decryption. The first None ends the chain with a zero pointer and -1.
    /// </summary>
    private static Option<byte[]> DecryptAesKeyWithPemPathNet(nint encryptedAesKey, nint preliminaryDocumentHash, nint pemPath) =>
        ByteMarshal.FromLengthPrefixedHArray(encryptedAesKey)
            .SelectMany(
                theKey => ByteMarshal.FromLengthPrefixedHArray(preliminaryDocumentHash),
                (theKey, theHash) => new { theKey, theHash })
            .SelectMany(
                a => pemPath.ToManagedString(),
                (a, thePemPath) => new { a.theKey, a.theHash, thePemPath })
            .SelectMany(
                a => DecryptAesKey(a.theKey, a.theHash, a.thePemPath),
                (a, theDecrypted) => theDecrypted);

    /// <summary>
    /// A driver error and a null key are treated the same, as None.
    /// </summary>
    private static Option<byte[]> DecryptAesKey(byte[] theKey, byte[] theHash, string thePemPath) =>
        GetDriver().DecryptAESKey(out var aesKey, theKey, theHash, thePemPath) != Error.OK || aesKey is null
            ? Prelude.None
            : aesKey;

    /// <summary>
    ///     Unmanaged export to decrypt bio text
    /// </summary>
    /// <param name="bioText">an encrypted bio text which will be decrypted</param>
    /// <param name="aesKey">an aes key for decrypt</param>
    /// <returns>decrypted bio text as an unsigned char*</returns>
    [UnmanagedCallersOnly]
    public static IntPtr DecryptBioText32(IntPtr bioText, IntPtr aesKey) =>
        DecryptBioText32Net(bioText, aesKey)
            .Bind(StringToFree.Of)
            .Do(AddToMemoryTree)
            .Match(x => (AddressableToFree)x, LastError.SetReturnZero(-1));

    /// <summary>
    /// The text is read as a C string and the key as exactly 32 bytes.
    /// </summary>
    private static Option<string> DecryptBioText32Net(nint bioText, nint aesKey) =>
        bioText.ToManagedString()
            .SelectMany(
                theBioText => aesKey.FromHArray(32),
                (theBioText, theAesKey) => new { theBioText, theAesKey })
            .SelectMany(
                a => DecryptBioText(a.theBioText, a.theAesKey),
                (a, decryptedBioText) => decryptedBioText);

    /// <summary>
    /// A null result after OK becomes None through the implicit conversion, and then a zero
    /// pointer.
    /// </summary>
    private static Option<string> DecryptBioText(string bioText, byte[] aesKey) =>
        GetDriver().DecryptBiometricData(out var decrypted, bioText, aesKey) != Error.OK
            ? Prelude.None
            : decrypted;

    /// <summary>
    ///     Unmanaged export to get the current ButtonBar
    /// </summary>
    /// <returns>the button bar as a pointer matching each button and their tag values, please declare a buffer of size 18</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetButtonConfigs() => DriverGetButtonBar().Match(MemReturn, LastError.SetReturnZero(-1));

    /// <summary>
    ///     Unmanaged export to get a ButtonBar from the required mode ('Signature' mode equals 0, 'Start' mode equals 5)
    /// </summary>
    /// <param name="mode">a button bar mode can be 'Signature' mode or 'Start' mode</param>
    /// <returns>the button bar as a pointer matching each button and their tag values, please declare a buffer of size 18</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetButtonConfigsInMode(int mode) =>
        DriverGetButtonBar(ParseButtonBarMode(mode)).Match(MemReturn, LastError.SetReturnZero(-1));

    /// <summary>
    /// The mode comes through ParseButtonBarMode, so an undefined mode asks for the Sign bar.
    /// </summary>
    private static Option<ButtonBar> DriverGetButtonBar(this ButtonBarMode buttonBarMode) =>
        GetDriver().GetButtonConfig(out var configs, buttonBarMode) != Error.OK || configs is null
            ? Prelude.None
            : configs;

    private static Option<ButtonBar> DriverGetButtonBar() =>
        GetDriver().GetButtonConfig(out var configs) != Error.OK || configs is null
            ? Prelude.None
            : configs;

    /// <summary>
    ///     Unmanaged export to get a buttonConfig from the required index where the button indexes goes from 1 to 6
    /// </summary>
    /// <param name="buttonConfig">a button bar</param>
    /// <returns>a config kind index</returns>
    [UnmanagedCallersOnly]
    public static int GetButtonConfigKind(IntPtr buttonConfig) =>
        buttonConfig.GetInstance<ButtonConfig>()
            .Map(x => (int)x.Kind)
            .Match(Prelude.identity, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to get color from button config
    /// </summary>
    /// <param name="buttonConfig">a button bar</param>
    /// <returns>a color value</returns>
    [UnmanagedCallersOnly]
    public static int GetButtonConfigColor(IntPtr buttonConfig) =>
        buttonConfig.GetInstance<ButtonConfig>().Map(x => new SKColor(x.R, x.G, x.B, x.A))
            .Map(x => (int)(uint)x)
            .Match(Prelude.identity, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to set color from button config
    /// </summary>
    /// <param name="buttonConfig">a button bar</param>
    /// <param name="color">a color value</param>
    /// <returns>a button config</returns>
    [UnmanagedCallersOnly]
    public static int SetButtonConfigColor(IntPtr buttonConfig, int color) =>
        buttonConfig.GetInstance<ButtonConfig>().Do(x =>
                                         {
                                             // The int is read as 0xAARRGGBB. For example
                                             // 0xFF00FF00 is opaque green.
                                             var buttonColor = new SKColor((uint)color);
                                             x.FromArgb(buttonColor.Alpha, buttonColor.Red, buttonColor.Green, buttonColor.Blue);
                                         })
            .Match(_ => 0, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to get is enabled flag from button config
    /// </summary>
    /// <param name="buttonConfig">a button bar</param>
    /// <returns>a boolean</returns>
    [UnmanagedCallersOnly]
    public static int GetButtonConfigEnabled(IntPtr buttonConfig) =>
        buttonConfig.GetInstance<ButtonConfig>()
            .Map(x => x.Enabled)
            .Map(F.BoolToInt)
            .Match(Prelude.identity, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to set is enabled flag from button config
    /// </summary>
    /// <param name="buttonConfig">a button bar</param>
    /// <param name="enabled">a boolean</param>
    /// <returns>a button config</returns>
    [UnmanagedCallersOnly]
    public static int SetButtonConfigEnabled(IntPtr buttonConfig, int enabled) =>
        buttonConfig.GetInstance<ButtonConfig>()
            .Do(x => x.Enabled = F.ToBool(enabled))
            .Match(_ => 0, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to get is visible flag from button config
    /// </summary>
    /// <param name="buttonConfig">a button bar</param>
    /// <returns>a boolean</returns>
    [UnmanagedCallersOnly]
    public static int GetButtonConfigVisible(IntPtr buttonConfig) =>
        buttonConfig.GetInstance<ButtonConfig>().Map(x => x.Visible)
        .Map(F.BoolToInt)
            .Match(Prelude.identity, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to set is visible flag from button config
    /// </summary>
    /// <param name="buttonConfig">a button bar</param>
    /// <param name="visible">a boolean</param>
    /// <returns>a button config</returns>
    [UnmanagedCallersOnly]
    public static int SetButtonConfigVisible(IntPtr buttonConfig, int visible) =>
        buttonConfig.GetInstance<ButtonConfig>()
            .Do(x => x.Visible = F.ToBool(visible))
            .Match(_ => 0, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to set the button bar
    /// </summary>
    /// <param name="buttonConfigs">ButtonConfigNode that has been instantiated with GetButtonConfigs</param>
    /// <param name="persist">Save changes to eeprom (or don't for temporary changes that live until device state is flushed)</param>
    /// <returns>error value</returns>
    [UnmanagedCallersOnly]
    public static int SetButtonConfigs(IntPtr buttonConfigs, int persist) =>
        FindButtonBar(buttonConfigs)
            .Map(x => GetDriver().SetButtonConfig(x, F.ToBool(persist)))
            .Map(x => (int)x)
            .Match(LastError.SetReturn(), LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to return signature notary info. It will have to be parsed
    /// </summary>
    /// <returns>signature notary info</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetSignatureNotaryInfo() => DriverReadSignatureNotaryInfo().MemReturn();

    /// <summary>
    /// A null result with OK still yields Left(OK), so the caller gets a zero pointer with 0 as the
    /// last error.
    /// </summary>
    private static Either<Error, string> DriverReadSignatureNotaryInfo()
    {
        var error = GetDriver().ReadSignatureNotaryInfo(out var result);
        if (error != Error.OK || result is null)
            return error;

        return result;
    }

    /// <summary>
    ///     Unmanaged export to return signature notary public key
    /// </summary>
    /// <returns>signature public notary key</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetSignaturePublicNotaryKey() => DriverReadSignatureNotaryKey()
        .Match(ToLengthPrefixedAddMemoryTree, SetReturnErrorZero);

    /// <summary>
    /// The same null case as above applies to the notary key.
    /// </summary>
    private static Either<Error, byte[]> DriverReadSignatureNotaryKey()
    {
        var error = GetDriver().ReadSignaturePublicNotaryKey(out var key);
        if (error != Error.OK || key is null)
            return error;

        return key;
    }

    /// <summary>
    ///     Unmanaged export to return sign RTC date and time
    /// </summary>
    /// <returns>signature intentTime</returns>
    [UnmanagedCallersOnly]
    public static long GetSignatureRtcTime() => DriverReadSignatureRTC();

    private static long DriverReadSignatureRTC()
    {
        var error = GetDriver().ReadSignatureRTC(out var time);
        if (error != Error.OK)
        {
            logger.Warn("An error occurred while getting the time: {e}.", error);
            return LastError.SetReturn((int)error)();
        }

        // Converted through DateTimeOffset, which takes the offset from the DateTime's Kind. A
        // local time is therefore shifted to UTC milliseconds before it is returned.
        return time.ToUnixTimeMilliseconds();
    }

    /// <summary>
    ///     Unmanaged export to set promo screen with a prefixed bitmap of the image
    /// </summary>
    /// <param name="path">Path to file to be copied to the device</param>
    /// <param name="number">number (0 - 9) of promoscreen</param>
    /// <param name="orientation">display orientation (Portrait, Portrait180Degree, PortraitSquare, PortraitSquareLeft, Landscape, LandscapeLeft, LandscapeSquare or LandscapeSquareLeft)</param>
    /// <param name="screenTime">screen time (2 second units, minimum of 2 seconds and maximum of 60 seconds) of the promoscreen screen</param>
    [UnmanagedCallersOnly]
    public static int SetPromoScreenFromPath(IntPtr path, int number, int orientation, int screenTime) =>
        SetPromoScreenFromPathNet(path, number, orientation, screenTime)
            .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    /// Number, orientation and screen time are passed to the driver unchecked. An undefined
    /// orientation becomes Landscape.
    /// </summary>
    private static Option<Error> SetPromoScreenFromPathNet(nint path, int number, int orientation, int screenTime) =>
        path.ToManagedString()
            .Select(
                thePath => GetDriver()
                    .UploadPromoScreen(thePath, number, ParseDisplayOrientation(orientation), screenTime));

    /// <summary>
    ///     Unmanaged export to delete promo screen
    /// </summary>
    /// <param name="number">number (0 - 9) of promoscreen</param>
    /// <param name="orientation">display orientation (Portrait, Portrait180Degree, PortraitSquare, PortraitSquareLeft, Landscape, LandscapeLeft, LandscapeSquare or LandscapeSquareLeft)</param>
    [UnmanagedCallersOnly]
    public static int DeletePromoScreen(int number, int orientation) =>
        GetDriver().RemovePromoscreen(number, ParseDisplayOrientation(orientation)).SetReturnError();

    /// <summary>
    ///     Unmanaged export to reset device
    /// </summary>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int ResetDevice() => GetDriver().ResetDevice().SetReturnError();

    /// <summary>
    ///     Unmanaged export to set the components for continuous scrolling
    /// </summary>
    /// <param name="numberOfPages">the number of pages to be defined</param>
    /// <param name="numberOfTiles">the number of tiles to be defined</param>
    /// <param name="startTileNumber">the tile number displayed at the top of the writing line</param>
    /// <param name="startTileOffset">the vertical offset of the first tile in pixels</param>
    /// <param name="buttonText">text for the buttonbar, depending on the pad there is a limit on text length, that being said giving empty or null pointer for text will leave the button bar unchanged</param>
    /// <param name="tileWidth">width in pixis for each tile</param>
    /// <param name="tileHeight">height in pixis for each tile</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetContinuousScrollMode(int numberOfPages, int numberOfTiles, int startTileNumber, int startTileOffset, IntPtr buttonText, int tileWidth, int tileHeight) =>
        buttonText.ToManagedString()
            .Map(theText =>
                     GetDriver().SetContinuousScrollMode(numberOfPages, numberOfTiles,
                                                         startTileNumber, startTileOffset,
                                                         theText, tileWidth, tileHeight))
            .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to set the tile that should be displayed on top of the writing line
    /// </summary>
    /// <param name="tileNumber">the number of tile that is to be displayed at top position</param>
    /// <param name="numberOfTiles">set the number of tiles, if you already have updated to the last page, you could set set 0. Otherwise set this param the same value as with SetContinuousScrollMode</param>
    /// <param name="offset">the vertical offset of the first tile in pixels</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetContinuousScrollTileNumber(int tileNumber, int numberOfTiles, int offset) =>
        GetDriver().SetContinuousScrollTileNumber(tileNumber, numberOfTiles, offset).SetReturnError();

    /// <summary>
    ///     Unmanaged export to upload a tile with a bitmap
    /// </summary>
    /// <param name="image">image that needs to be uploaded as a tile</param>
    /// <param name="tileNumber">the tile number that should be updated</param>
    /// <param name="pageNumber">the page number that should be updated</param>
    /// <param name="numberOfTiles">the number of tiles in a page</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetContinuousScrollTile(IntPtr image, int tileNumber, int pageNumber, int numberOfTiles) =>
        image.ToBitmapFromLengthPrefixedImage()
            .Map(theImage => GetDriver().UploadContinuousScrollTile(theImage.Encode().ToArray(), tileNumber, pageNumber, numberOfTiles))
            .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to upload a tile with a bitmap
    /// </summary>
    /// <param name="path">path for image that needs to be uploaded as a tile</param>
    /// <param name="tileNumber">the tile number that should be updated</param>
    /// <param name="pageNumber">the page number that should be updated</param>
    /// <param name="numberOfTiles">the number of tiles in a page</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetContinuousScrollTileFromPath(IntPtr path, int tileNumber, int pageNumber, int numberOfTiles) =>
        GetImageFromPath(path)
            .Map(theImage => GetDriver().UploadContinuousScrollTile(theImage.Encode().ToArray(), tileNumber, pageNumber, numberOfTiles))
            .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to upload a bitmap for document viewing
    /// </summary>
    /// <param name="image">image that needs to be uploaded as a tile</param>
    /// <param name="pageNumber">the page number that should be updated</param>
    /// <param name="numberOfPages">the number of pages to be defined</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetDocumentViewing(IntPtr image, int pageNumber, int numberOfPages) =>
        image.ToBitmapFromLengthPrefixedImage()
            .Map(theImage => GetDriver().SetDocumentViewing(theImage.Encode().ToArray(), pageNumber, numberOfPages))
            .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to upload a bitmap for document viewing
    /// </summary>
    /// <param name="path">path for image that needs to be uploaded as a tile</param>
    /// <param name="pageNumber">the page number that should be updated</param>
    /// <param name="numberOfPages">the number of pages to be defined</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetDocumentViewingFromPath(IntPtr path, int pageNumber, int numberOfPages) =>
        GetImageFromPath(path)
            .Map(theImage => GetDriver().SetDocumentViewing(theImage.Encode().ToArray(), pageNumber, numberOfPages))
            .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to set background image for signature rectangle
    /// </summary>
    /// <param name="image">image that needs to be uploaded as a tile</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignBackground(IntPtr image)
    {
        // A pointer that cannot be decoded as a length-prefixed image yields -1 without calling
        // the driver.
        var mayImage = image.ToBitmapFromLengthPrefixedImage();

        return mayImage
            .Map(theImage => GetDriver().SetSignBackground(theImage.Encode().ToArray()))
            .Match(SetReturnError, LastError.SetReturn(-1));
    }

    /// <summary>
    ///     Unmanaged export to set background image for signature rectangle, overload with page number and number of pages
    /// </summary>
    /// <param name="image">image that needs to be uploaded as a tile</param>
    /// <param name="page">the page number that should be updated</param>
    /// <param name="numberOfPages">the number of pages to be defined</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignBackgroundAndPageNumber(IntPtr image, int page, int numberOfPages) =>
        image.ToBitmapFromLengthPrefixedImage()
            .Map(theImage => GetDriver().SetSignBackground(theImage.Encode().ToArray(), page, numberOfPages))
            .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to set background image for signature rectangle from a path
    /// </summary>
    /// <param name="path">path for image</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignBackgroundFromPath(IntPtr path)
    {
        var mayImage = GetImageFromPath(path);

        return mayImage
            .Map(theImage => GetDriver().SetSignBackground(theImage.Encode().ToArray()))
            .Match(SetReturnError, LastError.SetReturn(-1));
    }

    /// <summary>
    ///     Unmanaged export to set text to be displayed in signature rectangle
    /// </summary>
    /// <param name="text">Text that should be displayed</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignText(IntPtr text, int fontSize) =>
        text.ToManagedString()
        .Map(theText => GetDriver().SetSignText(theText, fontSize))
        .Match(SetReturnError, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to enable or disable proceed button show error message
    /// </summary>
    /// <param name="enabled">Whether message should be shown or not</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignFinishedIsEnabled(int enabled)
    {
        // The ToBool helper decides how nonzero values are read.
        GetDriver().IsSignFinishedEnabled = F.ToBool(enabled);
        return LastError.SetReturn(0)();
    }

    /// <summary>
    ///     Unmanaged export to get status whether proceed button show error message is enabled or disabled
    /// </summary>
    /// <returns>(int) whether message should be shown or not</returns>
    [UnmanagedCallersOnly]
    public static int GetSignFinishedIsEnabled() => F.BoolToInt(GetDriver().IsSignFinishedEnabled);

    /// <summary>
    ///     Unmanaged export to set proceed button timeout error message
    /// </summary>
    /// <param name="duration">Duration time in ms</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignFinishedMillisecondsTimeout(int duration)
    {
        // Stored as a plain int of milliseconds, with no range check.
        GetDriver().SignFinishedMillisecondsTimeout = duration;
        return LastError.SetReturn(0)();
    }

    /// <summary>
    ///     Unmanaged export to get proceed button timeout error message
    /// </summary>
    /// <returns>(int) Timeout in ms</returns>
    [UnmanagedCallersOnly]
    public static int GetSignFinishedMillisecondsTimeout() => GetDriver().SignFinishedMillisecondsTimeout;

    /// <summary>
    ///     Unmanaged export to set a certificate from a certificate PKCS #12 PFX file
    /// </summary>
    /// <param name="p12Path">certificate path</param>
    /// <param name="password">certificate password</param>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignCertFromPkcs12Path(IntPtr p12Path, IntPtr password) => SetSignCertFromPKCS12PathNet(p12Path, password)
        .Match(SetReturnError, LastError.SetReturn(-1));

    private static Option<Error> SetSignCertFromPKCS12PathNet(IntPtr p12Path, IntPtr password) =>
        p12Path.ToManagedString()
        .SelectMany(
                    theP12Path => password.ToManagedString(),
                    (theP12Path, thePassword) =>
                        GetDriver()
                            .SetCertificate
                            .FromPKCS12File(theP12Path, thePassword));

    /// <summary>
    ///     Unmanaged export to set a default certificate from a certificate PKCS #12 PFX file
    /// </summary>
    /// <returns>(int) error value</returns>
    [UnmanagedCallersOnly]
    public static int SetSignCertToDefault() => SetReturnError(GetDriver().SetCertificate.Reset());

    /// <summary>
    ///     Unmanaged export to set signature image alignment, this is a global option
    /// </summary>
    /// <param name="alignment">setting for alignment</param>
    /// <returns>(int) error code</returns>
    [UnmanagedCallersOnly]
    public static int SetSignatureImageAlignment(int alignment)
    {
        // Applies to every later signature image read through this driver, until the driver is
        // replaced.
        GetDriver().ReadSignatureImageOptions.Alignment = ParseAlignment(alignment);
        return 0;
    }

    /// <summary>
    ///     Unmanaged export to get signature image alignment, this is a global option
    /// </summary>
    /// <returns>(int) current alignment</returns>
    [UnmanagedCallersOnly]
    public static int GetSignatureImageAlignment() => (int)GetDriver().ReadSignatureImageOptions.Alignment;

    /// <summary>
    ///     Unmanaged export to set signature image resize option, this is a global option
    /// </summary>
    /// <param name="resizeOption">resize option</param>
    /// <returns>(int) error code</returns>
    [UnmanagedCallersOnly]
    public static int SetSignatureImageResizeOption(int resizeOption)
    {
        GetDriver().ReadSignatureImageOptions.ResizeOptions = ParseResizeOption(resizeOption);
        return 0;
    }

    /// <summary>
    ///     Unmanaged export to get signature image resize option, this is a global option
    /// </summary>
    /// <returns>(int) current resize option</returns>
    [UnmanagedCallersOnly]
    public static int GetSignatureImageResizeOption() => (int)GetDriver().ReadSignatureImageOptions.ResizeOptions;

    /// <summary>
    ///     Unmanaged export to set signature image line width, this is a global option
    /// </summary>
    /// <param name="lineWidth">line width</param>
    /// <returns>(int) error code</returns>
    [UnmanagedCallersOnly]
    public static int SetSignatureImageLineWidth(double lineWidth)
    {
        // Stored unchecked, so a zero or negative width is passed on to the image rendering.
        GetDriver().ReadSignatureImageOptions.LineWidth = lineWidth;
        return 0;
    }

    /// <summary>
    ///     Unmanaged export to get signature image line width, this is a global option
    /// </summary>
    /// <returns>(double) current line width</returns>
    [UnmanagedCallersOnly]
    public static double GetSignatureImageLineWidth() => GetDriver().ReadSignatureImageOptions.LineWidth;

    /// <summary>
    ///     Unmanaged export to set signature image line color, this is a global option
    /// </summary>
    /// <param name="lineColor">line color</param>
    /// <returns>(int) error code</returns>
    [UnmanagedCallersOnly]
    public static int SetSignatureImageLineColor(int lineColor)
    {
        // The int is handed to the options object, which decides how to read it. The getter
        // returns the ARGB form.
        GetDriver().ReadSignatureImageOptions.SetLineColor(lineColor);
        return 0;
    }

    /// <summary>
    ///     Unmanaged export to get signature image line color, this is a global option
    /// </summary>
    /// <returns>(int) current line color</returns>
    [UnmanagedCallersOnly]
    public static int GetSignatureImageLineColor() => GetDriver().ReadSignatureImageOptions.LineColor.ToArgb();

    /// <summary>
    ///     Unmanaged export to set signature image background color
    /// </summary>
    /// <param name="backgroundColor">background color</param>
    /// <returns>(int) error code</returns>
    [UnmanagedCallersOnly]
    public static int SetSignatureImageBackgroundColor(int backgroundColor)
    {
        // Same handling as the line color.
        GetDriver().ReadSignatureImageOptions.SetBackgroundColor(backgroundColor);
        return 0;
    }

    /// <summary>
    ///     Unmanaged export to get signature image background color
    /// </summary>
    /// <returns>(int) current background color</returns>
    [UnmanagedCallersOnly]
    public static int GetSignatureImageBackgroundColor() => GetDriver().ReadSignatureImageOptions.BackgroundColor.ToArgb();

    /// <summary>
    ///     Unmanaged export to get device display width
    /// </summary>
    /// <returns>(int) display width</returns>
    [UnmanagedCallersOnly]
    public static int GetDeviceDisplayWidth() => GetDeviceProperties(x => x.Hardware.DisplayWidth);

    /// <summary>
    ///     Unmanaged export to get device display height
    /// </summary>
    /// <returns>(int) display height</returns>
    [UnmanagedCallersOnly]
    public static int GetDeviceDisplayHeight() => GetDeviceProperties(x => x.Hardware.DisplayHeight);

    /// <summary>
    ///     Unmanaged export to get device display width in millimeters
    /// </summary>
    /// <returns>(double) display width in mm</returns>
    [UnmanagedCallersOnly]
    public static double GetDeviceDisplayWidthInMillimeters() => GetDeviceProperties(x => x.Hardware.DisplayWidthInmm, -1d);

    /// <summary>
    ///     Unmanaged export to get device display height in millimeters
    /// </summary>
    /// <returns>(double) display height in mm</returns>
    [UnmanagedCallersOnly]
    public static double GetDeviceDisplayHeightInMillimeters() => GetDeviceProperties(x => x.Hardware.DisplayHeightInmm, -1d);

    /// <summary>
    ///     Unmanaged export to get device display width sans button bar
    /// </summary>
    /// <returns>(int) display width sans bar</returns>
    [UnmanagedCallersOnly]
    public static int GetDeviceDisplayWidthSansButtonBar() => GetDeviceProperties(x => x.Hardware.DisplayWidthSansButtonBar);

    /// <summary>
    ///     Unmanaged export to get device display height sans button bar
    /// </summary>
    /// <returns>(int) display height sans bar </returns>
    [UnmanagedCallersOnly]
    public static int GetDeviceDisplayHeightSansButtonBar() => GetDeviceProperties(x => x.Hardware.DisplayHeightSansButtonBar);

    /// <summary>
    ///     Unmanaged export to get device free ram size
    /// </summary>
    /// <returns>(int) free ram size</returns>
    [UnmanagedCallersOnly]
    public static int GetDeviceFreeRamSize() => GetDeviceProperties(x => x.Hardware.FreeRAMSize);

    /// <summary>
    ///     Unmanaged export to get device touch width
    /// </summary>
    /// <returns>(int) touch width</returns>
    [UnmanagedCallersOnly]
    public static int GetDeviceTouchWidth() => GetDeviceProperties(x => x.Hardware.TouchWidth);

    /// <summary>
    ///     Unmanaged export to get device touch height
    /// </summary>
    /// <returns>(int) touch height</returns>
    [UnmanagedCallersOnly]
    public static int GetDeviceTouchHeight() => GetDeviceProperties(x => x.Hardware.TouchHeight);

    /// <summary>
    ///     Unmanaged export to get serial number
    /// </summary>
    /// <returns>(nint) serial number</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceSerialNumber() => GetDeviceProperties().Bind(x => Prelude.Optional(x.Hardware.SerialNumber))
        .Match(MemReturn, LastError.SetReturnZero(-1));

    /// <summary>
    ///     Unmanaged export to get device vendor id
    /// </summary>
    /// <returns>(int) vendor id</returns>
    [UnmanagedCallersOnly]
    public static int GetDeviceVendorId() => GetDeviceHardwareInfo().Map(x => x.VendorID).Match(Prelude.identity, -1);

    /// <summary>
    ///     Unmanaged export to get device product id
    /// </summary>
    /// <returns>(int) product id</returns>
    [UnmanagedCallersOnly]
    public static int GetDeviceProductId() => GetDeviceHardwareInfo().Map(x => x.ProductID).Match(Prelude.identity, -1);

    /// <summary>
    ///     Unmanaged export to get device product name
    /// </summary>
    /// <returns>(nint) product name</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceProductName() => GetDeviceHardwareInfo().Bind(x => Prelude.Optional(x.ProductName))
        .Match(MemReturn, LastError.SetReturnZero(-1));

    /// <summary>
    ///     Unmanaged export to get device vendor name
    /// </summary>
    /// <returns>(nint) vendor name</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceVendorName() => GetDeviceHardwareInfo().Bind(x => Prelude.Optional(x.VendorName))
        .Match(MemReturn, LastError.SetReturnZero(-1));

    /// <summary>
    ///     Unmanaged export to get device firmware version
    /// </summary>
    /// <returns>(nint) firmware version</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceFirmwareVersion() => GetDeviceHardwareInfo().Bind(x => Prelude.Optional(x.FirmwareVersion))
        .Map(x => x.ToString())
        .Match(MemReturn, LastError.SetReturnZero(-1));

    /// <summary>
    ///     Unmanaged export to get device pad open state
    /// </summary>
    /// <returns>(int) pad open state</returns>
    [UnmanagedCallersOnly]
    public static int GetDevicePadOpenState() => GetDeviceProperties(x => x.PadOpenState);

    /// <summary>
    ///     Unmanaged export to get device crypto info
    /// </summary>
    /// <returns>(nint) crypto id info</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceCryptoIdInfo() => GetDeviceProperties().Bind(x => Prelude.Optional(x.CryptoIDInfo))
        .Match(MemReturn, LastError.SetReturnZero(-1));

    /// <summary>
    ///     Unmanaged export to get device available crypto ids
    /// </summary>
    /// <returns>(nint) crypto ids</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceCryptoIds()
    {
        // Each crypto id is held by its own GCHandle. The caller can then pass those pointers
        // back to the GetCryptoId* and SetDeviceCryptoId exports.
        var mayCryptoIds = GetDeviceProperties()
            .Map(d => d.GetCryptoIds()
                .Map(ToAddressable));

        // The pointer array and its handles form one node, so freeing the array also releases the
        // held ids.
        return mayCryptoIds.Bind(ls => ls.ToHArray())
            .Do(AddToMemoryTree)
            .Match(x => (AddressableToFree)x, LastError.SetReturnZero(-1));
    }

    /// <summary>
    ///     Unmanaged export to get device available notary keys
    /// </summary>
    /// <returns>(nint) notary keys</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceNotaryKeys() =>
        GetDeviceProperties().Map(d => d.GetNotaryKeys())
            .Match(keys => keys.MemReturn(), LastError.SetReturnZero(-1));

    /// <summary>
    ///     Unmanaged export to set device crypto id
    /// </summary>
    /// <returns>(int) success value</returns>
    [UnmanagedCallersOnly]
    public static int SetDeviceCryptoId(IntPtr cryptoId) => SetDeviceCryptoIdNet(cryptoId)
        .Map(F.ResultToInt)
        .Match(Prelude.identity, LastError.SetReturn(-1));

    /// <summary>
    /// Fails with None when either the crypto id pointer or the device properties cannot be
    /// resolved. The bool from SetCryptoId is mapped to the result code.
    /// </summary>
    private static Option<bool> SetDeviceCryptoIdNet(IntPtr cryptoId) =>
        cryptoId.GetInstance<CryptoId>()
            .SelectMany(theCryptoId => GetDeviceProperties(),
                        (theCryptoId, deviceProperties) => deviceProperties.SetCryptoId(theCryptoId));

    /// <summary>
    ///     Unmanaged export to get pad certificate length
    /// </summary>
    /// <returns>(int) length</returns>
    [UnmanagedCallersOnly]
    public static int GetCryptoIdPadCertLength(IntPtr cryptoId) => cryptoId.GetInstance<CryptoId>()
        .Map(c => c.PadCertLength)
        .Match(Prelude.identity, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to get pad notary key length
    /// </summary>
    /// <returns>(int) length</returns>
    [UnmanagedCallersOnly]
    public static int GetCryptoIdPadNotaryLength(IntPtr cryptoId) => cryptoId.GetInstance<CryptoId>()
        .Map(c => c.PadNotaryLength)
        .Match(Prelude.identity, LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to get crypto id description
    /// </summary>
    /// <returns>(nint) description</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetCryptoIdDescription(IntPtr cryptoId) => cryptoId.GetInstance<CryptoId>()
        .Map(c => c.Description)
        .MemReturn();

    /// <summary>
    /// Plain int getters return -1 when no device properties are available.
    /// </summary>
    private static int GetDeviceProperties(Func<IDeviceProperties, int> f) => GetDeviceProperties(f, -1);

    private static T GetDeviceProperties<T>(Func<IDeviceProperties, T> f, T error) =>
        GetDeviceProperties().Map(f).Match(Prelude.identity, error);

    /// <summary>
    /// DeviceProperties may be null, for example when no device is selected. Every property export
    /// goes through this Option.
    /// </summary>
    private static Option<IDeviceProperties> GetDeviceProperties() => Prelude.Optional(GetDriver().DeviceProperties);

    /// <summary>
    /// The hardware info comes from HardwareInfo.Retrieve, not from the current driver's
    /// DeviceProperties, so it can differ from the device picked with SetDevice.
    /// </summary>
    private static Option<Hardware> GetDeviceHardwareInfo() => Prelude.Optional(HardwareInfo.Retrieve());

    /// <summary>
    ///     Unmanaged export to get device available features
    /// </summary>
    /// <returns>(nint) features</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceFeatures()
    {
        // The feature set is copied into a flat struct so native code can read it without managed
        // references.
        var mayFeatures = GetDeviceProperties()
            .Map(x => x.Features)
            .Map(StructuredDeviceFeatures.Of)
            .Map(x => HGlobalToFree.Of(StructMarshal.ToHGlobal(x)))
            .Do(AddToMemoryTree);

        return mayFeatures.Match(x => (AddressableToFree)x, LastError.SetReturnZero(-1));
    }

    /// <summary>
    ///     Unmanaged export to get device state
    /// </summary>
    /// <returns>(nint) state</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceState()
    {
        // Returns a snapshot of the status. Later changes made through SetDeviceDisplayOrientation
        // or SetDeviceBrightness are not reflected in an earlier pointer.
        var mayState = GetDeviceProperties()
            .Map(x => x.Status)
            .Map(StructuredDeviceState.Of)
            .Map(x => HGlobalToFree.Of(StructMarshal.ToHGlobal(x)))
            .Do(AddToMemoryTree);

        return mayState.Match(x => (AddressableToFree)x, LastError.SetReturnZero(-1));
    }

    /// <summary>
    ///     Unmanaged export to set device display orientation
    /// </summary>
    /// <returns>(int) success value</returns>
    [UnmanagedCallersOnly]
    public static int SetDeviceDisplayOrientation(int orientation) => GetDeviceProperties()
        .Do(p => p.Status.DisplayOrientation = ParseDisplayOrientation(orientation))
        .Match(_ => LastError.SetReturn(0)(), LastError.SetReturn(-1));

    /// <summary>
    ///     Unmanaged export to set device brightness
    /// </summary>
    /// <returns>(int) success value</returns>
    [UnmanagedCallersOnly]
    public static int SetDeviceBrightness(int brightness) => GetDeviceProperties()
        .Do(p => p.Status.Brightness = (byte)brightness)
        .Match(_ => LastError.SetReturn(0)(), LastError.SetReturn(-1));

    /// <summary>
    ///  Unmanaged export to set device transPort protocol
    /// </summary>
    /// <param name="protocol">a int</param>
    /// <returns>(int) returns 0 if sucess otherwise -1</returns>
    [UnmanagedCallersOnly]
    public static int SetDeviceTransPortProtocol(int protocol) => GetDeviceProperties()
        .Map(p => p.SetTransPortProtocol(protocol))
        .Match(_ => LastError.SetReturn(0)(), LastError.SetReturn(-1));


    /// <summary>
    ///     Unmanaged export to get device transPort protocol
    /// </summary>
    /// <returns>(int) protocol value</returns>
    [UnmanagedCallersOnly]
    public static int GetDeviceTransPortProtocol() => GetDeviceProperties()
        .Map(p => p.GetTransPortProtocol())
        .Match(n => n, 3);


    /// <summary>
    ///     Unmanaged export to get device display size
    /// </summary>
    /// <returns>(nint) size pointer</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceDisplaySize() =>
        StructuredSize.Of(DisplayHelper.GetDisplaySize(GetDriver())).MemReturn<StructuredSize>();

    /// <summary>
    ///     Unmanaged export to get device display size without the button bar (if available)
    /// </summary>
    /// <returns>(nint) size pointer</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDeviceDisplaySizeSansBar() =>
        StructuredSize.Of(DisplayHelper.GetDisplaySizeSansBar(GetDriver())).MemReturn<StructuredSize>();

    /// <summary>
    ///     Unmanaged export to get device pixel size
    /// </summary>
    /// <returns>(nint) size pointer</returns>
    [UnmanagedCallersOnly]
    public static IntPtr GetDevicePixelSize() =>
        StructuredSizeF.Of(DisplayHelper.GetPixelSize(GetDriver())).MemReturn<StructuredSizeF>();

    #endregion

    #region Extensions for HID

    /// <summary>
    /// Returns None when the string cannot be read or SkiaSharp cannot decode the file at that
    /// path.
    /// </summary>
    private static Option<SKImage> GetImageFromPath(IntPtr path) => path.ToManagedString()
        .Bind(x => Prelude.Optional(SKImage.FromEncodedData(x)));

    private static long ToUnixTimeMilliseconds(this DateTime time) =>
        new DateTimeOffset(time).ToUnixTimeMilliseconds();

    /// <summary>
    /// An empty or failed conversion is reported as INVALID_HANDLE_VALUE, which GetFileInfosNet
    /// returns as the last error with a zero pointer.
    /// </summary>
    private static Either<Error, HGlobalToFree> ToHeapArrayOrInvalidHandle(IEnumerable<AddressableToFree> addressables)
    {
        var mayList = addressables.ToHArray();
        return mayList.Match<Either<Error, HGlobalToFree>>(x => x, () => Error.INVALID_HANDLE_VALUE);
    }

    /// <summary>
    /// ToList forces every handle to be allocated now, so all file infos exist before the array is
    /// built from them.
    /// </summary>
    private static IEnumerable<AddressableToFree> ToHGlobalToFree(IEnumerable<PadFileInfo> fileInfos) =>
        fileInfos
            .Map(RefPadFileInfo.Of)
            .Map(ToAddressable)
            .ToList();

    /// <summary>
    /// The object is held by a GCHandle, so it stays alive while unmanaged code holds the
    /// handle. GetInstance later turns that handle back into the object. The handle is released when
    /// the owning memory node is freed.
    /// </summary>
    private static AddressableToFree ToAddressable<T>(T t) where T : class =>
        GCHandleToFree.Of(GCHandle.Alloc(t));

    /// <summary>
    /// A cast from int to an enum never throws in C#, so the Try never fails here. Out-of-range
    /// values pass through unchanged rather than falling back to None.
    /// </summary>
    private static ResizeOptions ParseResizeOption(int resizeOption) =>
        Prelude.Try(() => (ResizeOptions)resizeOption).Match(Prelude.identity, ResizeOptions.None);

    private static Alignments ParseAlignment(int alignment) =>
        Prelude.Try(() => (Alignments)alignment).Match(Prelude.identity, Alignments.None);

    /// <summary>
    /// The Parse helpers below fall back to a default member when the caller passes an undefined
    /// value. The native side therefore never sees an exception from a bad enum.
    /// </summary>
    private static SignMode ParseSignMode(int signMode) =>
        Enum.IsDefined((SignMode)signMode) ? (SignMode)signMode : SignMode.Signature;

    private static SignRectScrollCorrect ParseScrollCorrect(int scrollCorrect) =>
        Enum.IsDefined((SignRectScrollCorrect)scrollCorrect)
            ? (SignRectScrollCorrect)scrollCorrect
            : SignRectScrollCorrect.SignRectNoOption;

    private static SignRectOption ParseScrollOption(int scrollOption) =>
        Enum.IsDefined((SignRectOption)scrollOption) ? (SignRectOption)scrollOption : SignRectOption.NoneStaySame;

    private static Language ParseLanguage(int language) =>
        Enum.IsDefined((Language)language) ? (Language)language : Language.EN;

    private static DisplayOrientation ParseDisplayOrientation(int orientation) =>
        Enum.IsDefined((DisplayOrientation)orientation) ? (DisplayOrientation)orientation : DisplayOrientation.Landscape;

    private static ButtonBarMode ParseButtonBarMode(int mode) =>
        Enum.IsDefined((ButtonBarMode)mode) ? (ButtonBarMode)mode : ButtonBarMode.Sign;

    private static SelectBufClearOption ParseBufClearOption(int buffer) =>
        Enum.IsDefined((SelectBufClearOption)buffer) ? (SelectBufClearOption)buffer : SelectBufClearOption.DisplayRam;

    private static CopyBufOption ParseCopyBufOption(int copyBufOption) =>
        Enum.IsDefined((CopyBufOption)copyBufOption) ? (CopyBufOption)copyBufOption : CopyBufOption.DisplayBufCopy;

    private static SimpleDialogFileLoadOptions ParseLoadOption(int loadOption) =>
        Enum.IsDefined((SimpleDialogFileLoadOptions)loadOption)
            ? (SimpleDialogFileLoadOptions)loadOption
            : SimpleDialogFileLoadOptions.LoadFileDefaultPallette;

    private static SelectBuf ParseSelectBuf(int selectBuf) =>
        Enum.IsDefined((SelectBuf)selectBuf) ? (SelectBuf)selectBuf : SelectBuf.DsiplayRamBuf;

    private static FilterDeviceKind ParseFilterDeviceKind(int dk) =>
        Enum.IsDefined((FilterDeviceKind)dk) ? (FilterDeviceKind)dk : FilterDeviceKind.HID;

    /// <summary>
    /// Returns None for an undefined value, unlike the other parsers. SetCommunicationType then
    /// reports -1 instead of silently picking a default.
    /// </summary>
    private static Option<CommunicationType> ParseCommunicationType(int comType) => Enum.IsDefined((CommunicationType)comType)
        ? Prelude.Some((CommunicationType)comType)
        : Prelude.None;

    /// <summary>
    ///     Convent data to SKColors
    /// </summary>
    /// <param name="data">IntPtr data</param>
    /// <returns>SKColor[] data</returns>
    private static SKColor[] ConvertToSKColors(nint data)
    {
        // get buffer en copy numbers: 6 RGB565 words, 12 bytes
        var buffers = new short[6];
        Marshal.Copy(data, buffers, 0, 6);

        // expand each word's 5-6-5 bits of red, green and blue to 8 bits
        var skColors = new SKColor[buffers.Length];
        for (var i = 0; i < buffers.Length; i++)
            skColors[i] = new SKColor((byte)((buffers[i] >> 11 & 0x1F) * 255 / 31), (byte)((buffers[i] >> 5 & 0x3F) * 255 / 63),
                                      (byte)((buffers[i] & 0x1F) * 255 / 31));

        return skColors;
    }

    /// <summary>
    /// Records the code as the last error and returns the same code, so the native caller gets it
    /// both ways.
    /// </summary>
    private static int SetReturnError(this Error x) => LastError.SetReturn((int)x)();
    
    /// <summary>
    /// Same as SetReturnError, but for exports that return a pointer. They yield a zero pointer
    /// with the code stored as the last error.
    /// </summary>
    private static IntPtr SetReturnErrorZero(this Error x) => LastError.SetReturnZero((int)x)();

    private static IntPtr ToLengthPrefixedAddMemoryTree(byte[] data)
    {
        // Layout is a 32-bit byte count followed by the data. For a 256-byte certificate the block
        // is 260 bytes long.
        var node = HGlobalToFree.Of(ByteMarshal.ToLengthPrefixedHArray(data));
        MemoryTree.Add(node);
        return node;
    }

    /// <summary>
    /// Restricted to structs so StructMarshal can lay the value out as a flat unmanaged copy.
    /// </summary>
    private static IntPtr MemReturn<T>(this T x) where T : struct
    {
        // The struct is copied into unmanaged memory and registered for freeing, so the pointer
        // stays valid until CleanUp or an explicit free.
        var node = HGlobalToFree.Of(StructMarshal.ToHGlobal(x));
        AddToMemoryTree(node);
        return node;
    }

    private static IntPtr MemReturn(this string text) => Prelude.Optional(text).MemReturn();

    private static IntPtr MemReturn(this Either<Error, string> text) =>
        text.Match(MemReturn, SetReturnErrorZero);

    private static IntPtr MemReturn(this Option<string> text)
    {
        var node = text
            .Bind(StringToFree.Of)
            .Do(x => AddToMemoryTree(x));
        return node.Match(x => (AddressableToFree)x, LastError.SetReturnZero(-1));
    }

    private static IntPtr MemReturn(this IEnumerable<byte[]> x)
    {
        // Each byte array becomes its own length-prefixed heap block. These blocks are then
        // collected into one pointer array, which is registered as a single tree node.
        var node = x.Map(ByteMarshal.ToLengthPrefixedHArray)
            .Map(HGlobalToFree.Of)
            .ToArray()
            .ToHArray()
            .Do(ls => AddToMemoryTree(ls));
        return node.Match(b => (AddressableToFree)b, LastError.SetReturnZero(-1));
    }

    private static IntPtr MemReturn(this IEnumerable<string> x)
    {
        // Traverse turns the sequence of optional strings into one optional list. If any single
        // string fails to marshal, the whole result is None and the caller gets a zero pointer
        // with -1.
        var node = x.Map(StringToFree.Of).Traverse(Prelude.identity)
            .Bind(AddressableToFreeMarshal.AdressablesToHArray)
            .Do(node => AddToMemoryTree(node));
        return node.Match(b => (AddressableToFree)b, LastError.SetReturnZero(-1));
    }

    private static IntPtr MemReturn(this ButtonBar theBar)
    {
        var node = theBar.Configs.Values.Map(ToAddressable).ToArray()
            .ToHArray()
            .Do(node => node.Add(ManagedToFree<ButtonBar>.Of(theBar)))
            .Do(node => AddToMemoryTree(node));
        return node.Match(x => (AddressableToFree)x, LastError.SetReturnZero(-1));
    }

    /// <summary>
    /// Looks the pointer up among the nodes handed out earlier. Only a pointer returned by
    /// GetButtonConfigs or GetButtonConfigsInMode that has not yet been freed resolves to a bar.
    /// Any other pointer yields None.
    /// </summary>
    private static Option<ButtonBar> FindButtonBar(IntPtr buttonConfigs) =>
        MemoryTree.FindAdressableNode(buttonConfigs)
            .AsEnumerable()
            .Bind(node => node.Flatten()
                .Where(x => x is ManagedToFree<ButtonBar>)
                .Cast<ManagedToFree<ButtonBar>>())
            .Map(x => x.Value)
            .ToOption();

    /// <summary>
    /// Exposed as a delegate property so it can be passed straight to Option.Do in the marshalling
    /// pipelines.
    /// </summary>
    private static Action<MemoryToFree> AddToMemoryTree => x => MemoryTree.Add(x);
    #endregion

    /// <summary>
    /// Subscribed handlers are static, so only one driver should have them attached at a time.
    /// SetDriver detaches them from the old driver before attaching them here.
    /// </summary>
    internal static void RegisterEvents(this Driver driver)
    {
        driver.Disconnect += OnDisconnect;
        driver.SignStarted += OnSignStarted;
        driver.SignHasTimedOut += OnSignHasTimedOut;
        driver.SignFinished += OnSignFinished;
        driver.SignImgChanged += OnSignImageChanged;
        driver.ScrollEvent += OnScrollEvent;
        driver.ButtonEvent += OnButtonEvent;
        driver.PenEvent += OnPenEvent;
    }

    /// <summary>
    /// Must mirror RegisterEvents exactly, or a replaced driver would keep raising callbacks.
    /// </summary>
    internal static void UnRegisterEvents(this Driver driver)
    {
        driver.Disconnect -= OnDisconnect;
        driver.SignStarted -= OnSignStarted;
        driver.SignHasTimedOut -= OnSignHasTimedOut;
        driver.SignFinished -= OnSignFinished;
        driver.SignImgChanged -= OnSignImageChanged;
        driver.ScrollEvent -= OnScrollEvent;
        driver.ButtonEvent -= OnButtonEvent;
        driver.PenEvent -= OnPenEvent;
    }
}
