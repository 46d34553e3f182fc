// Stand-in for the signature pad: these machines have no pad, so the device library
// (Sig.DeviceAPI) is replaced by this simulated one. It is no defect that it isn't the real pad.
//
// The pad: an 800x480 colour display (a button bar takes the lowest 80 rows), 154.2 x 92.5 mm, a
// 4096x4096 touch sensor, serial number SIM-000001. It keeps an RSA key and a self-signed
// certificate, made when the first driver starts, that sign the final document hash and encrypt
// the AES key of the bio data; its files live in memory. When a capture starts
// (Driver.StartSignatureMode), the simulated signer writes one fixed stroke inside the signature
// rectangle as soon as a flow waits for SignFinished (or after one second): SignStarted, the
// stroke's pen events, SignImgChanged and SignFinished (only while IsSignFinishedEnabled).
//
// What a person does on the pad, a host or test does through these calls; each reaches the
// driver that is connected (the one made last and not yet disposed):
//   SimulatedPad.PressButton(ButtonKind.Ok)              presses a button (raises ButtonEvent)
//   SimulatedPad.Pen(x, y, PenEventType.PenDown)         puts the pen on the display at (x, y)
//                                                        (PenUp lifts it; raises PenEvent)
//   SimulatedPad.Tap(x, y)                               pen down and up at (x, y), e.g. on a
//                                                        button a simple dialog drew there
//   SimulatedPad.Scroll(isPageNumber, number)            scrolls or asks for a page (ScrollEvent)
//   SimulatedPad.SignBackground                          what the pad shows behind a signature (PNG)
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using SkiaSharp;

namespace Sig.DeviceAPI
{
    public static class SimulatedPad
    {
        internal const string DeviceName = "HID\\SimulatedPad\\SIM-000001";

        internal static readonly Hardware Hardware = new()
        {
            DisplayWidth = 800, DisplayHeight = 480, DisplayWidthSansButtonBar = 800, DisplayHeightSansButtonBar = 400,
            DisplayWidthInmm = 154.2, DisplayHeightInmm = 92.5, FreeRAMSize = 8 << 20, TouchWidth = 4096, TouchHeight = 4096,
            VendorID = 0x2133, ProductID = 0x0101, SerialNumber = "SIM-000001", ProductName = "Simulated Signature Pad",
            VendorName = "Simulated Pads", FirmwareVersion = new Version(1, 2, 3),
        };

        static readonly Lazy<X509Certificate2> certificate = new(() =>
        {
            using var rsa = RSA.Create(2048);
            var request = new CertificateRequest($"CN={Hardware.ProductName}, SERIALNUMBER={Hardware.SerialNumber}", rsa,
                                                 HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            return request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(10));
        });

        /// <summary>The pad's own certificate, with its private key.</summary>
        internal static X509Certificate2 Certificate => certificate.Value;

        /// <summary>The key that vouches for the pad's notary info: the public key of its certificate.</summary>
        internal static byte[] NotaryKey => Certificate.PublicKey.ExportSubjectPublicKeyInfo();

        /// <summary>The pad's flash: file name to content.</summary>
        internal static readonly Dictionary<string, byte[]> Files = new();

        internal static Driver? Connected;

        public static void PressButton(ButtonKind kind) => Connected?.RaiseButton(kind);

        public static void Pen(int x, int y, PenEventType type) => Connected?.RaisePen(x, y, type);

        public static void Tap(int x, int y)
        {
            Pen(x, y, PenEventType.PenDown);
            Pen(x, y, PenEventType.PenUp);
        }

        public static void Scroll(bool isPageNumber, int number) => Connected?.RaiseScroll(isPageNumber, number);

        public static byte[]? SignBackground =>
            Connected?.Shown("sign background") switch { (byte[] png, int, int) => png, byte[] png => png, _ => null };

        /// <summary>The simulated signer's stroke: a fixed wave across the middle of the rectangle.</summary>
        internal static SKPointI[] Stroke(SKRectI r) =>
            Enumerable.Range(0, 24).Select(i => new SKPointI(
                r.Left + (int)(r.Width * (0.1 + 0.8 * i / 23)),
                r.Top + (int)(r.Height * (0.5 - 0.3 * Math.Sin(3 * Math.PI * i / 23))))).ToArray();

        /// <summary>Draws the stroke as a PNG of the given size, as the image options say.</summary>
        internal static byte[] Draw(SKPointI[] stroke, int width, int height, IReadSignatureImageOptions o)
        {
            using var bitmap = new SKBitmap(width, height);
            using var canvas = new SKCanvas(bitmap);
            canvas.Clear(new SKColor((uint)o.BackgroundColor.ToArgb()));
            var bounds = SKRect.Create(stroke.Min(p => p.X), stroke.Min(p => p.Y),
                                       stroke.Max(p => p.X) - stroke.Min(p => p.X), stroke.Max(p => p.Y) - stroke.Min(p => p.Y));
            var margin = (float)o.LineWidth;
            var scale = o.ResizeOptions == ResizeOptions.Fit
                ? Math.Min((width - 2 * margin) / bounds.Width, (height - 2 * margin) / bounds.Height)
                : 1f;
            if (o.Alignment == Alignments.Center)
                canvas.Translate((width - bounds.Width * scale) / 2, (height - bounds.Height * scale) / 2);
            else
                canvas.Translate(margin, margin);
            canvas.Scale(scale);
            canvas.Translate(-bounds.Left, -bounds.Top);
            using var path = new SKPath();
            path.AddPoly(stroke.Select(p => (SKPoint)p).ToArray(), false);
            using var paint = new SKPaint
            {
                Color = new SKColor((uint)o.LineColor.ToArgb()), IsStroke = true, IsAntialias = true,
                StrokeWidth = margin / scale, StrokeCap = SKStrokeCap.Round, StrokeJoin = SKStrokeJoin.Round,
            };
            canvas.DrawPath(path, paint);
            return bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray();
        }

        /// <summary>A colour word of the pad (RGB565: 5 bits red, 6 green, 5 blue).</summary>
        internal static SKColor FromRgb565(int c) =>
            new((byte)((c >> 11 & 0x1F) * 255 / 31), (byte)((c >> 5 & 0x3F) * 255 / 63), (byte)((c & 0x1F) * 255 / 31));

        static readonly byte[] soiMagic = "SOI1"u8.ToArray();

        /// <summary>
        /// The pad's own image file: "SOI1", width and height (32-bit little endian), then the
        /// pixels as RGB565.
        /// </summary>
        internal static byte[] ToSoi(SKBitmap image)
        {
            using var rgb565 = image.Copy(SKColorType.Rgb565);
            return [.. soiMagic, .. BitConverter.GetBytes(image.Width), .. BitConverter.GetBytes(image.Height), .. rgb565.GetPixelSpan()];
        }

        internal static SKBitmap? FromSoi(byte[] soi)
        {
            if (soi.Length < 12 || !soi.AsSpan(0, 4).SequenceEqual(soiMagic))
                return null;
            var info = new SKImageInfo(BitConverter.ToInt32(soi, 4), BitConverter.ToInt32(soi, 8), SKColorType.Rgb565, SKAlphaType.Opaque);
            if (soi.Length != 12 + info.BytesSize)
                return null;
            using var rgb565 = new SKBitmap(info);
            System.Runtime.InteropServices.Marshal.Copy(soi, 12, rgb565.GetPixels(), info.BytesSize);
            return rgb565.Copy(SKColorType.Rgba8888);
        }
    }
}
