/*
 * Declares P/Invoke bindings into one native library that builds and reads SHA-256 CMS signatures
 * and their signed attributes. Native objects travel as raw pointers: GetSignedCmsSha256 takes the
 * certificate, signed-attributes and signature pointers as its inputs. Paired Set and Get
 * functions write and read single fields on a signed-attributes pointer.
 */
namespace Sig.Crypto.Wrapper;

using System;
using System.Runtime.InteropServices;

public static class Imports {
    /// <summary>
    /// The runtime resolves this name with its native loading rules when the first bound function
    /// is called, so a missing DLL raises DllNotFoundException at that call, not at startup.
    /// </summary>
    private const string path = "CyneTec.WrapperNE.dll";

    /// <summary>
    /// Each binding names its EntryPoint explicitly, so renaming a C# method keeps it bound, while
    /// a wrong string gives EntryPointNotFoundException on first call. IntPtr and nint are the same
    /// type, so the mixed spellings do not differ.
    /// </summary>
    [DllImport(path, EntryPoint = "GetSignedAttributesOf")]
    public static extern IntPtr GetSignedAttributesOf(nint lengthPrefixedContentDigest);

    [DllImport(path, EntryPoint = "GetSignedAttributesOf32")]
    public static extern IntPtr GetSignedAttributesOf32(nint contentDigest);

    [DllImport(path, EntryPoint = "GetSignedAttributesMessageDigestSha256")]
    public static extern IntPtr GetSignedAttributesMessageDigestSha256(nint signedAttributes);

    /// <summary>
    /// The password is marshaled as a null-terminated UTF-8 copy that the marshaler frees after the
    /// call, so the native side must not keep that pointer; a null string arrives as a null
    /// pointer.
    /// </summary>
    [DllImport(path, EntryPoint = "GetX509CertificateFromPkcs12AndPassword")]
    public static extern IntPtr GetX509CertificateFromPkcs12AndPassword(nint lengthPrefixedPkcs12, [MarshalAs(UnmanagedType.LPUTF8Str)] string password);

    [DllImport(path, EntryPoint = "GetX509CertificateSignedHashSha256")]
    public static extern IntPtr GetX509CertificateSignedHashSha256(nint x509Certificate, nint lengthPrefixedHash);

    /// <summary>
    /// Per its parameter names, this takes a certificate pointer, a signed-attributes pointer and a
    /// length-prefixed RSA signature buffer.
    /// </summary>
    [DllImport(path, EntryPoint = "GetSignedCmsSha256")]
    public static extern IntPtr GetSignedCmsSha256(nint x509Certificate, nint signedAttributes, nint lengthPrefixedRsaSignature);

    /// <summary>
    /// The result comes back as a plain int with no bool conversion, so callers compare it
    /// themselves.
    /// </summary>
    [DllImport(path, EntryPoint = "GetSignatureIsValid")]
    public static extern int GetSignatureIsValid(nint signature);

    [DllImport(path, EntryPoint = "GetSignatureIsTrusted")]
    public static extern int GetSignatureIsTrusted(nint signature);

    [DllImport(path, EntryPoint = "GetSignatureSignedCms")]
    public static extern IntPtr GetSignatureSignedCms(nint signature);

    [DllImport(path, EntryPoint = "GetSignatureContentDigest")]
    public static extern IntPtr GetSignatureContentDigest(nint signature);

    /// <summary>
    /// Each setter returns an int and takes the signed-attributes pointer first; the bio setters
    /// also take preliminaryHash and bioKey pointers besides the data.
    /// </summary>
    [DllImport(path, EntryPoint = "SetSignedAttributesBioText")]
    public static extern int SetSignedAttributesBioText(nint signedAttributes, nint preliminaryHash, nint bioKey,
        [MarshalAs(UnmanagedType.LPUTF8Str)] string bioText);

    [DllImport(path, EntryPoint = "GetSignedAttributesBioText")]
    public static extern IntPtr GetSignedAttributesBioText(nint signedAttributes);

    [DllImport(path, EntryPoint = "SetSignedAttributesBioBlocks")]
    public static extern int SetSignedAttributesBioBlocks(nint signedAttributes, nint preliminaryHash, nint bioKey, nint bioBlocks);
    [DllImport(path, EntryPoint = "GetSignedAttributesBioBlocks")]
    public static extern IntPtr GetSignedAttributesBioBlocks(nint signedAttributes);

    [DllImport(path, EntryPoint = "GetSignedAttributesContentDigest")]
    public static extern IntPtr GetSignedAttributesContentDigest(nint signedAttributes);

    [DllImport(path, EntryPoint = "GetSignedAttributesBioKey")]
    public static extern IntPtr GetSignedAttributesBioKey(nint signedAttributes);

    [DllImport(path, EntryPoint = "SetSignedAttributesDeviceName")]
    public static extern int SetSignedAttributesDeviceName(nint signedAttributes,
        [MarshalAs(UnmanagedType.LPUTF8Str)] string deviceName);

    [DllImport(path, EntryPoint = "GetSignedAttributesDeviceName")]
    public static extern IntPtr GetSignedAttributesDeviceName(nint signedAttributes);

    [DllImport(path, EntryPoint = "SetSignedAttributesDeviceSerialNumber")]
    public static extern int SetSignedAttributesDeviceSerialNumber(nint signedAttributes,
        [MarshalAs(UnmanagedType.LPUTF8Str)] string serialNumber);

    [DllImport(path, EntryPoint = "GetSignedAttributesDeviceSerialNumber")]
    public static extern IntPtr GetSignedAttributesDeviceSerialNumber(nint signedAttributes);

    [DllImport(path, EntryPoint = "SetSignedAttributesDeviceFirmwareVersion")]
    public static extern int SetSignedAttributesDeviceFirmwareVersion(nint signedAttributes,
        [MarshalAs(UnmanagedType.LPUTF8Str)] string firmwareVersion);

    [DllImport(path, EntryPoint = "GetSignedAttributesDeviceFirmwareVersion")]
    public static extern IntPtr GetSignedAttributesDeviceFirmwareVersion(nint signedAttributes);

    /// <summary>
    /// The time is milliseconds since the Unix epoch, so passing seconds, such as 1000, would be
    /// read as one second after the epoch.
    /// </summary>
    [DllImport(path, EntryPoint = "SetSignedAttributesDeviceTime")]
    public static extern int SetSignedAttributesDeviceTime(nint signedAttributes, long unixTimeInMilliseconds);

    [DllImport(path, EntryPoint = "GetSignedAttributesDeviceTime")]
    public static extern long GetSignedAttributesDeviceTime(nint signedAttributes);

    [DllImport(path, EntryPoint = "SetSignedAttributesDriverCertificate")]
    public static extern int SetSignedAttributesDriverCertificate(nint signedAttributes, nint driverCertificate);

    [DllImport(path, EntryPoint = "GetSignedAttributesDriverCertificate")]
    public static extern IntPtr GetSignedAttributesDriverCertificate(nint signedAttributes);

    [DllImport(path, EntryPoint = "SetSignedAttributesNotaryInfo")]
    public static extern int SetSignedAttributesNotaryInfo(nint signedAttributes,
        [MarshalAs(UnmanagedType.LPUTF8Str)] string notaryInfo);

    [DllImport(path, EntryPoint = "GetSignedAttributesNotaryInfo")]
    public static extern IntPtr GetSignedAttributesNotaryInfo(nint signedAttributes);

    [DllImport(path, EntryPoint = "SetSignedAttributesNotaryKey")]
    public static extern int SetSignedAttributesNotaryKey(nint signedAttributes, nint notaryKey);

    [DllImport(path, EntryPoint = "GetSignedAttributesNotaryKey")]
    public static extern IntPtr GetSignedAttributesNotaryKey(nint signedAttributes);

    [DllImport(path, EntryPoint = "SetSignedAttributesOpenState")]
    public static extern int SetSignedAttributesOpenState(nint signedAttributes, int openState);

    [DllImport(path, EntryPoint = "GetSignedAttributesOpenState")]
    public static extern int GetSignedAttributesOpenState(nint signedAttributes);

    /// <summary>
    /// These two chain: a CMS pointer yields its first signer-info pointer, and that yields the
    /// signer's signed attributes.
    /// </summary>
    [DllImport(path, EntryPoint = "GetSignedCmsFirstSignerInfo")]
    public static extern IntPtr GetSignedCmsFirstSignerInfo(nint signedCms);

    [DllImport(path, EntryPoint = "GetSignerInfoSignedAttributes")]
    public static extern IntPtr GetSignerInfoSignedAttributes(nint signerInfo);
}
