/*
 * Wraps the signature device driver's error-code and out-parameter calls in LanguageExt Either and
 * Option results, so callers can chain the signing steps and stop at the first failure. Most
 * wrappers call one driver method, treat Error.OK plus a non-null output as success, and map
 * anything else to a specific Failed value. The attribute helpers gather notary, clock,
 * open-state, hardware and driver-certificate data into a SignedAttributes object. When one of the
 * first seven items cannot be read, they log a warning and skip it rather than failing.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using LanguageExt;
using LanguageExt.Common;
using NLog;
using Sig.Crypto;
using Sig.DeviceAPI;
using Sig.DeviceAPI.Helper;
using SkiaSharp;
using static LanguageExt.Prelude;
using Error = Sig.DeviceAPI.Error;

namespace Sig.SignAPI
{
  internal static class DriverAdapter
  {
    static readonly Logger logger = LogManager.GetCurrentClassLogger();

    internal static Either<Fail, Unit> StartStandardSign(this IDriver driver)
    {
      // The returned error code is written to EventQueue whatever its value, before it is checked.
      Error error = driver.StartSignatureMode(SignMode.Standard);
      EventQueue.AddEvent(@"SignAsync | Standard Sign | " + error);
      // INVALID_DEVICE is accepted as success just like OK, so only the other error codes stop the
      // chain here.
      if (error != Error.OK && error != Error.INVALID_DEVICE)
        return Failed.ToStartSignMode;
      return unit;
    }

    internal static Either<Fail, Unit> StopCapture(this IDriver driver)
    {
      Error error = driver.StopSignatureCapture();
      EventQueue.AddEvent(@"SignAsync | Stop Capture | " + error);
      if (error != Error.OK && error != Error.INVALID_DEVICE)
        return Failed.ToStopCapture;
      return unit;
    }

    /// <summary>
    /// The certificate is returned only when the read reports OK and the out value is non-null;
    /// swSign is passed through to the driver unchanged.
    /// </summary>
    internal static Either<Fail, X509Certificate2> GetSignerCertificate(
      this IDriver driver, bool swSign) => 
      driver.ReadSignatureCertificate(out X509Certificate2 cert, swSign) == Error.OK
      && cert != null
        ? cert
        : Failed.ToGetSignerCert;

    /// <summary>
    /// A null driver fails straight away with ToSetFinalDocHash, without any device call.
    /// </summary>
    internal static Either<Fail, Unit> SetFinalDocumentHash(
      this Driver driver, bool swSign, byte[] messageDigest) =>
      driver is null
        ? Failed.ToSetFinalDocHash
        : SetFinalDocumentHashValue(driver, messageDigest, swSign);

    private static Either<Fail, Unit> SetFinalDocumentHashValue(
      Driver driver, byte[] messageDigest, bool swSign)
    {
      // This call blocks until the device returns a result, which can carry a button press as well
      // as an error code.
      SetFinalDocHashResult result = 
        driver.SetFinalDocumentHashBlocking(messageDigest, swSign);
      // A button press is checked before the error code: Repeat and Cancel give their own
      // failures, and any other button kind returns success even when Error is not OK.
      if (result.ButtonClicked)
        return result.ButtonKind switch
        {
          ButtonKind.Repeat => Failed.ToSetFinalDocHashBecauseRepeat,
          ButtonKind.Cancel => Failed.ToSetFinalDocHashBecauseCancel,
          _ => unit,
        };
      if (result.Error != Error.OK)
        return Failed.ToSetFinalDocHash;
      return unit;
    }

    internal static Either<Fail, byte[]> GetRSASignature(this IDriver driver) =>
      driver.ReadSignatureSignedDocumentHash(out byte[] rsa) == Error.OK
      && rsa != null
        ? rsa
        : Failed.ToGetSignedDocHash;
    
    internal static Either<Fail, byte[]> GetEncryptedAESKey(this IDriver driver) =>
      driver.GetEncryptedAESKey(out byte[] aesKey) == Error.OK
      && aesKey != null
        ? aesKey
        : Failed.ToRetrieveBioKey;

    internal static Either<Fail, Unit> SetPreliminaryDocHash(
      this IDriver driver, byte[] hash) =>
      driver.SetPreliminaryDocumentHash(hash) == Error.OK
        ? unit
        : Failed.ToSetPrelimDocHash;

    internal static Either<Fail, (SKImage transparentSigImg, SKColor bgColor)> 
      GetTransparentSignatureImage(
      this Driver driver, int width, int height)
    {
      // Saves the current background colour, or 0 when none is set, so it can be restored after
      // the transparent read.
      int before = IReadSignatureImageOptionsEx.GetBackgroundColor(driver.ReadSignatureImageOptions) ??
                    0;
      // The saved value is returned with the image; for example, an unset colour becomes SKColor
      // 0x00000000.
      var bgColor = new SKColor((uint)before);
      IReadSignatureImageOptionsEx.SetBackgroundColor(
        driver.ReadSignatureImageOptions, (int)(uint)SKColors.Transparent);

      Error error = driver.ReadSignatureImage(width, height, out byte[] sigImgBytes);

      // Restoration happens whether or not the read succeeded, so the driver's image options end
      // up as they were before the call.
      IReadSignatureImageOptionsEx.SetBackgroundColor(driver.ReadSignatureImageOptions, before);

      var sigImgOption = error == Error.OK ? Optional(sigImgBytes) : None;

      // The result fails with ToGetSignatureImage if the read errored, returned null bytes, or the
      // bytes could not be decoded into an image.
      return sigImgOption
        .Bind(x => Optional(SKImage.FromEncodedData(x)))
        .Map(x => (transparentSigImg: x, bgColor))
        .ToEither<Fail>(Failed.ToGetSignatureImage);
    }

    /// <summary>
    /// Returns the raw encoded bytes without decoding them; the result is None on any error or when
    /// the bytes are null.
    /// </summary>
    internal static Option<byte[]> GetSignatureImage(
      this Driver driver, int width, int height)
    {
      Error error = driver.ReadSignatureImage(
        width, height, out byte[] sigImgBytes);
      return error != Error.OK
        ? None
        : Optional(sigImgBytes);
    }

    /// <summary>
    /// Builds a fixed placeholder string followed by the local time, and never returns a failure.
    /// </summary>
    internal static Either<Fail, string> GetEmptyBioData(this IDriver driver)
    {
      var sb = new StringBuilder();
      sb.Append('p');
      sb.Append("0-0-0-0-0");
      sb.Append('g');
      // The "hh" specifier gives a 12-hour clock with no AM/PM marker.
      sb.Append(DateTime.Now.ToString("hh:mm:ss dd.MM.yyyy"));
      return sb.ToString();
    }

    /// <summary>
    /// A null, empty or whitespace-only string counts as a failure even when the driver reports OK.
    /// </summary>
    internal static Either<Fail, string> GetTextualBioData(
      this IDriver driver, int format = 0) => 
      driver.ReadSignatureBiometricData(out string bioString, format) == Error.OK
      && !string.IsNullOrWhiteSpace(bioString) 
        ? bioString 
        : Failed.ToGetBioData;

    /// <summary>
    /// Each helper runs independently, so one missing item does not prevent the rest from being
    /// added. The driver certificate is added without any check.
    /// </summary>
    internal static void MayAddVariousAttributesTo(
      this IDriver driver, SignedAttributes signedAttributes)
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

    private static void MayAddNotaryInfoTo(
      this IDriver driver, SignedAttributes signedAttributes)
    {
      if (driver.ReadSignatureNotaryInfo(out string notaryInfo) != Error.OK
        || notaryInfo is null)
      {
        WarnCouldNotAdd("the notary info");
        return;
      }

      signedAttributes.AddNotaryInfo(notaryInfo);
    }

    private static void MayAddNotaryKeyTo(
      this IDriver driver, SignedAttributes signedAttributes)
    {
      if (driver.ReadSignaturePublicNotaryKey(out byte[] notaryKey) != Error.OK
        || notaryKey is null)
      {
        WarnCouldNotAdd("the notary's key");
        return;
      }

      signedAttributes.AddNotaryKey(notaryKey);
    }

    private static void MayAddDeviceTimeTo(
      this IDriver driver, SignedAttributes signedAttributes)
    {
      // The device time is added only when the clock read reports OK.
      if (driver.ReadSignatureRTC(out DateTime deviceTime) != Error.OK)
      {
        WarnCouldNotAdd("the device time");
        return;
      }

      signedAttributes.AddDeviceTime(deviceTime);
    }

    private static void MayAddDeviceOpenStateTo(
      this IDriver driver, SignedAttributes signedAttributes)
    {
      // A null DeviceProperties yields a null open state, which takes the warning path.
      byte? openState = driver.DeviceProperties?.Status.OpenState;
      if (openState is null)
      {
        WarnCouldNotAdd("the device open state");
        return;
      }

      signedAttributes.AddOpenState(openState.Value);
    }

    /// <summary>
    /// Each access calls HardwareInfo.Retrieve again, so the serial number, name and firmware
    /// helpers each retrieve the hardware info separately.
    /// </summary>
    private static Option<Hardware> Hardware
      => Optional(DeviceAPI.Helper.HardwareInfo.Retrieve());

    private static void MayAddDeviceNameTo(SignedAttributes signedAttributes)
    {
      Option<Hardware> hardwareOption = Hardware;
      Option<string> nameOption = hardwareOption.Bind(
        hardware => Optional(hardware.ProductName));
      nameOption.Match(
        Some: signedAttributes.AddDeviceName,
        None: () => WarnCouldNotAdd("the device name"));
    }

    private static void MayAddSerialNumberTo(SignedAttributes signedAttributes)
    {
      Option<Hardware> hardwareOption = Hardware;
      Option<string> serialNumberOption = hardwareOption
        .Bind(hardware => Optional(hardware.SerialNumber))
        .Bind(x => string.IsNullOrEmpty(x) ? None : Some(x));
      serialNumberOption.Match(
        Some: serialNumber => signedAttributes.AddDeviceSerialNumber(serialNumber),
        None: () => WarnCouldNotAdd("device serial number"));
    }

    private static void MayAddFirmwareVersionTo(SignedAttributes signedAttributes)
    {
      Option<Hardware> hardwareOption = Hardware;
      Option<Version> versionOption = hardwareOption.Bind(
        hardware => Optional(hardware.FirmwareVersion));
      // The Version object is stored as its ToString text.
      Option<string> firmwareVersionOption = versionOption.Map(
        v => v.ToString());
      firmwareVersionOption.Match(
        Some: v => signedAttributes.AddFirmwareVersion(v),
        None: () => WarnCouldNotAdd("the firmware version"));
    }

    private static void MayAddDriverCertificateTo(SignedAttributes signedAttributes)
    {
      signedAttributes.AddDriverCertificate(DriverInfo.GetDriverCert());
    }

    private static void WarnCouldNotAdd(string what)
    {
      logger.Warn($"Could not add {what} to the signed attributes.");
    }

    internal static Option<(int width, int height)> MayGetDisplaySizeSansBar(
      this IDriver driver)
    {
      (int width, int height) = DisplayHelper.GetDisplaySizeSansBar(driver);
      // A value of 255 in either dimension gives None; for example, (255, 100) gives None, while
      // (320, 200) gives Some((320, 200)).
      if (255 == width || 255 == height)
        return None;
      return Some((width, height));
    }
  }
}
