/*
 * Exposes signing and signed-attribute operations to native callers as UnmanagedCallersOnly entry
 * points. Each export turns its raw pointers into managed values: GetInstance resolves objects
 * held by handle, FromLengthPrefixedHArray or FromHArray read byte buffers, and ToManagedString
 * reads text. It then runs the work inside a LanguageExt Option chain and turns the result back
 * into a pointer: objects go into a GCHandle, byte arrays into an HGlobal buffer, and strings into
 * a StringToFree, each registered with MemoryTree first. Any None skips the remaining steps and is
 * handed to LastError with code -1. The handles chain across calls: a SignedAttributes handle
 * feeds the setters, the getters and GetSignedCmsSha256, and a certificate handle loaded from
 * PKCS#12 feeds hash signing and CMS building.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.Cms;
using Sig.Wrapper.Common;
using Org.BouncyCastle.Asn1;
using System.Security.Cryptography.Pkcs;
using static Sig.Wrapper.Common.StringMarshal;
using static Sig.Wrapper.Common.ByteMarshal;
using static Sig.Wrapper.Common.HGlobalToFree;
using static Sig.Wrapper.Common.GCHandleToFree;
using static Sig.Wrapper.Common.AddressableToFree;
using static Sig.Wrapper.Common.GCHandleMarshal;
using Sig.Wrapper.Common;
using LanguageExt;
using static LanguageExt.Prelude;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;

namespace Sig.Crypto.Wrapper
{
    /// <summary>
    /// Holds no fields; state that outlives a call lives only in the handles and buffers it
    /// returns, each of which is added to MemoryTree.
    /// </summary>
    static class Exports
    {
        /// <summary>
        /// Takes a digest whose length comes from the buffer's own prefix; GetSignedAttributesOf32
        /// is the variant for a fixed-size digest with no prefix.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesOf(IntPtr contentDigest)
            => GetSignedAttributesOfNet(FromLengthPrefixedHArray(contentDigest));

        /// <summary>
        /// Reads exactly 32 bytes starting at the pointer, so the caller's buffer must hold at
        /// least that many; both variants share GetSignedAttributesOfNet.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesOf32(IntPtr contentDigest)
            => GetSignedAttributesOfNet(FromHArray(contentDigest, 32));

        /// <summary>
        /// Builds a SignedAttributes from the digest and returns it as a GCHandle pointer through
        /// GetPointer. A failed read or a null from SignedAttributes.Of gives None, so no handle is
        /// allocated or registered on the error path.
        /// </summary>
        static IntPtr GetSignedAttributesOfNet(Option<byte[]> contentDigest)
            => contentDigest
                .Bind(SignedAttributesOf)
                .Map(ToAdressable)
                .Do(AddToMemoryTree)
                .Match(
                    handle => handle.GetPointer(),
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// The input is a SignedAttributes handle from an earlier export such as
        /// GetSignedAttributesOf or GetSignerInfoSignedAttributes.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesMessageDigestSha256(IntPtr signedAttributes)
            => GetSignedAttributesMessageDigestSha256Net(signedAttributes);

        /// <summary>
        /// A pointer that GetInstance can't resolve, or a null digest, goes to LastError. On
        /// success the digest bytes are copied into a new HGlobal buffer registered with
        /// MemoryTree, and the cast to AddressableToFree yields its address.
        /// </summary>
        static IntPtr GetSignedAttributesMessageDigestSha256Net(IntPtr signedAttributes)
            => GetInstance<SignedAttributes>(signedAttributes)
                .Bind(GetMessageDigestSha256)
                .Map(ToHGlobal)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// The PKCS#12 blob must be length-prefixed; the password is a native string read by
        /// ToManagedString.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetX509CertificateFromPkcs12AndPassword(IntPtr lengthPrefixedPkcs12, IntPtr password)
            => GetX509CertificateFromPkcs12AndPasswordNet(lengthPrefixedPkcs12, password);

        /// <summary>
        /// Returns a GCHandle to the loaded X509Certificate2, which the signing and CMS exports
        /// later resolve with GetInstance&lt;X509Certificate2&gt;.
        /// </summary>
        static IntPtr GetX509CertificateFromPkcs12AndPasswordNet(IntPtr p12, IntPtr password)
            => MayGetX509CertificateFromPkcs12AndPassword(p12, password)
                .Map(ToAdressable)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// The password is converted first and the blob second. The first selector ignores the
        /// string and only chains the blob read, so if either conversion fails the chain stops
        /// before any certificate is parsed. The anonymous pair carries both values on to GetCert.
        /// </summary>
        static Option<X509Certificate2> MayGetX509CertificateFromPkcs12AndPassword(IntPtr p12, IntPtr password)
            => ToManagedString(password)
                .SelectMany(
                    _ => FromLengthPrefixedHArray(p12),
                    (txt, data) => new { txt, data }
                )
                .SelectMany(
                    a => GetCert(a.data, a.txt),
                    (a, cert) => cert
                );

        /// <summary>
        /// Any exception from loading, such as a wrong password or malformed data, becomes None
        /// through Try instead of crossing the native boundary.
        /// </summary>
        static Option<X509Certificate2> GetCert(byte[] p12, string password)
            => TryGetCert(p12, password)
                .Match(Some, None);

        /// <summary>
        /// The constructor runs only when GetCert matches the Try, and whatever it throws is caught
        /// there.
        /// </summary>
        static Try<X509Certificate2> TryGetCert(byte[] p12, string password)
            => () => new X509Certificate2(p12, password);

        /// <summary>
        /// Signs a caller-supplied, length-prefixed hash with the certificate's RSA private key;
        /// nothing is hashed here, so the bytes must already be a digest.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetX509CertificateSignedHashSha256(IntPtr x509Certificate, IntPtr lengthPrefixedHash)
            => GetX509CertificateSignedHashSha256RsaNet(x509Certificate, lengthPrefixedHash);

        /// <summary>
        /// The signature bytes are copied into an HGlobal buffer registered with MemoryTree before
        /// its address is returned.
        /// </summary>
        static IntPtr GetX509CertificateSignedHashSha256RsaNet(IntPtr x509Certificate, IntPtr lengthPrefixedHash)
            => SignHashWith(x509Certificate, lengthPrefixedHash)
                .Map(ToHGlobal)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// Resolves the certificate handle, reads the hash, then asks for the RSA private key.
        /// GetRSAPrivateKey returns null when the certificate has no RSA private key, and Optional
        /// turns that into None. The nested anonymous types (a.a.managedHash) carry the earlier
        /// values forward through the query chain.
        /// </summary>
        static Option<byte[]> SignHashWith(IntPtr x509Certificate, IntPtr lengthPrefixedHash)
            => GetInstance<X509Certificate2>(x509Certificate)
                .SelectMany(
                    cert => FromLengthPrefixedHArray(lengthPrefixedHash),
                    (cert, managedHash) => new { cert, managedHash }
                )
                .SelectMany(
                    a => Optional(a.cert.GetRSAPrivateKey()),
                    (a, rsa) => new { a, rsa }
                )
                .SelectMany(
                    a => SignHash(a.rsa, a.a.managedHash),
                    (a, rsaSignature) => rsaSignature
                );

        /// <summary>
        /// Exceptions thrown by SignHash become None, so a signing failure ends as LastError -1
        /// rather than an exception.
        /// </summary>
        static Option<byte[]> SignHash(RSA rsa, byte[] hash)
            => TrySignHash(rsa, hash)
                .Match(Some, None);

        /// <summary>
        /// Uses PKCS#1 v1.5 padding with SHA-256 as the declared algorithm, so the signature wraps
        /// the given bytes in a SHA-256 DigestInfo.
        /// </summary>
        static Try<byte[]> TrySignHash(RSA rsa, byte[] hash)
            => () => rsa.SignHash(hash, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);

        /// <summary>
        /// Combines a certificate handle, a SignedAttributes handle and a length-prefixed RSA
        /// signature, for example from GetX509CertificateSignedHashSha256, into a SignedCms
        /// returned by handle.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedCmsSha256(IntPtr x509Certificate, IntPtr signedAttributes, IntPtr lengthPrefixedRSASignature)
            => GetSignedCmsSha256Net(x509Certificate, signedAttributes, lengthPrefixedRSASignature);

        /// <summary>
        /// The SignedCms is held by a GCHandle registered in MemoryTree;
        /// GetSignedCmsFirstSignerInfo can read it back.
        /// </summary>
        static IntPtr GetSignedCmsSha256Net(IntPtr x509Certificate, IntPtr signedAttributes, IntPtr lengthPrefixedRSASignature)
            => CmsHelperBuildFrom(x509Certificate, signedAttributes, lengthPrefixedRSASignature)
                .Map(ToAdressable)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// CmsHelper.Build runs only after all three inputs resolve, with SHA-256 named as the
        /// digest algorithm; a null result from Build becomes None.
        /// </summary>
        static Option<SignedCms> CmsHelperBuildFrom(IntPtr x509Certificate, IntPtr signedAttributes, IntPtr lengthPrefixedRSASignature)
            => GetInstance<X509Certificate2>(x509Certificate)
                .SelectMany(
                    cert => GetInstance<SignedAttributes>(signedAttributes),
                    (cert, attrs) => new { cert, attrs }
                )
                .SelectMany(
                    a => FromLengthPrefixedHArray(lengthPrefixedRSASignature),
                    (a, rsaSignature) => new { a, rsaSignature }
                )
                .SelectMany(
                    a => Optional(CmsHelper.Build(
                        a.a.cert,
                        HashAlgorithmName.SHA256,
                        a.a.attrs,
                        a.rsaSignature
                    )),
                    (a, signedData) => signedData
                );

        /// <summary>
        /// Returns 1 or 0 for the signature's IsValid flag and -1 when the handle can't be
        /// resolved, so callers must tell -1 apart from false.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int GetSignatureIsValid(IntPtr signature)
            => GetSignatureIsValidNet(signature);

        /// <summary>
        /// BoolToInt maps true to 1 and false to 0, and identity passes that value through on
        /// success.
        /// </summary>
        static int GetSignatureIsValidNet(IntPtr signature)
            => GetInstance<ISignature>(signature)
                .Map(d => d.IsValid)
                .Map(BoolToInt)
                .Match(identity, LastError.SetReturn(-1));

        /// <summary>
        /// Uses the same 1/0/-1 scheme as GetSignatureIsValid, reading IsTrusted instead.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int GetSignatureIsTrusted(IntPtr signature)
            => GetSignatureIsTrustedNet(signature);

        static int GetSignatureIsTrustedNet(IntPtr signature)
            => GetInstance<ISignature>(signature)
                .Map(d => d.IsTrusted)
                .Map(BoolToInt)
                .Match(identity, LastError.SetReturn(-1));

        [UnmanagedCallersOnly]
        public static IntPtr GetSignatureSignedCms(IntPtr signature)
            => GetSignatureSignedCmsNet(signature);

        /// <summary>
        /// Each call allocates a new GCHandle and MemoryTree entry for the SignedCms, even when the
        /// same signature is passed again.
        /// </summary>
        static IntPtr GetSignatureSignedCmsNet(IntPtr signature)
            => GetInstance<ISignature>(signature)
                .Map(d => d.SignedCms)
                .Map(ToAdressable)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// Reads ISignature.MessageDigest and copies it into a registered, length-prefixed HGlobal
        /// buffer.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignatureContentDigest(IntPtr signature)
            => GetSignatureContentDigestNet(signature);

        static IntPtr GetSignatureContentDigestNet(IntPtr signature)
            => GetInstance<ISignature>(signature)
                .Map(d => d.MessageDigest)
                .Map(ToHGlobal)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// Returns 0 on success, or -1 through LastError when any input fails to convert. The
        /// mutation runs only inside Do, after all four inputs have been read, so a bad pointer
        /// leaves the attributes unchanged.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetSignedAttributesBioText(
            IntPtr signedAttributes,
            IntPtr preliminaryHash,
            IntPtr bioKey,
            IntPtr bioText
        )
            => SetSignedAttributesBioTextNet(
                signedAttributes,
                preliminaryHash,
                bioKey,
                bioText
            )
                .Do(a => a())
                .Match(
                    _ => 0,
                    LastError.SetReturn(-1)
                );

        /// <summary>
        /// Inputs are read in the order attributes, preliminary hash, bio text, bio key, but
        /// AddBioText receives (hash, key, text). Wrapping the call in an Action delays it until
        /// the chain has produced Some; Optional over a lambda never yields None.
        /// </summary>
        static Option<Action> SetSignedAttributesBioTextNet(
            IntPtr signedAttributes,
            IntPtr preliminaryHash,
            IntPtr bioKey,
            IntPtr bioText
        )
            => GetInstance<SignedAttributes>(signedAttributes)
                .SelectMany(
                    theSignedAttributes => FromLengthPrefixedHArray(preliminaryHash),
                    (theSignedAttributes, thePreliminaryHash) => new { theSignedAttributes, thePreliminaryHash }
                )
                .SelectMany(
                    a => ToManagedString(bioText),
                    (a, theBioText) => new { a, theBioText }
                )
                .SelectMany(
                    a => FromLengthPrefixedHArray(bioKey),
                    (a, theBioKey) => new { a, theBioKey }
                )
                .SelectMany(
                    a => Optional<Action>(() => a.a.a.theSignedAttributes.AddBioText(
                        a.a.a.thePreliminaryHash,
                        a.theBioKey,
                        a.a.theBioText
                    )),
                    (a, theAction) => theAction
                );

        /// <summary>
        /// Returns a native copy of the bio text. If the attributes, the text or the string wrapper
        /// is missing, the call goes to LastError.SetReturnZero.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesBioText(IntPtr signedAttributes)
            => GetSignedAttributesBioTextNet(signedAttributes)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// A null Attributes from Get or a null bio text from AttributesHelper ends the chain as
        /// None before StringToFree is created.
        /// </summary>
        static Option<StringToFree> GetSignedAttributesBioTextNet(
            IntPtr signedAttributes
        )
            => GetInstance<SignedAttributes>(signedAttributes)
                .SelectMany(
                    theSignedAttributes => Optional(theSignedAttributes.Get()),
                    (theSignedAttributes, theAttributes) => new { theSignedAttributes, theAttributes }
                )
                .SelectMany(
                    a => Optional(AttributesHelper.GetBioText(a.theAttributes)),
                    (a, theBioText) => new { a, theBioText }
                )
                .SelectMany(
                    a => StringToFree.Of(a.theBioText),
                    (a, stringToFree) => stringToFree
                );

        /// <summary>
        /// Same contract as SetSignedAttributesBioText, but the bio data is a length-prefixed byte
        /// blob rather than a string.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetSignedAttributesBioBlocks(
            IntPtr signedAttributes,
            IntPtr preliminaryHash,
            IntPtr bioKey,
            IntPtr bioBlocks
        )
            => SetSignedAttributesBioBlocksNet(
                signedAttributes,
                preliminaryHash,
                bioKey,
                bioBlocks
            )
                .Do(a => a())
                .Match(
                    _ => 0,
                    LastError.SetReturn(-1)
                );

        /// <summary>
        /// Reads blocks, then key, then preliminary hash; AddBioBlocks is called as (hash, key,
        /// blocks), so the nested a.a.a paths pick values in the reverse of their read order.
        /// </summary>
        static Option<Action> SetSignedAttributesBioBlocksNet(
            IntPtr signedAttributes,
            IntPtr preliminaryHash,
            IntPtr bioKey,
            IntPtr bioBlocks
        )
            => GetInstance<SignedAttributes>(signedAttributes)
                .SelectMany(
                    theSignedAttributes => FromLengthPrefixedHArray(bioBlocks),
                    (theSignedAttributes, theBioBlocks) => new { theSignedAttributes, theBioBlocks }
                )
                .SelectMany(
                    a => FromLengthPrefixedHArray(bioKey),
                    (a, theBioKey) => new { a, theBioKey }
                )
                .SelectMany(
                    a => FromLengthPrefixedHArray(preliminaryHash),
                    (a, thePreliminaryHash) => new { a, thePreliminaryHash }
                )
                .SelectMany(
                    a => Optional<Action>(() => a.a.a.theSignedAttributes.AddBioBlocks(
                        a.thePreliminaryHash,
                        a.a.theBioKey,
                        a.a.a.theBioBlocks
                    )),
                    (a, theAction) => theAction
                );

        /// <summary>
        /// Returns the stored bio blocks as a length-prefixed HGlobal buffer built by
        /// GetSignedAttributesOctets.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesBioBlocks(IntPtr signedAttributes)
            => GetSignedAttributesBioBlocksNet(signedAttributes)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// Supplies only the lookup; conversion and allocation happen in GetSignedAttributesOctets.
        /// </summary>
        static Option<HGlobalToFree> GetSignedAttributesBioBlocksNet(
            IntPtr signedAttributes
        )
            => GetSignedAttributesOctets(signedAttributes, attrs => Optional(AttributesHelper.GetBioBlocks(attrs)));

        /// <summary>
        /// Returns the bio key bytes in the same buffer form as GetSignedAttributesBioBlocks.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesBioKey(IntPtr signedAttributes)
            => GetSignedAttributesBioKeyNet(signedAttributes)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        static Option<HGlobalToFree> GetSignedAttributesBioKeyNet(
            IntPtr signedAttributes
        )
            => GetSignedAttributesOctets(signedAttributes, attrs => Optional(AttributesHelper.GetBioKey(attrs)));

        /// <summary>
        /// Shared reader for byte-valued attributes. It resolves the handle, gets the Attributes (a
        /// null gives None), applies the caller's lookup, then copies the bytes with
        /// ToLengthPrefixedHArray into an HGlobalToFree. GetSignedAttributesBytes follows a similar
        /// path but returns the pointer itself and passes Get's result through Map instead of
        /// Optional.
        /// </summary>
        static Option<HGlobalToFree> GetSignedAttributesOctets(
            IntPtr signedAttributes,
            Func<Attributes, Option<byte[]>> GetOctets
        )
            => GetInstance<SignedAttributes>(signedAttributes)
                .SelectMany(
                    theSignedAttributes => Optional(theSignedAttributes.Get()),
                    (theSignedAttributes, theAttributes) => new { theSignedAttributes, theAttributes }
                )
                .SelectMany(
                    a => GetOctets(a.theAttributes),
                    (a, theOctets) => new { a, theOctets }
                )
                .SelectMany(
                    a => Optional(ToLengthPrefixedHArray(a.theOctets))
                        .Map(HGlobalToFree.Of),
                    (a, blocksToFree) => blocksToFree
                );

        /// <summary>
        /// Reads the content digest stored among the attributes through AttributesHelper, whereas
        /// GetSignedAttributesMessageDigestSha256 calls GetMessageDigest(SHA256) on
        /// SignedAttributes.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesContentDigest(IntPtr signedAttributes)
            => GetSignedAttributesContentDigestNet(signedAttributes)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        static Option<HGlobalToFree> GetSignedAttributesContentDigestNet(
            IntPtr signedAttributes
        )
            => GetSignedAttributesOctets(signedAttributes, attrs => Optional(AttributesHelper.GetContentDigest(attrs)));


        /// <summary>
        /// Returns 0 once AddDeviceName has run, or -1 if the handle or the string can't be read.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetSignedAttributesDeviceName(IntPtr signedAttributes, IntPtr deviceName)
            => SetSignedAttributesDeviceNameNet(signedAttributes, deviceName)
                .Do(a => a())
                .Match(
                    _ => 0,
                    LastError.SetReturn(-1)
                );

        /// <summary>
        /// Has the same shape as SetSignedAttributesString, written out with AddDeviceName as the
        /// setter.
        /// </summary>
        static Option<Action> SetSignedAttributesDeviceNameNet(IntPtr signedAttributes, IntPtr deviceName)
            => GetInstance<SignedAttributes>(signedAttributes)
                .SelectMany(
                    theSignedAttributes => ToManagedString(deviceName),
                    (theSignedAttributes, theDeviceName) => new { theSignedAttributes, theDeviceName }
                )
                .SelectMany(
                    a => Optional<Action>(() => a.theSignedAttributes.AddDeviceName(a.theDeviceName)),
                    (a, theAction) => theAction
                );

        /// <summary>
        /// Returns the device name as a StringToFree registered with MemoryTree; a missing name
        /// takes the failure path.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesDeviceName(IntPtr signedAttributes)
            => GetSignedAttributesString(signedAttributes, attrs => Optional(AttributesHelper.GetDeviceName(attrs)))
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// The serial number arrives as a native string, not a number, and is stored through
        /// SetSignedAttributesString.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetSignedAttributesDeviceSerialNumber(IntPtr signedAttributes, IntPtr serialNumber)
            => SetSignedAttributesDeviceSerialNumberNet(signedAttributes, serialNumber)
                .Do(a => a())
                .Match(
                    _ => 0,
                    LastError.SetReturn(-1)
                );

        static Option<Action> SetSignedAttributesDeviceSerialNumberNet(IntPtr signedAttributes, IntPtr serialNumber)
            => SetSignedAttributesString(signedAttributes, serialNumber, (attrs, text) => attrs.AddDeviceSerialNumber(text));

        /// <summary>
        /// Mirrors GetSignedAttributesDeviceName for the serial number.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesDeviceSerialNumber(IntPtr signedAttributes)
            => GetSignedAttributesString(signedAttributes, attrs => Optional(AttributesHelper.GetDeviceSerialNumber(attrs)))
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// Follows the same pattern as the serial-number setter, storing the text through
        /// AddFirmwareVersion.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetSignedAttributesDeviceFirmwareVersion(IntPtr signedAttributes, IntPtr firmwareVersion)
            => SetSignedAttributesDeviceFirmwareVersionNet(signedAttributes, firmwareVersion)
                .Do(a => a())
                .Match(
                    _ => 0,
                    LastError.SetReturn(-1)
                );

        static Option<Action> SetSignedAttributesDeviceFirmwareVersionNet(IntPtr signedAttributes, IntPtr firmwareVersion)
            => SetSignedAttributesString(signedAttributes, firmwareVersion, (attrs, text) => attrs.AddFirmwareVersion(text));

        /// <summary>
        /// Reads the firmware version as a native string copy registered with MemoryTree.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesDeviceFirmwareVersion(IntPtr signedAttributes)
            => GetSignedAttributesString(signedAttributes, attrs => Optional(AttributesHelper.GetDeviceFirmwareVersion(attrs)))
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// The time is passed by value as milliseconds since the Unix epoch, so only the handle
        /// lookup and the range conversion can fail.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetSignedAttributesDeviceTime(IntPtr signedAttributes, long unixTimeInMilliseconds)
            => SetSignedAttributesDeviceTimeNet(signedAttributes, unixTimeInMilliseconds)
                .Do(a => a())
                .Match(
                    x => 0,
                    LastError.SetReturn(-1)
                );

        /// <summary>
        /// FromUnixTimeMilliseconds throws for values outside the DateTimeOffset range. Try turns
        /// that into None, before the deferred action is made. The value is stored as a UTC
        /// DateTime.
        /// </summary>
        static Option<Action> SetSignedAttributesDeviceTimeNet(IntPtr signedAttributes, long unixTimeInMilliseconds)
            => GetInstance<SignedAttributes>(signedAttributes)
                .SelectMany(
                    theSignedAttributes => Try(() => DateTimeOffset.FromUnixTimeMilliseconds(unixTimeInMilliseconds).UtcDateTime)
                        .Match(Some, None),
                    (theSignedAttributes, theTime) => (Action)(() => theSignedAttributes.AddDeviceTime(theTime))
                );

        /// <summary>
        /// Returns milliseconds since the Unix epoch, or -1 through LastError when the attributes
        /// or the stored time are missing.
        /// </summary>
        [UnmanagedCallersOnly]
        public static long GetSignedAttributesDeviceTime(IntPtr signedAttributes)
            => GetSignedAttributesDeviceTimeNet(signedAttributes);

        /// <summary>
        /// Public, but not an entry point. The cast to DateTimeOffset follows the DateTime's Kind:
        /// a Utc value converts unchanged, while Local or Unspecified values are read as local
        /// time. Example: a UTC time one second after the epoch returns 1000.
        /// </summary>
        public static long GetSignedAttributesDeviceTimeNet(IntPtr signedAttributes)
            => GetInstance<SignedAttributes>(signedAttributes)
                .Map(attrs => attrs.Get())
                .Bind(attrs => Optional(AttributesHelper.GetDeviceTime(attrs)))
                .Map(dateTime => ((DateTimeOffset)dateTime).ToUnixTimeMilliseconds())
                .Match(
                    identity,
                    LastError.SetReturn(-1, -1L)
                );

        /// <summary>
        /// The driver certificate arrives as length-prefixed bytes.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetSignedAttributesDriverCertificate(IntPtr signedAttributes, IntPtr driverCertificate)
            => SetSignedAttributesDriverCertificateNet(signedAttributes, driverCertificate)
                .Do(a => a())
                .Match(
                    _ => 0,
                    LastError.SetReturn(-1)
                );

        /// <summary>
        /// Reads the bytes before resolving the attributes handle; SetSignedAttributes then builds
        /// the deferred AddDriverCertificate call.
        /// </summary>
        static Option<Action> SetSignedAttributesDriverCertificateNet(IntPtr signedAttributes, IntPtr driverCertificate)
            => FromLengthPrefixedHArray(driverCertificate)
                .SelectMany(
                    theDriverCertificate => SetSignedAttributes(
                        signedAttributes,
                        attrs => attrs.AddDriverCertificate(theDriverCertificate)
                    ),
                    (theDriverCertificate, theAction) => theAction
                );

        /// <summary>
        /// Returns the stored certificate bytes through GetSignedAttributesBytes as a registered
        /// HGlobal pointer.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesDriverCertificate(IntPtr signedAttributes)
            => GetSignedAttributesBytes(
                signedAttributes,
                attrs => Optional(AttributesHelper.GetDriverCertificate(attrs))
            );

        /// <summary>
        /// Unlike the other setters, this one gets no Action back: the notary info is added inside
        /// the chain, and the Unit result maps to 0.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetSignedAttributesNotaryInfo(IntPtr signedAttributes, IntPtr notaryInfo)
            => SetSignedAttributesNotaryInfoNet(signedAttributes, notaryInfo)
                .Match(
                    u => 0,
                    LastError.SetReturn(-1)
                );

        /// <summary>
        /// AddNotaryInfo runs in the result selector, so it is reached only after both the handle
        /// and the string have resolved.
        /// </summary>
        static Option<Unit> SetSignedAttributesNotaryInfoNet(IntPtr signedAttributes, IntPtr notaryInfo)
            => GetInstance<SignedAttributes>(signedAttributes)
                .SelectMany(
                    theSignedAttributes => ToManagedString(notaryInfo),
                    (theSignedAttributes, theNotaryInfo) => AddNotaryInfo(theSignedAttributes, theNotaryInfo)
                );

        /// <summary>
        /// Turns the void AddNotaryInfo call into a Unit so it can serve as the query result.
        /// </summary>
        static Unit AddNotaryInfo(SignedAttributes signedAttributes, string notaryInfo)
        {
            signedAttributes.AddNotaryInfo(notaryInfo);

            return unit;
        } 

        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesNotaryInfo(IntPtr signedAttributes)
            => GetSignedAttributesNotaryInfoNet(signedAttributes);

        /// <summary>
        /// Unlike the other string getters, passes the lookup's result straight through rather than
        /// wrapping it in Optional; the StringToFree is registered before its pointer is returned.
        /// </summary>
        static IntPtr GetSignedAttributesNotaryInfoNet(IntPtr signedAttributes)
            => GetSignedAttributesString(signedAttributes, attrs => AttributesHelper.GetNotaryInfo(attrs))
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// The notary key is a length-prefixed byte blob.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetSignedAttributesNotaryKey(IntPtr signedAttributes, IntPtr notaryKey)
            => SetSignedAttributesNotaryKeyNet(signedAttributes, notaryKey)
                .Do(a => a())
                .Match(
                    _ => 0,
                    LastError.SetReturn(-1)
                );

        /// <summary>
        /// Uses the same order as the driver-certificate setter: bytes first, then the handle and
        /// the deferred AddNotaryKey call.
        /// </summary>
        static Option<Action> SetSignedAttributesNotaryKeyNet(IntPtr signedAttributes, IntPtr notaryKey)
            => FromLengthPrefixedHArray(notaryKey)
                .SelectMany(
                    theNotaryKey => SetSignedAttributes(
                        signedAttributes,
                        attrs => attrs.AddNotaryKey(theNotaryKey)
                    ),
                    (theNotaryKey, theAction) => theAction
                );

        /// <summary>
        /// Returns the notary key bytes as a registered HGlobal pointer.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedAttributesNotaryKey(IntPtr signedAttributes)
            => GetSignedAttributesBytes(
                signedAttributes,
                attrs => Optional(AttributesHelper.GetNotaryKey(attrs))
            );

        /// <summary>
        /// The open state is a plain int passed straight to AddOpenState, so only the handle lookup
        /// can fail.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetSignedAttributesOpenState(IntPtr signedAttributes, int openState)
            => SetSignedAttributes(signedAttributes, attrs => attrs.AddOpenState(openState))
                .Do(a => a())
                .Match(
                    _ => 0,
                    LastError.SetReturn(-1)
                );

        [UnmanagedCallersOnly]
        public static int GetSignedAttributesOpenState(IntPtr signedAttributes)
            => GetSignedAttributesOpenStateNet(signedAttributes);

        /// <summary>
        /// GetOpenState yields the int itself, so the chain ends in Map and identity returns it;
        /// only a failed lookup gives -1 through LastError.
        /// </summary>
        static int GetSignedAttributesOpenStateNet(IntPtr signedAttributes)
            => GetInstance<SignedAttributes>(signedAttributes)
                .Map(attrs => attrs.Get())
                .Map(attrs => AttributesHelper.GetOpenState(attrs))
                .Match(
                    identity,
                    LastError.SetReturn(-1)
                );

        /// <summary>
        /// Shared getter that returns a pointer directly: the lookup's bytes are copied by
        /// ToHGlobal into a length-prefixed HGlobal buffer and registered, and then its address is
        /// returned. Any None goes to LastError.SetReturnZero.
        /// </summary>
        static IntPtr GetSignedAttributesBytes(
            IntPtr signedAttributes,
            Func<Attributes, Option<byte[]>> getBytes
        )
            => GetInstance<SignedAttributes>(signedAttributes)
                .Map(attrs => attrs.Get())
                .Bind(getBytes)
                .Map(ToHGlobal)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// Shared string getter: the lookup's string is copied to unmanaged memory by
        /// ToUnmanagedString and wrapped by StringToFree.Of, and either step may yield None.
        /// Callers register the result and cast it to a pointer.
        /// </summary>
        static Option<StringToFree> GetSignedAttributesString(
            IntPtr signedAttributes,
            Func<Attributes, Option<string>> getString
        )
            => GetInstance<SignedAttributes>(signedAttributes)
                .SelectMany(
                    theSignedAttributes => Optional(theSignedAttributes.Get()),
                    (theSignedAttributes, theAttributes) => new { theSignedAttributes, theAttributes }
                )
                .SelectMany(
                    a => getString(a.theAttributes),
                    (a, theString) => new { a, theString }
                )
                .SelectMany(
                    a => ToUnmanagedString(a.theString)
                        .Bind(StringToFree.Of),
                    (a, blocksToFree) => blocksToFree
                );

        /// <summary>
        /// Shared string setter for the serial-number and firmware-version exports. It returns the
        /// update as an Action, so the caller runs it only after both inputs have converted.
        /// </summary>
        static Option<Action> SetSignedAttributesString(
            IntPtr signedAttributes,
            IntPtr text,
            Action<SignedAttributes, string> setString
        )
            => GetInstance<SignedAttributes>(signedAttributes)
                .SelectMany(
                    theSignedAttributes => ToManagedString(text),
                    (theSignedAttributes, theText) => new { theSignedAttributes, theText }
                )
                .SelectMany(
                    a => Optional<Action>(() => setString(a.theSignedAttributes, a.theText)),
                    (a, theAction) => theAction
                );

        /// <summary>
        /// Most general setter: resolves the handle and defers set until the caller invokes the
        /// returned Action. The Optional never yields None, so the handle lookup is the only way
        /// this can fail.
        /// </summary>
        static Option<Action> SetSignedAttributes(
            IntPtr signedAttributes,
            Action<SignedAttributes> set
        )
            => GetInstance<SignedAttributes>(signedAttributes)
                .SelectMany(
                    theSignedAttributes => Optional<Action>(() => set(theSignedAttributes)),
                    (theSignedAttributes, theAction) => theAction
                );

        /// <summary>
        /// Returns a GCHandle to the first SignerInfo of a SignedCms, such as one from
        /// GetSignedCmsSha256 or GetSignatureSignedCms.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignedCmsFirstSignerInfo(IntPtr signedCms)
            => GetSignedCmsFirstSignerInfoNet(signedCms);

        /// <summary>
        /// A None from GetInstance or from CmsHelper.GetFirstSignerInfo ends in LastError without
        /// allocating a handle.
        /// </summary>
        static IntPtr GetSignedCmsFirstSignerInfoNet(IntPtr signedCms)
            => GetInstance<SignedCms>(signedCms)
                .Bind(GetFirstSignerInfo)
                .Map(ToAdressable)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// Method-group adapter so that Bind can take CmsHelper.GetFirstSignerInfo.
        /// </summary>
        static Option<SignerInfo> GetFirstSignerInfo(SignedCms signedCms)
            => CmsHelper.GetFirstSignerInfo(signedCms);

        /// <summary>
        /// Exposes the authenticated attributes of a BouncyCastle SignerInfo as a new
        /// SignedAttributes handle, so the attribute getters can read a parsed signature.
        /// </summary>
        [UnmanagedCallersOnly]
        public static IntPtr GetSignerInfoSignedAttributes(IntPtr signerInfo)
            => GetSignerInfoSignedAttributesNet(signerInfo);

        /// <summary>
        /// AuthenticatedAttributes is the raw Asn1Set; it is converted to Attributes under Try and
        /// then wrapped by SignedAttributes.Of.
        /// </summary>
        static IntPtr GetSignerInfoSignedAttributesNet(IntPtr signerInfo)
            => GetInstance<SignerInfo>(signerInfo)
                .Map(x => x.AuthenticatedAttributes)
                .Bind(GetAttributesInstance)
                .Bind(SignedAttributesOf)
                .Map(ToAdressable)
                .Do(AddToMemoryTree)
                .Match(
                    x => (IntPtr)(AddressableToFree)x,
                    LastError.SetReturnZero(-1)
                );

        /// <summary>
        /// Exceptions from Attributes.GetInstance on a set it can't convert become None.
        /// </summary>
        static Option<Attributes> GetAttributesInstance(Asn1Set asn1Set)
            => TryGetAttributesInstance(asn1Set)
                .Match(Some, None);

        static Try<Attributes> TryGetAttributesInstance(Asn1Set asn1Set)
            => () => Attributes.GetInstance(asn1Set);

        /// <summary>
        /// A null from GetMessageDigest becomes None.
        /// </summary>
        static Option<byte[]> GetMessageDigestSha256(SignedAttributes signedAttributes)
            => Optional(signedAttributes.GetMessageDigest(HashAlgorithmName.SHA256));

        /// <summary>
        /// Two overloads build SignedAttributes, one from a content digest and one from parsed
        /// attributes; a null result becomes None.
        /// </summary>
        static Option<SignedAttributes> SignedAttributesOf(byte[] contentDigest)
            => Optional(SignedAttributes.Of(contentDigest));

        static Option<SignedAttributes> SignedAttributesOf(Attributes attributes)
            => Optional(SignedAttributes.Of(attributes));

        /// <summary>
        /// Encodes booleans for the int exports, leaving -1 free to mark failure.
        /// </summary>
        static int BoolToInt(bool x)
            => x ? 1 : 0;

        /// <summary>
        /// A normal GCHandle keeps the object reachable by the garbage collector until the handle
        /// is freed. It is not pinned, so native code must treat the pointer as an opaque handle.
        /// </summary>
        static GCHandleToFree ToAdressable<T>(T t) where T : class
            => GCHandleToFree.Of(GCHandle.Alloc(t));

        /// <summary>
        /// A property that returns a new delegate on each access; it is used in Option.Do, so only
        /// Some results are registered with MemoryTree.
        /// </summary>
        static Action<MemoryToFree> AddToMemoryTree
            => (MemoryToFree x) => MemoryTree.Add(x);

        /// <summary>
        /// Copies the bytes into unmanaged memory with ToLengthPrefixedHArray and wraps the buffer
        /// so MemoryTree can track it.
        /// </summary>
        static HGlobalToFree ToHGlobal(byte[] data)
            => HGlobalToFree.Of(ToLengthPrefixedHArray(data));
    }
}
