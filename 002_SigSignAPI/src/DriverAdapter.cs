/*
 * Wraps calls to a signature device driver so that each status code, together with a null or empty
 * output check, becomes a LanguageExt Either holding either the value or a specific Fail from
 * Failed. Callers can chain these results, and the first failure short-circuits the rest. A second
 * group of helpers gathers optional device and notary metadata into a SignedAttributes instance.
 * When one of those items cannot be read, a warning is logged and the remaining items are still
 * added. Hardware details are fetched anew each time they are needed rather than cached.
 */
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using LanguageExt;
using NLog;
using Sig.Crypto;
using Sig.DeviceAPI;
using Sig.DeviceAPI.Helper;
using static LanguageExt.Prelude;

namespace Sig.SignAPI
{
    internal static class DriverAdapter
    {
        /// <summary>
        /// If the device reports it is already in signature mode, that counts as success, so
        /// calling this twice does not fail the chain.
        /// </summary>
        internal static Either<Fail, Unit> StartStandardSign(this IDriver driver)
        {
            var error = driver.StartSignatureMode(SignMode.STANDARD);

            return error is Error.SUCCESS or Error.SK_ALREADY_IN_SIGNATURE_MODE
                ? Unit.Default
                : Failed.ToStartSignMode;
        }

        internal static Either<Fail, Unit> StopCapture(this IDriver driver)
        {
            var error = driver.StopSignatureCapture();

            // The already-in-signature-mode code is accepted as success here as well, next to
            // SUCCESS.
            return error is Error.SUCCESS or Error.SK_ALREADY_IN_SIGNATURE_MODE
                ? Unit.Default
                : Failed.ToStopCapture;
        }

        /// <summary>
        /// Fails when the status is not SUCCESS or when the driver leaves the certificate null even
        /// though the status reported success.
        /// </summary>
        internal static Either<Fail, X509Certificate2> GetSignerCertificate(this IDriver driver, bool swSign)
        {
            var error = driver.ReadSignatureCertificate(out var cert, swSign);

            return error != Error.SUCCESS || cert == null
                ? Failed.ToGetSignerCert
                : cert;
        }

        /// <summary>
        /// Only the status code is checked, because this call produces no output value.
        /// </summary>
        internal static Either<Fail, Unit> SetFinalDocumentHash(this IDriver driver, bool swSign,
            byte[] messageDigest)
        {
            var error = driver.SetFinalDocumentHash(messageDigest, swSign);

            return error == Error.SUCCESS
                ? Unit.Default
                : Failed.ToSetFinalDocHash;
        }

        internal static Either<Fail, byte[]> GetRSASignature(this IDriver driver)
        {
            var error = driver.ReadSignatureSignedDocumentHash(out var signature);

            return error != Error.SUCCESS || signature == null
                ? Failed.ToGetSignedDocHash
                : signature;
        }

        internal static Either<Fail, byte[]> GetBioKey(this IDriver driver)
        {
            var error = driver.GetEncryptedAESKey(out var bioKey);

            return error != Error.SUCCESS || bioKey == null
                ? Failed.ToRetrieveBioKey
                : bioKey;
        }

        internal static Either<Fail, Unit> SetPreliminaryDocHash(this IDriver driver, byte[] hash)
        {
            var error = driver.SetPreliminaryDocumentHash(hash);

            return error == Error.SUCCESS
                ? Unit.Default
                : Failed.ToSetPrelimDocHash;
        }

        /// <summary>
        /// The driver's current ReadSignatureImageOptions, including its background colour, apply
        /// to this read.
        /// </summary>
        internal static Either<Fail, Bitmap> GetSignatureImage(this IDriver driver, int width, int height)
        {
            var error = driver.ReadSignatureImage(width, height, out var image);

            return error != Error.SUCCESS || image == null
                ? Failed.ToGetSignatureImage
                : image;
        }

        /// <summary>
        /// The original background colour is returned with the image so the caller knows which
        /// colour the driver was configured with.
        /// </summary>
        internal static Either<Fail, (Bitmap, Color)> GetTransparentSignatureImage(this IDriver driver,
            int width, int height)
        {
            // The configured colour is saved so it can be put back after the transparent read.
            var backgroundColor = driver.ReadSignatureImageOptions.BackgroundColor;
            driver.ReadSignatureImageOptions.BackgroundColor = Color.Transparent;

            var error = driver.ReadSignatureImage(width, height, out var image);
            // Restoring the colour before checking the status leaves the driver option unchanged
            // even when the read fails.
            driver.ReadSignatureImageOptions.BackgroundColor = backgroundColor;

            if (error != Error.SUCCESS || image == null)
                return Failed.ToGetSignatureImage;

            return (image, backgroundColor);
        }

        /// <summary>
        /// A result that is null, empty or only whitespace is treated as a failure, the same as an
        /// error status.
        /// </summary>
        internal static Either<Fail, string> GetTextualBioData(this IDriver driver)
        {
            var error = driver.ReadSignatureBiometricData(out var bioData, 0);

            return error != Error.SUCCESS || string.IsNullOrWhiteSpace(bioData)
                ? Failed.ToGetBioData
                : bioData;
        }

        /// <summary>
        /// Each item is optional and independent, so a missing item only logs a warning. The driver
        /// certificate is added without any check.
        /// </summary>
        internal static void MayAddVariousAttributesTo(this IDriver driver, SignedAttributes signedAttributes)
        {
            MayAddNotaryInfoTo(driver, signedAttributes);
            MayAddNotaryKeyTo(driver, signedAttributes);
            MayAddDeviceTimeTo(driver, signedAttributes);
            MayAddDeviceOpenStateTo(driver, signedAttributes);
            MayAddSerialNumberTo(signedAttributes);
            MayAddDeviceNameTo(signedAttributes);
            MayAddFirmwareVersionTo(signedAttributes);
            MayAddDriverCertificateTo(signedAttributes);
        }

        private static void MayAddNotaryInfoTo(this IDriver driver, SignedAttributes signedAttributes)
        {
            if (driver.ReadSignatureNotaryInfo(out var notaryInfo) != Error.SUCCESS || notaryInfo == null)
            {
                WarnCouldNotAdd("the notary info");
                return;
            }

            signedAttributes.AddNotaryInfo(notaryInfo);
        }

        private static void MayAddNotaryKeyTo(this IDriver driver, SignedAttributes signedAttributes)
        {
            if (driver.ReadSignaturePublicNotaryKey(out var notaryKey) != Error.SUCCESS || notaryKey == null)
            {
                WarnCouldNotAdd("the notary's key");
                return;
            }

            signedAttributes.AddNotaryKey(notaryKey);
        }

        /// <summary>
        /// DateTime is a value type and cannot be null, so only the status code decides whether the
        /// time is added.
        /// </summary>
        private static void MayAddDeviceTimeTo(this IDriver driver, SignedAttributes signedAttributes)
        {
            if (driver.ReadSignatureRTC(out DateTime deviceTime) != Error.SUCCESS)
            {
                WarnCouldNotAdd("the device time");
                return;
            }

            signedAttributes.AddDeviceTime(deviceTime);
        }

        private static void MayAddDeviceOpenStateTo(this IDriver driver, SignedAttributes signedAttributes)
        {
            // The null-conditional yields a null OpenState when DeviceProperties is null, and that
            // case takes the warning path.
            var openState = driver.DeviceProperties?.Status.OpenState;

            if (!openState.HasValue)
            {
                WarnCouldNotAdd("the device open state");
                return;
            }

            signedAttributes.AddOpenState(openState.Value);
        }

        /// <summary>
        /// This property calls HardwareInfo.Retrieve on every read, so the three hardware helpers
        /// each perform their own retrieval. A null result becomes None through Optional.
        /// </summary>
        private static Option<Hardware> Hardware => Optional(HardwareInfo.Retrieve());

        private static void MayAddDeviceNameTo(SignedAttributes signedAttributes)
        {
            Hardware.Map(hardware => hardware.ProductName)
                .Match(productName => { signedAttributes.AddDeviceName(productName); },
                    () => { WarnCouldNotAdd("the device name"); });
        }

        private static void MayAddSerialNumberTo(SignedAttributes signedAttributes)
        {
            Hardware.Map(hardware => hardware.SerialNumber)
                .Match(serialNumber => { signedAttributes.AddDeviceSerialNumber(serialNumber); },
                    () => { WarnCouldNotAdd("device serial number"); });
        }

        /// <summary>
        /// Bind with Optional turns a null FirmwareVersion into None, so the warning is logged
        /// instead of calling ToString on null.
        /// </summary>
        private static void MayAddFirmwareVersionTo(SignedAttributes signedAttributes)
        {
            Hardware.Bind(hardware => Optional(hardware.FirmwareVersion))
                .Match(version => { signedAttributes.AddFirmwareVersion(version.ToString()); },
                    () => { WarnCouldNotAdd("the firmware version"); });
        }

        private static void MayAddDriverCertificateTo(SignedAttributes signedAttributes)
        {
            signedAttributes.AddDriverCertificate(DriverInfo.GetDriverCert());
        }

        /// <summary>
        /// Each warning names the item that was skipped, so a signature with incomplete attributes
        /// can be traced in the log.
        /// </summary>
        private static void WarnCouldNotAdd(string what)
        {
            logger.Warn("Could not add " + what + " to the signed attributes.");
        }

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    }
}
