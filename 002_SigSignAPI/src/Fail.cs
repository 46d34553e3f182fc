// ReSharper disable StringLiteralTypo

namespace Sig.SignAPI
{
    /// <summary>
    /// Base of every failure value carried on the left of the adapters' Either results. Subclasses
    /// only override Message.
    /// </summary>
    internal class Fail
    {
        /// <summary>
        /// This is get-only with no initializer, so a plain Fail has a null Message. Each subclass
        /// supplies fixed text.
        /// </summary>
        internal virtual string Message { get; }
    }

    /// <summary>
    /// Factory of failures: every property access builds a new instance rather than returning a
    /// shared one.
    /// </summary>
    internal static class Failed
    {
        internal static FailedToRetrieveBioKey ToRetrieveBioKey => new FailedToRetrieveBioKey();
        internal static FailedToSetPrelimDocHash ToSetPrelimDocHash => new FailedToSetPrelimDocHash();

        internal static FailedToGetHardwareInfo ToGetHardwareInfo =>
            new FailedToGetHardwareInfo();

        internal static FailedToGetMessageDigest ToGetMessageDigest =>
            new FailedToGetMessageDigest();

        internal static FailedToGetSignerCert ToGetSignerCert => new FailedToGetSignerCert();
        internal static FailedToSetFinalDocHash ToSetFinalDocHash => new FailedToSetFinalDocHash();

        internal static FailedToGetSignedDocHash ToGetSignedDocHash =>
            new FailedToGetSignedDocHash();

        internal static FailedToStartSignMode ToStartSignMode => new FailedToStartSignMode();
        internal static FailedToStopCapture ToStopCapture => new FailedToStopCapture();
        internal static FailedToPrepareSignedCms PrepareSignedCms => new FailedToPrepareSignedCms();
        internal static FailedToTimeStamp ToTimeStamp => new FailedToTimeStamp();

        internal static FailedToGetSignatureImage ToGetSignatureImage =>
            new FailedToGetSignatureImage();

        internal static FailedToGetBioData ToGetBioData => new FailedToGetBioData();
        internal static FailedToPrepareSignature ToPrepareSignature => new FailedToPrepareSignature();
        internal static FailedToGetAcroForm ToGetAcroForm => new FailedToGetAcroForm();
        internal static FailedToGetSignatureField ToGetSignatureField => new FailedToGetSignatureField();
        internal static FailedToAddSignatureField ToAddSignatureField => new FailedToAddSignatureField();
    }

    /// <summary>
    /// Returned by GetBioKey when GetEncryptedAESKey fails or yields a null key.
    /// </summary>
    internal sealed class FailedToRetrieveBioKey : Fail
    {
        internal override string Message =>
            "Failed to retrieve the encrypted AES key (bioKey).";
    }

    /// <summary>
    /// Returned by SetPreliminaryDocHash on any code other than SUCCESS.
    /// </summary>
    internal sealed class FailedToSetPrelimDocHash : Fail
    {
        internal override string Message =>
            "Failed to set the preliminary document hash.";
    }

    internal sealed class FailedToGetHardwareInfo : Fail
    {
        internal override string Message =>
            "Failed to get the hardware info including product name, serial number.";
    }

    /// <summary>
    /// Returned by CryptoAdapter.GetMessageDigest when the signed attributes give a null digest.
    /// </summary>
    internal sealed class FailedToGetMessageDigest : Fail
    {
        internal override string Message =>
            "Failed to get the message digest.";
    }

    /// <summary>
    /// Returned by GetSignerCertificate on a driver error or a null certificate.
    /// </summary>
    internal sealed class FailedToGetSignerCert : Fail
    {
        internal override string Message =>
            "Failed to get signer's certificate.";
    }

    /// <summary>
    /// Returned by SetFinalDocumentHash on any code other than SUCCESS.
    /// </summary>
    internal sealed class FailedToSetFinalDocHash : Fail
    {
        internal override string Message =>
            "Failed to set the final document hash.";
    }

    /// <summary>
    /// Returned by GetRSASignature on a driver error or a null signature.
    /// </summary>
    internal sealed class FailedToGetSignedDocHash : Fail
    {
        internal override string Message =>
            "Failed to get the signed document hash, the RSA signature.";
    }

    /// <summary>
    /// Returned by StartStandardSign on any code other than SUCCESS or already-in-signature-mode.
    /// </summary>
    internal sealed class FailedToStartSignMode : Fail
    {
        internal override string Message =>
            "Failed to start a standard sign mode.";
    }

    /// <summary>
    /// Returned by StopCapture on any code other than SUCCESS or already-in-signature-mode.
    /// </summary>
    internal sealed class FailedToStopCapture : Fail
    {
        internal override string Message =>
            "Failed to stop capture.";
    }

    /// <summary>
    /// Returned by the CMS builder function when CmsHelper.Build gives null.
    /// </summary>
    internal sealed class FailedToPrepareSignedCms : Fail
    {
        internal override string Message => 
            "Failed to prepare the CMS SignedData..";
    }

    internal sealed class FailedToTimeStamp : Fail
    {
        internal override string Message =>
            "Failed to timestamp this SignedData.";
    }

    /// <summary>
    /// Shared by GetSignatureImage and GetTransparentSignatureImage for a driver error or a null
    /// bitmap.
    /// </summary>
    internal sealed class FailedToGetSignatureImage : Fail
    {
        internal override string Message =>
            "Failed to get the signature image.";
    }

    /// <summary>
    /// Returned by GetTextualBioData, including when the data is empty or whitespace.
    /// </summary>
    internal sealed class FailedToGetBioData : Fail
    {
        internal override string Message =>
            "Failed to get the bio data.";
    }

    internal sealed class FailedToPrepareSignature : Fail
    {
        internal override string Message => "Failed to prepare the signature and to calculate the content digest.";
    }

    /// <summary>
    /// Returned when GetAcroFormAsync yields null.
    /// </summary>
    internal sealed class FailedToGetAcroForm : Fail
    {
        internal override string Message => $"Failed to get the AcroForm.";
    }

    /// <summary>
    /// Returned when no SignatureField has the exact name; GetOrAddSignatureField then tries to add
    /// one.
    /// </summary>
    internal sealed class FailedToGetSignatureField : Fail
    {
        internal override string Message => $"Failed to find a signature field in the AcroForm.";
    }

    /// <summary>
    /// Returned when the name contains a dot or the client reports that the add did not succeed.
    /// </summary>
    internal sealed class FailedToAddSignatureField : Fail
    {
        internal override string Message => $"Failed to add signature field.";
    }
}
