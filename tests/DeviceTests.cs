/*
 * Drives the device wrapper's exports against the simulated pad. It covers connecting and cleanup,
 * capture with its queued events and PNG image, and the image options. It covers the signing
 * sequence of preliminary hash, encrypted AES key, certificate and final hash, and decrypting the
 * biometric data. It also covers pad files, SOI images, dialogs, button bars and hardware facts.
 * Each export is cast from Native.Fn to the unmanaged signature of its call. Results come back as
 * length-prefixed buffers, UTF-8 strings, pointer arrays or raw structs read with Marshal, and
 * events are polled from EventQueue as comma-joined "DeviceAPI | name" entries. Most tests first
 * call CleanUp through Fresh or Capture, so each starts on a new driver.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Sig.DeviceAPI;
using Sig.SignAPI;
using Sig.Wrapper.Common;
using SkiaSharp;
using static SigSignAPI.Wrapper.Tests.Native;

namespace SigSignAPI.Wrapper.Tests;

/// <summary>The device wrapper's jobs, run on the simulated pad of stubs/DeviceAPI.</summary>
public unsafe class DeviceTests
{
    /// <summary>
    /// These helpers name an export and cast it to the matching unmanaged signature; the overloads
    /// differ only in argument types, so passing an int or an nint at the call site picks the
    /// signature.
    /// </summary>
    static int Int(string name) => ((delegate* unmanaged<int>)Fn(Device, name))();
    static nint Ptr(string name) => ((delegate* unmanaged<nint>)Fn(Device, name))();
    static int Set(string name, int a) => ((delegate* unmanaged<int, int>)Fn(Device, name))(a);
    static int Set(string name, nint a) => ((delegate* unmanaged<nint, int>)Fn(Device, name))(a);
    static int Set(string name, nint a, nint b) => ((delegate* unmanaged<nint, nint, int>)Fn(Device, name))(a, b);
    static int Set(string name, nint a, int b) => ((delegate* unmanaged<nint, int, int>)Fn(Device, name))(a, b);
    static int Set(string name, nint a, int b, int c) => ((delegate* unmanaged<nint, int, int, int>)Fn(Device, name))(a, b, c);
    /// <summary>
    /// Width and height set the size of the returned PNG, as the capture test checks with 300 x
    /// 150.
    /// </summary>
    static nint Png(int width, int height) => ((delegate* unmanaged<int, int, nint>)Fn(Device, "GetSignatureImageAsPng"))(width, height);
    /// <summary>
    /// The last error lives in the common library, yet the device exports set it too, so it is read
    /// there after device calls.
    /// </summary>
    static int LastError => ((delegate* unmanaged<int>)Fn(Common, "GetLastQuamebexError"))();

    /// <summary>
    /// Reads each pointer of a pointer-array export as a UTF-8 string.
    /// </summary>
    static string[] Strings(nint array) => PtrArrayMarshal.GetPointers(array).Select(p => Str(p)!).ToArray();

    static nint Raw(byte[] data)
    {
        // Gives an unmanaged copy without a length prefix, for exports such as the 32-byte hash
        // setters that read a fixed size.
        var p = Marshal.AllocHGlobal(data.Length);
        Marshal.Copy(data, 0, p, data.Length);
        return p;
    }

    static string Temp(byte[] content, string extension = ".bin")
    {
        // A GUID file name keeps the files of separate tests and runs apart.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
        File.WriteAllBytes(path, content);
        return path;
    }

    static byte[] Image(SKColor color)
    {
        // A 40 x 20 PNG of one colour, used wherever an export needs a valid image.
        using var bitmap = new SKBitmap(40, 20);
        bitmap.Erase(color);
        return bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
    }

    static string P12 => Path.Combine(AppContext.BaseDirectory, "data", "signer.p12");

    /// <summary>A new driver on the pad, and an empty event queue.</summary>
    static void Fresh()
    {
        // CleanUp drops the driver, and the next call connects again; reading the queue afterwards
        // throws away the Disconnect event and anything older.
        Assert.Equal(0, Int("CleanUp"));
        EventQueue.GetEvents();
    }

    /// <summary>Collects the queued events until one ends with the name.</summary>
    static string WaitForEvent(string name)
    {
        var events = new StringBuilder();
        // Polls at most 500 times with 10 ms pauses, about five seconds in all. It keeps every
        // batch seen so far, because GetEvents hands each event out only once.
        for (var i = 0; i < 500 && !events.ToString().Contains("DeviceAPI | " + name); i++, Thread.Sleep(10))
            events.Append(EventQueue.GetEvents()).Append(',');
        // If the event never came, the failure message shows every event that was collected.
        Assert.Contains("DeviceAPI | " + name, events.ToString());
        return events.ToString();
    }

    static string Capture()
    {
        Fresh();
        // Mode 0 starts a capture that the simulated pad finishes on its own, so after
        // SignFinished a signature is there to read.
        Assert.Equal(0, Set("StartSignatureMode", 0));
        return WaitForEvent("SignFinished");
    }

    /// <summary>Leaves LastError at 0 first, so the failure must set it.</summary>
    static void AssertFails(long expected, Func<long> call)
    {
        Assert.Equal(0, Set("SetLanguage", 0));
        // The long result type covers both the pointer exports, which fail with 0, and the long
        // RTC getter, which fails with -1.
        Assert.Equal(expected, call());
        Assert.Equal(-1, LastError);
    }

    [Fact]
    public void CleanUpFreesAllAndTheNextCallConnectsAgain()
    {
        var setCommunicationType = (delegate* unmanaged<int, nint, int, int>)Fn(Device, "SetCommunicationType");
        // Type 0 with no address is accepted, while 7 with an address and port is refused with -1.
        Assert.Equal(0, setCommunicationType(0, 0, 0));
        Assert.Equal(-1, setCommunicationType(7, Utf8("127.0.0.1"), 8888));
        // Every pointer an export returns is a MemoryTree node until it is freed, and CleanUp must
        // drop it along with the driver.
        var serialNumber = Ptr("GetDeviceSerialNumber");
        Assert.True(MemoryTree.FindAdressableNode(serialNumber).IsSome);
        EventQueue.GetEvents();

        Assert.Equal(0, Int("CleanUp"));
        Assert.True(MemoryTree.FindAdressableNode(serialNumber).IsNone);
        Assert.Equal("DeviceAPI | Disconnect", EventQueue.GetEvents());
        // After CleanUp, a later call reconnects by itself and reads the simulated pad's width of
        // 800.
        Assert.Equal(800, Int("GetDeviceDisplayWidth"));
    }

    [Fact]
    public void EnumeratesSelectsAndChecksThePad()
    {
        // The simulated pad is the only device found, and filter 0 and search 0 give the same
        // one-entry list.
        var pad = Assert.Single(Strings(Ptr("EnumerateDevices")));
        Assert.Equal([pad], Strings(((delegate* unmanaged<int, nint>)Fn(Device, "EnumerateDevicesFilter"))(0)));
        Assert.Equal([pad], Strings(((delegate* unmanaged<int, nint>)Fn(Device, "DeviceSearch"))(0)));
        Assert.Equal(0, Set("SetDevice", Utf8(pad)));
        // An identifier that names no connected pad gives INVALID_DEVICE as the return value
        // itself.
        Assert.Equal((int)Error.INVALID_DEVICE, Set("SetDevice", Utf8("HID\\other")));

        Assert.Equal(0, Set("SetLanguage", 0));
        // CheckConnectedDevice answers yes or no: 1 for the pad, with the last error still 0, and
        // 0 for an unknown identifier.
        Assert.Equal(1, Set("CheckConnectedDevice", Utf8(pad)));
        Assert.Equal(0, LastError);
        Assert.Equal(0, Set("CheckConnectedDevice", Utf8("HID\\other")));
        Assert.Equal(0, Int("CalibrateSensor"));
        Assert.Equal(0, Int("ResetDevice"));
    }

    [Fact]
    public void OptionsReadBackAsSet()
    {
        Fresh();
        // Each option setter answers 0, and its getter returns exactly the value set.
        Assert.Equal(0, Set("SetSignTimeoutMilliseconds", 30000));
        Assert.Equal(30000, Int("GetSignTimeoutMilliseconds"));
        Assert.Equal(0, Set("SetSignImageChangedMillisecondsThrottle", 40));
        Assert.Equal(40, Int("GetSignImageChangedMillisecondsThrottle"));
        Assert.Equal(0, Set("SetSignFinishedIsEnabled", 0));
        Assert.Equal(0, Int("GetSignFinishedIsEnabled"));
        Assert.Equal(0, Set("SetSignFinishedMillisecondsTimeout", 250));
        Assert.Equal(250, Int("GetSignFinishedMillisecondsTimeout"));
    }

    [Fact]
    public void CaptureRaisesTheEventsAndGivesTheStrokeAsPng()
    {
        Fresh();
        // The rectangle is x 100, y 50, 400 wide and 200 high; each of the four ways of setting it
        // is accepted.
        Assert.Equal(0, ((delegate* unmanaged<int, int, int, int, int>)Fn(Device, "SetSignatureRectangle"))(100, 50, 400, 200));
        Assert.Equal(0, Int("SetSignatureRectangleStandard"));
        Assert.Equal(0, ((delegate* unmanaged<int, int, int, int, nint, int>)Fn(Device, "SetSignatureRectangleWindow"))(100, 50, 400, 200, 0));
        Assert.Equal(0, ((delegate* unmanaged<int, int, int, int, int, int, int, int, int>)Fn(Device, "SetSignatureRectangleAndScrolling"))(100, 50, 400, 200, 0, 0, 0, 0));
        Assert.Equal(0, Set("SetSignText", Utf8("Please sign here"), 20));

        Assert.Equal(0, Set("StartSignatureMode", 0));
        var events = WaitForEvent("SignFinished");
        // An event is "DeviceAPI | name", and further fields follow after more bars, such as the
        // pen event type and its x and y.
        Assert.Contains("DeviceAPI | SignStarted,", events);
        // The simulated stroke begins with the pen down at pad coordinates 140, 150.
        Assert.Contains("DeviceAPI | PenEvent | PenDown 140 150,", events);
        Assert.Contains("DeviceAPI | PenEvent | PenUp", events);
        Assert.Contains("DeviceAPI | SignImageChanged", events);
        // Stopping after the pad has already finished still answers 0.
        Assert.Equal(0, Int("StopSignatureCapture"));

        // The PNG is scaled to the requested 300 x 150; with the default options after a fresh
        // start, it is white with a black stroke.
        using var png = SKBitmap.Decode(FromLp(Png(300, 150)));
        Assert.Equal((300, 150), (png.Width, png.Height));
        Assert.Equal(SKColors.White, png.GetPixel(0, 0));
        Assert.Contains(png.Pixels, p => p == SKColors.Black);

        // Buttons and scrolling are raised directly through SimulatedPad; each raises exactly one
        // event, queued in order, and a page scroll shows as "page" followed by the number.
        SimulatedPad.PressButton(ButtonKind.Ok);
        SimulatedPad.Scroll(true, 3);
        Assert.Equal("DeviceAPI | ButtonEvent | Ok,DeviceAPI | ScrollEvent | page 3", EventQueue.GetEvents());
    }

    [Fact]
    public void ImageOptionsColourAndPlaceTheStroke()
    {
        Capture();
        // Colours are ARGB ints; 0xFFFF0000 is opaque red and needs unchecked because it exceeds
        // int.MaxValue.
        Assert.Equal(0, Set("SetSignatureImageLineColor", unchecked((int)0xFFFF0000)));
        Assert.Equal(unchecked((int)0xFFFF0000), Int("GetSignatureImageLineColor"));
        // A background of 0 has alpha 0, so only the stroke is non-transparent in the image below.
        Assert.Equal(0, Set("SetSignatureImageBackgroundColor", 0));
        Assert.Equal(0, Int("GetSignatureImageBackgroundColor"));
        Assert.Equal(0, ((delegate* unmanaged<double, int>)Fn(Device, "SetSignatureImageLineWidth"))(6));
        Assert.Equal(6d, ((delegate* unmanaged<double>)Fn(Device, "GetSignatureImageLineWidth"))());
        // With no alignment and no resizing, the stroke keeps its position and scale instead of
        // being fitted to the image.
        Assert.Equal(0, Set("SetSignatureImageAlignment", (int)Alignments.None));
        Assert.Equal((int)Alignments.None, Int("GetSignatureImageAlignment"));
        Assert.Equal(0, Set("SetSignatureImageResizeOption", (int)ResizeOptions.None));
        Assert.Equal((int)ResizeOptions.None, Int("GetSignatureImageResizeOption"));

        // At the pad's scale from the top left, the stroke (640 x 240 dots) leaves the rest clear.
        using var png = SKBitmap.Decode(FromLp(Png(1000, 600)));
        var pixels = png.Pixels;
        // Drawn pixels are found by non-zero alpha, which works only because the background was
        // made transparent.
        var drawn = Enumerable.Range(0, pixels.Length).Where(i => pixels[i].Alpha != 0).ToArray();
        // In a 1000-wide image, index i is row i / 1000 and column i % 1000. For example, i =
        // 250640 is row 250, column 640, which lies inside the 660 x 260 bound.
        Assert.All(drawn, i => Assert.True(i % 1000 < 660 && i / 1000 < 260));
        Assert.Contains(drawn, i => pixels[i] == SKColors.Red);

        // Off Windows, the HBITMAP export returns a null handle and sets the last error to -1;
        // HBITMAP is a Windows GDI handle.
        if (!OperatingSystem.IsWindows())
        {
            Assert.Equal(0, ((delegate* unmanaged<int, int, nint>)Fn(Device, "GetSignatureImageAsHBitmap"))(100, 50));
            Assert.Equal(-1, LastError);
        }
    }

    [Fact]
    public void ResultsAskedForBeforeTheirStepFail()
    {
        Fresh();
        // After a fresh start there is no capture and no hash yet, so each of these results is
        // missing and its getter fails.
        AssertFails(0, () => Png(100, 50));
        AssertFails(0, () => Ptr("GetEncryptedAesKey"));
        AssertFails(0, () => Ptr("GetSignedDocumentHash"));
        AssertFails(0, () => ((delegate* unmanaged<int, nint>)Fn(Device, "GetBioData"))(0));
        AssertFails(0, () => Ptr("GetSignatureNotaryInfo"));
        AssertFails(-1, () => ((delegate* unmanaged<long>)Fn(Device, "GetSignatureRtcTime"))());
    }

    [Fact]
    public void PadSignsTheFinalHashWithItsOwnOrAPkcs12Certificate()
    {
        Capture();
        var hash = SHA256.HashData("document"u8);
        // The hash setters ending in 32 read a raw 32-byte buffer, not a length-prefixed one.
        var hash32 = Raw(hash);
        var setFinalHash = (delegate* unmanaged<nint, int, int>)Fn(Device, "SetFinalDocumentHash32");
        // GetSignatureCertificate(0) gives the DER certificate the pad signs with; signedBy checks
        // the signed document hash as a PKCS#1 SHA-256 RSA signature over hash.
        var certificate = () => X509CertificateLoader.LoadCertificate(FromLp(((delegate* unmanaged<int, nint>)Fn(Device, "GetSignatureCertificate"))(0)));
        var signedBy = (X509Certificate2 c) => c.GetRSAPublicKey()!.VerifyHash(hash, FromLp(Ptr("GetSignedDocumentHash")), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);

        // The preliminary hash must come first, because only then is the encrypted AES key there,
        // 256 bytes long.
        Assert.Equal(0, Set("SetPreliminaryDocumentHash32", hash32));
        Assert.Equal(256, FromLp(Ptr("GetEncryptedAesKey")).Length);
        var pad = certificate();
        // With no PKCS#12 set, the final hash is signed with the pad's own certificate.
        Assert.Equal(0, setFinalHash(hash32, 0));
        Assert.True(signedBy(pad));
        // The blocking variant's result is read as three 4-byte ints, all 0: no error, no button
        // clicked, and button kind 0.
        var result = ((delegate* unmanaged<nint, int, nint>)Fn(Device, "SetFinalDocumentHash32Blocking"))(hash32, 1);
        Assert.Equal([0, 0, 0], Enumerable.Range(0, 3).Select(i => Marshal.ReadInt32(result, 4 * i)));
        // Notary info starts with the pad's serial number and a semicolon; the notary key is the
        // pad certificate's public key as SubjectPublicKeyInfo.
        Assert.StartsWith("SIM-000001;", Str(Ptr("GetSignatureNotaryInfo")));
        Assert.Equal(pad.PublicKey.ExportSubjectPublicKeyInfo(), FromLp(Ptr("GetSignaturePublicNotaryKey")));
        var rtc = ((delegate* unmanaged<long>)Fn(Device, "GetSignatureRtcTime"))();
        // The pad clock comes back as Unix milliseconds and must fall within the last minute.
        Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - rtc, 0, 60_000);

        // Once a PKCS#12 is set, both the certificate and the signature come from it;
        // SetSignCertToDefault brings back the pad's own certificate.
        Assert.Equal(0, Set("SetSignCertFromPkcs12Path", Utf8(P12), Utf8("test")));
        var signer = certificate();
        Assert.Equal(X509CertificateLoader.LoadPkcs12FromFile(P12, "test").Thumbprint, signer.Thumbprint);
        Assert.Equal(0, setFinalHash(hash32, 0));
        Assert.True(signedBy(signer));
        Assert.Equal(0, Int("SetSignCertToDefault"));
        Assert.Equal(pad.Thumbprint, certificate().Thumbprint);
    }

    [Fact]
    public void BioDataDecryptsWithThePemKeyOfTheSigningCertificate()
    {
        Capture();
        // The PKCS#12 is set before the preliminary hash, so the AES key is encrypted for this
        // certificate and its private key can open it.
        Assert.Equal(0, Set("SetSignCertFromPkcs12Path", Utf8(P12), Utf8("test")));
        var hash = SHA256.HashData("document"u8);
        Assert.Equal(0, Set("SetPreliminaryDocumentHash32", Raw(hash)));
        var encryptedKey = FromLp(Ptr("GetEncryptedAesKey"));
        var bioData = Str(((delegate* unmanaged<int, nint>)Fn(Device, "GetBioData"))(0))!;
        using var key = X509CertificateLoader.LoadPkcs12FromFile(P12, "test", X509KeyStorageFlags.Exportable).GetRSAPrivateKey()!;
        // Exportable is needed for ExportRSAPrivateKeyPem, and the PEM is written to a temp file
        // because the export takes a path.
        var pem = Temp(Encoding.ASCII.GetBytes(key.ExportRSAPrivateKeyPem()), ".pem");
        var decryptKey = (delegate* unmanaged<nint, nint, nint, nint>)Fn(Device, "DecryptAesKeyWithPemPath");

        // The inputs are the length-prefixed encrypted key, the preliminary hash and the PEM path;
        // the result is an AES key handle for DecryptBioText32.
        var aesKey = decryptKey(Lp(encryptedKey), Lp(hash), Utf8(pem));
        Assert.NotEqual(0, aesKey);
        var text = Str(((delegate* unmanaged<nint, nint, nint>)Fn(Device, "DecryptBioText32"))(Utf8(bioData), aesKey));
        // The pattern asks for a "p", then groups of five dash-joined numbers separated by
        // semicolons, then "g", then a hh:mm:ss time and a space.
        Assert.Matches(@"^p(\d+-\d+-\d+-\d+-\d+;)+\d+-\d+-\d+-\d+-\d+g\d\d:\d\d:\d\d ", text);

        // The key opens only with the preliminary hash it was made for.
        AssertFails(0, () => decryptKey(Lp(encryptedKey), Lp(SHA256.HashData("other"u8)), Utf8(pem)));
    }

    [Fact]
    public void DriverCertificateIsTheLoadedFile()
    {
        var xml = "<certificate>driver</certificate>"u8.ToArray();
        Assert.Equal(0, Set("SetDriverXmlCertificateFromPath", Utf8(Temp(xml, ".xml"))));
        // GetDriverXmlCertificate returns the loaded file byte for byte.
        Assert.Equal(xml, FromLp(Ptr("GetDriverXmlCertificate")));
    }

    [Fact]
    public void FilesGoToThePadAndBack()
    {
        var content = "file content"u8.ToArray();
        // A GUID name keeps this file apart from any other file on the pad.
        var name = Guid.NewGuid() + ".bin";
        Assert.Equal(0, Set("CopyFileToDevice", Utf8(Temp(content)), Utf8(name)));
        // The file is found by name among the infos; its size comes back as the return value, with
        // the last error left at 0.
        var info = PtrArrayMarshal.GetPointers(Ptr("GetFileInfos")).Single(p => Str(((delegate* unmanaged<nint, nint>)Fn(Device, "GetFileInfoName"))(p)) == name);
        Assert.Equal(content.Length, Set("GetFileInfoSize", info));
        Assert.Equal(0, LastError);

        Assert.Equal(0, Set("RenameFileOnDevice", Utf8(name), Utf8("renamed-" + name)));
        var copy = Path.Combine(Path.GetTempPath(), name);
        Assert.Equal(0, Set("CopyFileFromDevice", Utf8("renamed-" + name), Utf8(copy)));
        Assert.Equal(content, File.ReadAllBytes(copy));
        Assert.Equal(0, Set("DeleteFileWithName", Utf8("renamed-" + name)));
        // Deleting a name that is no longer on the pad gives IO_ERROR as the return value.
        Assert.Equal((int)Error.IO_ERROR, Set("DeleteFileWithName", Utf8("renamed-" + name)));
        Assert.Equal(0, Set("CopyFileToDevice", Utf8(copy), Utf8(name)));
        // DeleteFile with the info handle read earlier succeeds once a file with that name is back
        // on the pad.
        Assert.Equal(0, Set("DeleteFile", info));
    }

    [Fact]
    public void ImagesConvertToSoiAndBack()
    {
        var soi = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".soi");
        var png = Path.ChangeExtension(soi, ".png");
        // The colour loses some precision through SOI: blue 0x80 reads back as 0x84, while 0xFF
        // and 0 come back exact, as the pixel check below expects.
        Assert.Equal(0, Set("ConvertImageToSoi", Utf8(Temp(Image(new SKColor(0xFF, 0, 0x80)), ".png")), Utf8(soi)));
        Assert.Equal(0, Set("ConvertSoiToImage", Utf8(soi), Utf8(png)));
        using var back = SKBitmap.Decode(png);
        Assert.Equal((40, 20), (back.Width, back.Height));
        Assert.Equal(new SKColor(0xFF, 0, 0x84), back.GetPixel(5, 5));
    }

    [Fact]
    public void SimpleDialogTakesImagesTextAndFont()
    {
        Fresh();
        Assert.Equal(0, Int("SDialogSetMode"));
        // Images go in as length-prefixed PNG bytes; three bytes that are no image are refused
        // with -1.
        Assert.Equal(0, ((delegate* unmanaged<nint, int, int, int, int>)Fn(Device, "SDialogSetImage"))(Lp(Image(SKColors.Blue)), 10, 10, 1));
        Assert.Equal(-1, ((delegate* unmanaged<nint, int, int, int, int>)Fn(Device, "SDialogSetImage"))(Lp([1, 2, 3]), 10, 10, 1));
        Assert.Equal(0, ((delegate* unmanaged<nint, int, int, int, int, int>)Fn(Device, "SDialogSetImageFromPath"))(Utf8(Temp(Image(SKColors.Green), ".png")), 60, 10, 1, 0));
        Assert.Equal(0, Set("SDialogSetFontFromPath", Utf8("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf"), 0));
        Assert.Equal(0, ((delegate* unmanaged<nint, int, int, int, int, int>)Fn(Device, "SDialogSetText"))(Utf8("Sign below"), 10, 100, 0xF800, 0xFFFF));
        Assert.Equal(0, Set("SDialogUpdateDisplay", 1));
        Assert.Equal(0, Set("SDialogClearDisplay", 1));
    }

    [Fact]
    public void ButtonConfigsChangeAndStayOnThePad()
    {
        Fresh();
        // okOf picks the Ok button out of a bar's pointer array by its kind.
        var okOf = (nint bar) => PtrArrayMarshal.GetPointers(bar).Single(p => Set("GetButtonConfigKind", p) == (int)ButtonKind.Ok);
        var inMode = (int mode) => ((delegate* unmanaged<int, nint>)Fn(Device, "GetButtonConfigsInMode"))(mode);
        var bar = Ptr("GetButtonConfigs");
        var ok = okOf(bar);
        Assert.Equal(0, Set("SetButtonConfigColor", ok, unchecked((int)0xFF00FF00)));
        Assert.Equal(unchecked((int)0xFF00FF00), Set("GetButtonConfigColor", ok));
        Assert.Equal(0, Set("SetButtonConfigEnabled", ok, 0));
        Assert.Equal(0, Set("SetButtonConfigVisible", ok, 0));
        // The changed bar is written back with persist 1, and a fresh read of the Sign bar then
        // shows the new colour, disabled and hidden.
        Assert.Equal(0, Set("SetButtonConfigs", bar, 1));

        var again = okOf(inMode((int)ButtonBarMode.Sign));
        Assert.Equal(unchecked((int)0xFF00FF00), Set("GetButtonConfigColor", again));
        Assert.Equal(0, Set("GetButtonConfigEnabled", again));
        Assert.Equal(0, Set("GetButtonConfigVisible", again));
        // The DigSig bar is separate, so its Ok button is still visible.
        Assert.Equal(1, Set("GetButtonConfigVisible", okOf(inMode((int)ButtonBarMode.DigSig))));
        // Only a bar handed out by GetButtonConfigs can be set.
        Assert.Equal(-1, Set("SetButtonConfigs", ok, 1));
    }

    [Fact]
    public void LcdLogoPromoScreensAndPaletteAreTaken()
    {
        Fresh();
        // Only the return codes are checked here, not what the pad shows.
        Assert.Equal(0, Int("SetCustomerLogoMode"));
        Assert.Equal(0, Int("ClearLcd"));
        Assert.Equal(0, ((delegate* unmanaged<nint, int, int, int, int>)Fn(Device, "SetPromoScreenFromPath"))(Utf8(Temp(Image(SKColors.Red), ".png")), 0, 4, 2));
        Assert.Equal(0, ((delegate* unmanaged<int, int, int>)Fn(Device, "DeletePromoScreen"))(0, 4));
        Assert.Equal(0, ((delegate* unmanaged<int, int, int, int, int, int>)Fn(Device, "SetPalette"))(0, 0, 0, 0, 0));
        var colors = Raw(new byte[] { 0x00, 0xF8, 0xE0, 0x07, 0x1F, 0x00, 0xFF, 0xFF, 0x00, 0x00, 0x10, 0x84 });
        Assert.Equal(0, ((delegate* unmanaged<int, nint, int>)Fn(Device, "UpdatePaletteColors"))(0, colors));
    }

    [Fact]
    public void DocumentPagesTilesAndSignBackgroundAreTaken()
    {
        // Pages, tiles and sign backgrounds accept the same image, given either as PNG bytes or as
        // a file path.
        Fresh();
        var path = Temp(Image(SKColors.Gray), ".png");
        Assert.Equal(0, ((delegate* unmanaged<int, int, int, int, nint, int, int, int>)Fn(Device, "SetContinuousScrollMode"))(2, 4, 0, 0, Utf8("Done"), 800, 200));
        Assert.Equal(0, ((delegate* unmanaged<int, int, int, int>)Fn(Device, "SetContinuousScrollTileNumber"))(1, 4, 0));
        Assert.Equal(0, ((delegate* unmanaged<nint, int, int, int, int>)Fn(Device, "SetContinuousScrollTile"))(Lp(Image(SKColors.Gray)), 0, 1, 4));
        Assert.Equal(0, ((delegate* unmanaged<nint, int, int, int, int>)Fn(Device, "SetContinuousScrollTileFromPath"))(Utf8(path), 1, 1, 4));
        Assert.Equal(0, Set("SetDocumentViewing", Lp(Image(SKColors.Gray)), 1, 2));
        Assert.Equal(0, Set("SetDocumentViewingFromPath", Utf8(path), 2, 2));
        Assert.Equal(0, Set("SetSignBackground", Lp(Image(SKColors.Gray))));
        Assert.Equal(0, Set("SetSignBackgroundAndPageNumber", Lp(Image(SKColors.Gray)), 1, 2));
        Assert.Equal(0, Set("SetSignBackgroundFromPath", Utf8(path)));
        // A file that is no image is refused before the pad sees it.
        Assert.Equal(-1, Set("SetSignBackgroundFromPath", Utf8(Temp("no image"u8.ToArray(), ".png"))));
    }

    [Fact]
    public void HardwareExportsDescribeThePad()
    {
        // These are the simulated pad's hardware values; the free RAM of 8 << 20 is 8388608 bytes.
        Assert.Equal([800, 480, 800, 400, 8 << 20, 4096, 4096, 0x2133, 0x0101, 0],
            new[] { "GetDeviceDisplayWidth", "GetDeviceDisplayHeight", "GetDeviceDisplayWidthSansButtonBar", "GetDeviceDisplayHeightSansButtonBar",
                    "GetDeviceFreeRamSize", "GetDeviceTouchWidth", "GetDeviceTouchHeight", "GetDeviceVendorId", "GetDeviceProductId",
                    "GetDevicePadOpenState" }.Select(Int));
        Assert.Equal(154.2, ((delegate* unmanaged<double>)Fn(Device, "GetDeviceDisplayWidthInMillimeters"))());
        Assert.Equal(92.5, ((delegate* unmanaged<double>)Fn(Device, "GetDeviceDisplayHeightInMillimeters"))());
        Assert.Equal(["SIM-000001", "Simulated Signature Pad", "Simulated Pads", "1.2.3"],
            new[] { "GetDeviceSerialNumber", "GetDeviceProductName", "GetDeviceVendorName", "GetDeviceFirmwareVersion" }.Select(n => Str(Ptr(n))));
        // The size exports return two ints back to back, width then height; the height without the
        // button bar is 80 less, 480 - 80 = 400.
        Assert.Equal([800, 480], Enumerable.Range(0, 2).Select(i => Marshal.ReadInt32(Ptr("GetDeviceDisplaySize"), 4 * i)));
        Assert.Equal([800, 400], Enumerable.Range(0, 2).Select(i => Marshal.ReadInt32(Ptr("GetDeviceDisplaySizeSansBar"), 4 * i)));
        var pixel = Ptr("GetDevicePixelSize");
        // Pixel size is millimetres divided by dots, two doubles read as raw 8-byte values; 154.2
        // / 800 is about 0.193 mm across.
        Assert.Equal((154.2 / 800, 92.5 / 480), (BitConverter.Int64BitsToDouble(Marshal.ReadInt64(pixel)), BitConverter.Int64BitsToDouble(Marshal.ReadInt64(pixel, 8))));
    }

    [Fact]
    public void CryptoIdsAndNotaryKeysOfThePad()
    {
        // The pad has one crypto ID, whose description equals the device's crypto ID info, and one
        // notary key, whose length the ID reports.
        var id = Assert.Single(PtrArrayMarshal.GetPointers(Ptr("GetDeviceCryptoIds")));
        Assert.Equal(Str(Ptr("GetDeviceCryptoIdInfo")), Str(((delegate* unmanaged<nint, nint>)Fn(Device, "GetCryptoIdDescription"))(id)));
        var notaryKey = FromLp(Assert.Single(PtrArrayMarshal.GetPointers(Ptr("GetDeviceNotaryKeys"))));
        Assert.Equal(notaryKey.Length, Set("GetCryptoIdPadNotaryLength", id));
        // Only a range, 500 to 2000, is checked for the certificate length.
        Assert.InRange(Set("GetCryptoIdPadCertLength", id), 500, 2000);
        Assert.Equal(0, Set("SetDeviceCryptoId", id));
    }

    [Fact]
    public void FeaturesAndStateReflectThePad()
    {
        Fresh();
        var features = Ptr("GetDeviceFeatures");
        // The features are read as 15 consecutive 4-byte ints.
        Assert.Equal([0, 1, 1, 0, 0, 1, 1, 1, 1, 0, 1, 1, 1, 1, 1], Enumerable.Range(0, 15).Select(i => Marshal.ReadInt32(features, 4 * i)));
        Assert.Equal(0, Set("SetDeviceDisplayOrientation", (int)DisplayOrientation.Portrait));
        Assert.Equal(0, Set("SetDeviceBrightness", 100));
        Assert.Equal(0, Set("SetDeviceTransPortProtocol", 2));
        Assert.Equal(2, Int("GetDeviceTransPortProtocol"));
        // Setting any preliminary hash turns on the PreDocHashSet field read below.
        Assert.Equal(0, Set("SetPreliminaryDocumentHash32", Raw(new byte[32])));
        // The state is read as 4-byte ints; fields 0, 3, 7 and 12 sit at byte offsets 0, 12, 28
        // and 48.
        var state = Ptr("GetDeviceState");
        // IsValid, PreDocHashSet, Rotated (the orientation) and Brightness
        Assert.Equal([1, 1, (int)DisplayOrientation.Portrait, 100], new[] { 0, 3, 7, 12 }.Select(i => Marshal.ReadInt32(state, 4 * i)));
    }
}
