// Stand-in for the signature pad's driver: it drives the simulated pad of SimulatedPad.cs,
// which says what the pad does and how a host or test presses its buttons or uses its pen.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Sig.DeviceAPI.Helper;
using SkiaSharp;
using Color = System.Drawing.Color;

namespace Sig.DeviceAPI
{
    /// <summary>The connection to the pad.</summary>
    public class Driver : IDriver, IDisposable
    {
        readonly Properties properties;
        readonly Dictionary<ButtonBarMode, ButtonBar> bars = new();
        readonly Dictionary<SelectBuf, SKBitmap> buffers = new();
        /// <summary>What the pad was given to show (pages, tiles, promo screens, palettes...), by what it is.</summary>
        readonly Dictionary<string, object> shown = new();
        SKTypeface? dialogFont;
        SKRectI signatureRectangle;
        SignMode? mode;
        /// <summary>Number of the latest capture; a stop or a new start ends the one before.</summary>
        int capture;
        SKPointI[]? stroke;
        DateTime signedAt;
        byte[] aesKey = RandomNumberGenerator.GetBytes(32);
        byte[]? preliminaryHash, finalHash, signedHash;
        X509Certificate2 signCertificate = SimulatedPad.Certificate;
        bool disposed;

        public Driver()
        {
            properties = new Properties(this);
            ResetDevice();
            SimulatedPad.Connected = this;
        }

        public static Driver? FromCommunicationType(CommunicationType communicationType, string address, string port) => new();

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            capture++;
            if (SimulatedPad.Connected == this)
                SimulatedPad.Connected = null;
            Disconnect?.Invoke(this, EventArgs.Empty);
            foreach (var buffer in buffers.Values)
                buffer.Dispose();
        }

        public event EventHandler? SignStarted, SignFinished, Disconnect, SignImgChanged;
#pragma warning disable CS0067 // the simulated signer always signs in time
        public event Action? SignHasTimedOut;
#pragma warning restore CS0067
        public event EventHandler<ButtonEventArgs>? ButtonEvent;
        public event EventHandler<PenEventArgs>? PenEvent;
        public event EventHandler<ScrollEventArgs>? ScrollEvent;

        internal void RaiseButton(ButtonKind kind) => ButtonEvent?.Invoke(this, new ButtonEventArgs(kind));
        internal void RaisePen(int x, int y, PenEventType type) => PenEvent?.Invoke(this, new PenEventArgs(x, y, type));
        internal void RaiseScroll(bool isPageNumber, int number) => ScrollEvent?.Invoke(this, new ScrollEventArgs(isPageNumber, number));

        /// <summary>Kept for the host; the simulated signer always signs in time.</summary>
        public TimeSpan SignTimeout { get; set; }
        public TimeSpan SignImgChangedThrottle { get; set; }
        public bool IsSignFinishedEnabled { get; set; } = true;
        /// <summary>How long after the last stroke SignFinished comes.</summary>
        public int SignFinishedMillisecondsTimeout { get; set; }
        public IReadSignatureImageOptions ReadSignatureImageOptions { get; } = new ImageOptions();
        public ISetCertificate SetCertificate => properties;
        public IDeviceProperties? DeviceProperties => properties;

        public bool IsColorPad() => properties.ColorDeviceSupport == 1;
        public (int, int) GetDisplaySizeSansBar() => DisplayHelper.GetDisplaySizeSansBar(this);
        public (double, double) GetPixelSize() => DisplayHelper.GetPixelSize(this);

        #region Devices

        public Error EnumerateDevices(out List<string> names, out List<string> others, FilterDeviceKind filter)
        {
            (names, others) = ([SimulatedPad.DeviceName], []);
            return Error.OK;
        }

        public Error DeviceSearch(out List<string> names, int searchTimeout, FilterDeviceKind filter) =>
            EnumerateDevices(out names, out _, filter);

        /// <summary>The simulated pad shows no text that depends on the language.</summary>
        public Error SetLanguage(Language language) => Error.OK;

        public Error SetDevice(string device) => device == SimulatedPad.DeviceName ? Error.OK : Error.INVALID_DEVICE;

        public Error CheckConnectedDevice(string device, out bool connected)
        {
            connected = device == SimulatedPad.DeviceName;
            return Error.OK;
        }

        /// <summary>Keeps the driver licence file for DriverInfo.GetDriverCert.</summary>
        public Error LoadLicense(string path) => Run(() => DriverInfo.Certificate = File.ReadAllBytes(path));

        /// <summary>The licence string the signing API passes on; the pad keeps it.</summary>
        public Error LoadLicensestring(string licence) => Show("licence", licence ?? "");

        public Error CalibrateSensor() => Error.OK;

        /// <summary>Shows what was uploaded: the simple dialog's buffer goes to the display.</summary>
        public Error SetCustomerLogoMode() => UpdateSimpleDialogDisplay(CopyBufOption.Copyimage);

        public Error ClearLcd() => SetSimpleDialogClearDisplay(SelectBufClearOption.DisplayRam);

        /// <summary>Stops a capture and restores the button bars, signature rectangle and screens.</summary>
        public Error ResetDevice()
        {
            StopSignatureCapture();
            foreach (var barMode in Enum.GetValues<ButtonBarMode>())
                bars[barMode] = NewBar(barMode);
            shown.Clear();
            SetSimpleDialogClearDisplay(SelectBufClearOption.Bufferall);
            return SetSignatureRectangle();
        }

        #endregion

        #region Capture

        public Error StartSignatureMode(SignMode signMode)
        {
            mode = signMode;
            (stroke, preliminaryHash, finalHash, signedHash) = (null, null, null, null);
            aesKey = RandomNumberGenerator.GetBytes(32);
            var number = ++capture;
            var waiting = SignFinished?.GetInvocationList().Length ?? 0;
            Task.Run(() => Sign(number, waiting));
            return Error.OK;
        }

        /// <summary>
        /// The simulated signer. The flows subscribe to SignFinished after StartSignatureMode has
        /// returned, so it writes once one more handler waits, or after a second for a host that
        /// only reads events.
        /// </summary>
        async Task Sign(int number, int waiting)
        {
            for (var i = 0; i < 100 && (SignFinished?.GetInvocationList().Length ?? 0) <= waiting; i++)
                await Task.Delay(10);
            if (number != capture)
                return;
            SignStarted?.Invoke(this, EventArgs.Empty);
            var points = SimulatedPad.Stroke(signatureRectangle);
            foreach (var p in points)
                RaisePen(p.X, p.Y, PenEventType.PenDown);
            RaisePen(points[^1].X, points[^1].Y, PenEventType.PenUp);
            (stroke, signedAt) = (points, DateTime.UtcNow);
            SignImgChanged?.Invoke(this, EventArgs.Empty);
            await Task.Delay(Math.Max(0, SignFinishedMillisecondsTimeout));
            if (number == capture && IsSignFinishedEnabled)
                SignFinished?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Ends the capture; what was signed so far stays readable.</summary>
        public Error StopSignatureCapture()
        {
            capture++;
            mode = null;
            return Error.OK;
        }

        public Error ReadSignatureImage(int width, int height, out byte[] png)
        {
            byte[]? image = null;
            var error = stroke is null || width <= 0 || height <= 0
                ? Error.Unknown
                : Run(() => image = SimulatedPad.Draw(stroke, width, height, ReadSignatureImageOptions));
            png = image!;
            return error;
        }

        /// <summary>The whole display above the button bar.</summary>
        public Error SetSignatureRectangle() =>
            SetSignatureRectangle(0, 0, SimulatedPad.Hardware.DisplayWidthSansButtonBar, SimulatedPad.Hardware.DisplayHeightSansButtonBar);

        public Error SetSignatureRectangle(int left, int top, int width, int height)
        {
            if (width <= 0 || height <= 0 || left < 0 || top < 0
                || left + width > SimulatedPad.Hardware.DisplayWidth || top + height > SimulatedPad.Hardware.DisplayHeight)
                return Error.Unknown;
            signatureRectangle = SKRectI.Create(left, top, width, height);
            return Error.OK;
        }

        public Error SetSignatureRectangle(int left, int top, int width, int height, IntPtr windowHandle) =>
            SetSignatureRectangle(left, top, width, height);

        /// <summary>A scrolled rectangle is captured where it shows: left at the scroll column, bottom at the scroll row.</summary>
        public Error SetSignatureRectangle(int left, int top, int width, int height, int scrollColumn, int scrollRow,
                                           SignRectOption option, SignRectScrollCorrect correct) =>
            option == SignRectOption.SCRECT_ADVANTUREZOOMED
                ? SetSignatureRectangle(scrollColumn, scrollRow - height, width, height)
                : SetSignatureRectangle(left, top, width, height);

        public Error SetSignText(string text, int fontSize) => Show("sign text", (text, fontSize));

        #endregion

        #region Hashes, keys and bio data

        public Error SetPreliminaryDocumentHash(byte[] hash)
        {
            if (hash.Length != 32)
                return Error.Unknown;
            preliminaryHash = hash;
            return Error.OK;
        }

        /// <summary>The bio data's AES key and the preliminary hash, encrypted with RSA-OAEP (SHA-256) for the signing certificate.</summary>
        public Error GetEncryptedAESKey(out byte[] encryptedAesKey)
        {
            using var rsa = signCertificate.GetRSAPublicKey()!;
            encryptedAesKey = preliminaryHash is null ? null! : rsa.Encrypt([.. aesKey, .. preliminaryHash], RSAEncryptionPadding.OaepSHA256);
            return preliminaryHash is null ? Error.Unknown : Error.OK;
        }

        /// <summary>The signing certificate, without its key. The simulated pad signs in the same way whatever swSign says.</summary>
        public Error ReadSignatureCertificate(out X509Certificate2 certificate, bool swSign)
        {
            certificate = X509CertificateLoader.LoadCertificate(signCertificate.RawData);
            return Error.OK;
        }

        /// <summary>Signs the hash (RSA, PKCS#1, SHA-256) with the signing certificate's key.</summary>
        public Error SetFinalDocumentHash(byte[] hash, bool swSign)
        {
            if (hash.Length != 32)
                return Error.Unknown;
            using var rsa = signCertificate.GetRSAPrivateKey()!;
            (finalHash, signedHash) = (hash, rsa.SignHash(hash, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1));
            return Error.OK;
        }

        public SetFinalDocHashResult SetFinalDocumentHashBlocking(byte[] hash, bool swSign) =>
            new() { Error = SetFinalDocumentHash(hash, swSign) };

        public Error ReadSignatureSignedDocumentHash(out byte[] signature)
        {
            signature = signedHash!;
            return signedHash is null ? Error.Unknown : Error.OK;
        }

        /// <summary>
        /// The stroke as text ("p", then x-y-pressure-milliseconds-pen down for each point, "g" and
        /// the time it was signed), AES-256-CBC encrypted: base64 of IV and cipher text.
        /// </summary>
        public Error ReadSignatureBiometricData(out string bioData, int format)
        {
            bioData = null!;
            if (stroke is null)
                return Error.Unknown;
            var text = "p" + string.Join(";", stroke.Select((p, i) => $"{p.X}-{p.Y}-512-{i * 10}-1")) + "g" + signedAt.ToString("HH:mm:ss dd.MM.yyyy");
            using var aes = Aes.Create();
            aes.Key = aesKey;
            var iv = RandomNumberGenerator.GetBytes(16);
            bioData = Convert.ToBase64String([.. iv, .. aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv)]);
            return Error.OK;
        }

        /// <summary>Serial number and signing time, once the pad has signed.</summary>
        public Error ReadSignatureNotaryInfo(out string notaryInfo)
        {
            // The pad vouches for the capture: its serial number and the time of the signature.
            notaryInfo = stroke is null ? null! : $"{SimulatedPad.Hardware.SerialNumber};{signedAt:O}";
            return stroke is null ? Error.Unknown : Error.OK;
        }

        public Error ReadSignaturePublicNotaryKey(out byte[] notaryKey)
        {
            notaryKey = SimulatedPad.NotaryKey;
            return Error.OK;
        }

        /// <summary>The pad's clock (UTC) when the signature was written.</summary>
        public Error ReadSignatureRTC(out DateTime time)
        {
            time = stroke is null ? default : signedAt;
            return stroke is null ? Error.Unknown : Error.OK;
        }

        /// <summary>Decrypts an AES key from GetEncryptedAESKey with the PEM private key; the preliminary hash must match.</summary>
        public Error DecryptAESKey(out byte[] aesKey, byte[] encryptedAesKey, byte[] preliminaryHash, string pemPath)
        {
            byte[]? key = null;
            var error = Run(() =>
            {
                using var rsa = RSA.Create();
                rsa.ImportFromPem(File.ReadAllText(pemPath));
                var plain = rsa.Decrypt(encryptedAesKey, RSAEncryptionPadding.OaepSHA256);
                if (!plain.AsSpan(32).SequenceEqual(preliminaryHash))
                    return Error.Unknown;
                key = plain[..32];
                return Error.OK;
            });
            aesKey = key!;
            return error;
        }

        public Error DecryptBiometricData(out string text, string bioText, byte[] aesKey)
        {
            string? plain = null;
            var error = Run(() =>
            {
                var data = Convert.FromBase64String(bioText);
                using var aes = Aes.Create();
                aes.Key = aesKey;
                plain = Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
            });
            text = plain!;
            return error;
        }

        #endregion

        #region Files

        public Error GetFileInfo(out List<PadFileInfo> files)
        {
            files = SimulatedPad.Files.Select(f => new PadFileInfo(f.Key, f.Value.Length)).ToList();
            return Error.OK;
        }

        public Error DeleteFileFromPad(string name) => SimulatedPad.Files.Remove(name) ? Error.OK : Error.IO_ERROR;

        public Error CopyFileToDevice(string path, string deviceFileName) =>
            Run(() => SimulatedPad.Files[deviceFileName] = File.ReadAllBytes(path));

        public Error CopyFileFromDevice(string deviceFileName, string path) =>
            SimulatedPad.Files.TryGetValue(deviceFileName, out var data) ? Run(() => File.WriteAllBytes(path, data)) : Error.IO_ERROR;

        public Error RenameFileOnPad(string oldName, string newName)
        {
            if (!SimulatedPad.Files.Remove(oldName, out var data))
                return Error.IO_ERROR;
            SimulatedPad.Files[newName] = data;
            return Error.OK;
        }

        public Error ConvertImageToSoi(string pathToImage, string pathToSoi) => Run(() =>
        {
            using var image = SKBitmap.Decode(pathToImage);
            if (image is null)
                return Error.IO_ERROR;
            File.WriteAllBytes(pathToSoi, SimulatedPad.ToSoi(image));
            return Error.OK;
        });

        /// <summary>Writes a PNG when the path ends in .png, else a JPEG.</summary>
        public Error ConvertSoiToImage(string pathToSoi, string pathToImage) => Run(() =>
        {
            using var image = SimulatedPad.FromSoi(File.ReadAllBytes(pathToSoi));
            if (image is null)
                return Error.Unknown;
            var png = Path.GetExtension(pathToImage).Equals(".png", StringComparison.OrdinalIgnoreCase);
            File.WriteAllBytes(pathToImage, image.Encode(png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, 90).ToArray());
            return Error.OK;
        });

        #endregion

        #region Simple dialog and palette

        SKBitmap Buffer(SelectBuf buffer)
        {
            if (!buffers.TryGetValue(buffer, out var bitmap))
                buffers[buffer] = bitmap = new SKBitmap(SimulatedPad.Hardware.DisplayWidth, SimulatedPad.Hardware.DisplayHeight);
            return bitmap;
        }

        public Error SetSimpleDialogMode() => Show("simple dialog", true);

        public Error SetSimpleDialogResourceImage(byte[] png, int column, int row, SelectBuf buffer) => Run(() =>
        {
            using var image = SKBitmap.Decode(png);
            if (image is null)
                return Error.Unknown;
            using var canvas = new SKCanvas(Buffer(buffer));
            canvas.DrawBitmap(image, column, row);
            return Error.OK;
        });

        public Error SetSimpleDialogResourceImage(string path, int column, int row, SelectBuf buffer, SimpleDialogFileLoadOptions option) =>
            Run(() => SetSimpleDialogResourceImage(File.ReadAllBytes(path), column, row, buffer));

        public Error UpdateSimpleDialogDisplay(CopyBufOption option)
        {
            using var canvas = new SKCanvas(Buffer(option == CopyBufOption.SetCurrentToShadow ? SelectBuf.Shadow : SelectBuf.DsiplayRamBuf));
            canvas.DrawBitmap(Buffer(SelectBuf.Current), 0, 0);
            return Error.OK;
        }

        public Error SetSimpleDialogClearDisplay(SelectBufClearOption option)
        {
            foreach (var buffer in option == SelectBufClearOption.Bufferall ? Enum.GetValues<SelectBuf>() : [SelectBuf.DsiplayRamBuf])
                Buffer(buffer).Erase(SKColors.White);
            return Error.OK;
        }

        public Error SetSimpleDialogResourceFont(string path, SimpleDialogFileLoadOptions option)
        {
            var font = SKTypeface.FromFile(path);
            if (font is null)
                return Error.IO_ERROR;
            dialogFont = font;
            return Error.OK;
        }

        /// <summary>Writes the text into the current buffer; the colours are RGB565 words.</summary>
        public Error CreateSimpleDialogText(string text, int column, int row, int textColor, int backgroundColor)
        {
            using var font = new SKFont(dialogFont ?? SKTypeface.Default, 24);
            using var paint = new SKPaint { Color = SimulatedPad.FromRgb565(backgroundColor), IsAntialias = true };
            using var canvas = new SKCanvas(Buffer(SelectBuf.Current));
            canvas.DrawRect(column, row, font.MeasureText(text), font.Spacing, paint);
            paint.Color = SimulatedPad.FromRgb565(textColor);
            canvas.DrawText(text, column, row - font.Metrics.Ascent, font, paint);
            return Error.OK;
        }

        public Error SetPalette(SelectBuf buffer, int startLine, int endLine, int xStart0, int xStart1) =>
            Show($"palette {buffer}", (startLine, endLine, xStart0, xStart1));

        /// <summary>The palette of the buffer must have been set with SetPalette.</summary>
        public Error UpdatePaletteColors(SelectBuf buffer, SKColor[] colors) =>
            shown.ContainsKey($"palette {buffer}") ? Show($"palette colors {buffer}", colors) : Error.Unknown;

        #endregion

        #region Buttons, screens and documents

        /// <summary>Every mode's bar holds every kind of button.</summary>
        static ButtonBar NewBar(ButtonBarMode mode)
        {
            var bar = new ButtonBar(mode);
            foreach (var kind in Enum.GetValues<ButtonKind>().Where(k => k != ButtonKind.none))
                bar.Configs[kind] = new ButtonConfig(kind);
            return bar;
        }

        /// <summary>A copy of the mode's bar; SetButtonConfig writes changes back.</summary>
        public Error GetButtonConfig(out ButtonBar bar, ButtonBarMode mode = ButtonBarMode.Sign)
        {
            bar = new ButtonBar(mode);
            foreach (var config in bars[mode].Configs.Values)
                bar.Configs[config.Kind] = config.Copy();
            return Error.OK;
        }

        /// <summary>Takes over the bar's buttons; those left out of the bar stay as they are.</summary>
        public Error SetButtonConfig(ButtonBar bar, bool persist)
        {
            foreach (var config in bar.Configs.Values)
                bars[bar.Mode].Configs[config.Kind] = config.Copy();
            return Error.OK;
        }

        /// <summary>Screens 0 to 9, shown for screenTime while the pad is idle.</summary>
        public Error UploadPromoScreen(string path, int number, DisplayOrientation orientation, int screenTime) =>
            number is < 0 or > 9
                ? Error.Unknown
                : Run(() => SKBitmap.Decode(path) is null ? Error.IO_ERROR : Show($"promo {number} {orientation}", (File.ReadAllBytes(path), screenTime)));

        public Error RemovePromoscreen(int number, DisplayOrientation orientation) =>
            shown.Remove($"promo {number} {orientation}") ? Error.OK : Error.Unknown;

        public Error SetContinuousScrollMode(int pages, int tiles, int startTile, int startOffset, string buttonText, int tileWidth, int tileHeight) =>
            Show("continuous scroll", (pages, tiles, startTile, startOffset, buttonText, tileWidth, tileHeight));

        public Error SetContinuousScrollTileNumber(int tile, int tiles, int offset) => Show("continuous scroll top", (tile, tiles, offset));

        public Error UploadContinuousScrollTile(byte[] png, int tile, int page, int tiles) => Show($"tile {page} {tile}", png);

        public Error SetDocumentViewing(byte[] png, int page, int pages) =>
            page < 1 || page > pages ? Error.Unknown : Show($"document page {page} of {pages}", png);

        public Error SetSignBackground(byte[] png) => Show("sign background", png);

        public Error SetSignBackground(byte[] png, int page, int pages) => Show("sign background", (png, page, pages));

        internal object? Shown(string what) => shown.GetValueOrDefault(what);

        Error Show(string what, object content)
        {
            shown[what] = content;
            return Error.OK;
        }

        #endregion

        /// <summary>A failed file access is IO_ERROR, any other failure Unknown: nothing is thrown to the caller.</summary>
        static Error Run(Func<Error> f)
        {
            try { return f(); }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException) { return Error.IO_ERROR; }
            catch (Exception) { return Error.Unknown; }
        }

        static Error Run(Action a) => Run(() => { a(); return Error.OK; });

        sealed class ImageOptions : IReadSignatureImageOptions
        {
            public Alignments Alignment { get; set; } = Alignments.Center;
            public ResizeOptions ResizeOptions { get; set; } = ResizeOptions.Fit;
            public double LineWidth { get; set; } = 3;
            public Color LineColor { get; set; } = Color.Black;
            public Color BackgroundColor { get; set; } = Color.White;
        }

        /// <summary>The pad's properties, state, features and signing certificate choice.</summary>
        sealed class Properties(Driver driver) : IDeviceProperties, IStatus, IFeatures, ISetCertificate
        {
            static readonly CryptoId cryptoId = new("RSA-2048 SHA-256", SimulatedPad.Certificate.RawData.Length, SimulatedPad.NotaryKey.Length);
            int protocol = 1;

            public Hardware Hardware => SimulatedPad.Hardware;
            public IStatus Status => this;
            public IFeatures Features => this;
            public int PadOpenState => 0;
            public string CryptoIDInfo => cryptoId.Description;
            public IEnumerable<CryptoId> GetCryptoIds() => [cryptoId];
            public IEnumerable<byte[]> GetNotaryKeys() => [SimulatedPad.NotaryKey];
            public bool SetCryptoId(CryptoId id) => id.Description == cryptoId.Description;
            public bool SetTransPortProtocol(int p) => (protocol = p) == p;
            public int GetTransPortProtocol() => protocol;

            public int PadLocked => 0;
            public int AdminKeySet => 0;
            public int PreDocHashSet => driver.preliminaryHash is null ? 0 : 1;
            public int FinalDocHashSet => driver.finalHash is null ? 0 : 1;
            public int AesContextSet => 1;
            public int RsaSignStatus => driver.signedHash is null ? 0 : 1;
            public int BatteryState => 0;
            public int RotationButtonVisible => 0;
            public int UserScriptExecutionState => 0;
            public int ConfigurationState => 0;
            public int ErrorFlags => 0;
            public int Mode => driver.mode is { } m ? (int)m : -1;
            public DisplayOrientation DisplayOrientation { get; set; } = DisplayOrientation.Landscape;
            public byte Brightness { get; set; } = 200;
            public byte OpenState => 0;

            public int ColorDeviceSupport => 1;
            public int PortraitModeSupport => 1;
            public int EmpenSupport => 0;
            public int EmpenUpdateSupport => 0;
            public int ConfigPromoscreenDelaySupport => 1;
            public int SimpleDialogSupport => 1;
            public int ContinuousScrollingSupport => 1;
            public int SOIFormatSupport => 1;
            public int VCOMSupport => 0;
            public int TouchConfigSupport => 1;
            public int EnhancedCryptoIdSupport => 1;
            public int OpenStateDetectionSupport => 1;
            public int BrightnessChangeSupport => 1;
            public int InternalCLKSupport => 1;

            public Error FromPKCS12File(string p12Path, string password) => Run(() =>
            {
                var certificate = X509CertificateLoader.LoadPkcs12FromFile(p12Path, password);
                if (!certificate.HasPrivateKey || certificate.GetRSAPrivateKey() is null)
                    return Error.Unknown;
                driver.signCertificate = certificate;
                return Error.OK;
            });

            public Error Reset()
            {
                driver.signCertificate = SimulatedPad.Certificate;
                return Error.OK;
            }
        }
    }
}
