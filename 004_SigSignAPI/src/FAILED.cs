/*
 * Defines the failure values used as the Left side of the adapters' Either results. Fail carries a
 * Message, each sealed subclass overrides it with fixed text, and Failed exposes one property per
 * subclass. Callers return these properties directly where an Either is expected, so the kind of
 * failure is told apart by its runtime type.
 */
namespace Sig.SignAPI
{
  internal class Fail
  {
    /// <summary>
    /// Nothing sets this in the base class, so it returns null; only the subclasses supply text.
    /// </summary>
    internal virtual string Message { get; }
  }

  internal static class Failed
  {
    /// <summary>
    /// Each getter builds a new instance on every access, so two failures of the same kind are
    /// never the same reference; compare them by type, not by identity.
    /// </summary>
    internal static FailedToRetrieveBioKey ToRetrieveBioKey 
      => new FailedToRetrieveBioKey();

    internal static FailedToSetPrelimDocHash ToSetPrelimDocHash 
      => new FailedToSetPrelimDocHash();
    
    internal static FailedToGetHardwareInfo ToGetHardwareInfo 
      => new FailedToGetHardwareInfo();
    
    internal static FailedToGetMessageDigest ToGetMessageDigest
      => new FailedToGetMessageDigest();
    
    internal static FailedToGetSignerCert ToGetSignerCert 
      => new FailedToGetSignerCert();

    internal static FailedToSetFinalDocHash ToSetFinalDocHash
      => new FailedToSetFinalDocHash();
    
    /// <summary>
    /// Repeat and Cancel have their own types, so callers can tell a button choice on the device
    /// apart from a device error.
    /// </summary>
    internal static FailedToSetFinalDocHashBecauseRepeat 
      ToSetFinalDocHashBecauseRepeat => new FailedToSetFinalDocHashBecauseRepeat();
    
    internal static FailedToSetFinalDocHashBecauseCancel 
      ToSetFinalDocHashBecauseCancel => new FailedToSetFinalDocHashBecauseCancel();
    
    internal static FailedToGetSignedDocHash ToGetSignedDocHash 
      => new FailedToGetSignedDocHash();
    
    internal static FailedToStartSignMode ToStartSignMode
      => new FailedToStartSignMode();
    
    internal static FailedToStopCapture ToStopCapture
      => new FailedToStopCapture();

    /// <summary>
    /// Unlike the other properties, this one has no To prefix. It is returned when CmsHelper.Build
    /// yields null.
    /// </summary>
    internal static FailedToPrepareSignedCms PrepareSignedCms
      => new FailedToPrepareSignedCms();

    internal static FailedToTimeStamp ToTimeStamp
      => new FailedToTimeStamp();

    internal static FailedToGetSignatureImage ToGetSignatureImage
      => new FailedToGetSignatureImage();
    
    internal static FailedToGetBioData ToGetBioData
      => new FailedToGetBioData();
    
    internal static FailedToPrepareSignature ToPrepareSignature
      => new FailedToPrepareSignature();
    
    /// <summary>
    /// GetSignatureField returns this when the client gives a null AcroForm.
    /// </summary>
    internal static FailedToGetAcroForm ToGetAcroForm
      => new FailedToGetAcroForm();
    
    /// <summary>
    /// Returned when no signature field has the requested name.
    /// </summary>
    internal static FailedToGetSignatureField ToGetSignatureField
      => new FailedToGetSignatureField();
    
    /// <summary>
    /// Returned for a dotted field name, for a refused add, or for a missing position when the
    /// field must be created.
    /// </summary>
    internal static FailedToAddSignatureField ToAddSignatureField
      => new FailedToAddSignatureField();
  }
  
  internal sealed class FailedToRetrieveBioKey : Fail
  {
    internal override string Message 
      => "Failed to retrieve the encrypted AES key (bioKey).";
  }

  internal sealed class FailedToSetPrelimDocHash : Fail
  {
    internal override string Message 
      => "Failed to set the preliminary document hash.";
  }

  internal sealed class FailedToGetHardwareInfo : Fail
  {
    internal override string Message 
      => "Failed to get the hardware info including product name, serial number.";
  }

  internal sealed class FailedToGetMessageDigest : Fail
  {
    internal override string Message 
      => "Failed to get the message digest.";
  }

  internal sealed class FailedToGetSignerCert : Fail
  {
    internal override string Message 
      => "Failed to get signer's certificate.";
  }

  internal sealed class FailedToSetFinalDocHash : Fail
  {
    internal override string Message 
      => "Failed to set the final document hash.";
  }

  internal sealed class FailedToSetFinalDocHashBecauseRepeat : Fail
  {
    internal override string Message 
      => "Failed to set the final document hash because of a repeat click.";
  }
  
  internal sealed class FailedToSetFinalDocHashBecauseCancel : Fail
  {
    internal override string Message 
      => "Failed to set the final document hash because of a cancel click.";
  }

  internal sealed class FailedToGetSignedDocHash : Fail
  {
    /// <summary>
    /// GetRSASignature returns this when the device gives no signed document hash, which this flow
    /// uses as the RSA signature.
    /// </summary>
    internal override string Message
      => "Failed to get the signed document hash, the RSA signature.";
  }

  /// <summary>
  /// Not returned for INVALID_DEVICE, which StartStandardSign treats as success.
  /// </summary>
  internal sealed class FailedToStartSignMode : Fail
  {
    internal override string Message 
      => "Failed to start a standard sign mode.";
  }

  internal sealed class FailedToStopCapture : Fail
  {
    internal override string Message 
      => "Failed to stop capture.";
  }

  internal sealed class FailedToPrepareSignedCms : Fail
  {
    internal override string Message 
      => "Failed to prepare the CMS SignedData..";
  }

  internal sealed class FailedToTimeStamp : Fail
  {
    internal override string Message 
      => "Failed to timestamp this SignedData.";
  }
  
  internal sealed class FailedToGetSignatureImage : Fail
  {
    internal override string Message 
      => "Failed to get the signature image.";
  }
  
  /// <summary>
  /// Also returned when the driver yields only whitespace bio data.
  /// </summary>
  internal sealed class FailedToGetBioData : Fail
  {
    internal override string Message 
      => "Failed to get the bio data.";
  }
  
  internal sealed class FailedToPrepareSignature : Fail
  {
    internal override string Message 
      => "Failed to prepare the signature and to calculate the content digest.";
  }
  
  internal sealed class FailedToGetAcroForm : Fail
  {
    internal override string Message 
      => "Failed to get the AcroForm.";
  }
  
  internal sealed class FailedToGetSignatureField : Fail
  {
    internal override string Message 
      => "Failed to find a signature field in the AcroForm.";
  }
  
  internal sealed class FailedToAddSignatureField : Fail
  {
    internal override string Message 
      => "Failed to add signature field.";
  }
}
