/*
 * Tests the wrapper's Crypto exports the way a native host calls them: each export is looked up by
 * name and called through an unmanaged function pointer, with handles passed as nint. Signed
 * attributes are built from a SHA-256 content digest and filled with product fields that must read
 * back unchanged. The attributes' own digest is then RSA-signed with the certificate from
 * signer.p12 and wrapped into a CMS. The CMS is checked through a signature handle that the test
 * makes itself. Failures show up as 0 or -1 results, and GetLastQuamebexError in Common then
 * returns -1.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using Sig.Crypto;
using Sig.Wrapper.Common;
using static SigSignAPI.Wrapper.Tests.Native;

namespace SigSignAPI.Wrapper.Tests;

public unsafe class CryptoTests
{
    static readonly byte[] contentDigest = SHA256.HashData("the content"u8.ToArray());

    /// <summary>
    /// The cast is not checked against the export, so the argument and return types here must match
    /// the export's real signature.
    /// </summary>
    static nint Call(string name, nint a) => ((delegate* unmanaged<nint, nint>)Fn(Crypto, name))(a);
    static nint Call(string name, nint a, nint b) => ((delegate* unmanaged<nint, nint, nint>)Fn(Crypto, name))(a, b);
    static int Set(string name, nint a, nint b) => ((delegate* unmanaged<nint, nint, int>)Fn(Crypto, name))(a, b);
    static int LastError => ((delegate* unmanaged<int>)Fn(Common, "GetLastQuamebexError"))();

    /// <summary>
    /// The tests show that the password "test" opens signer.p12 and "wrong" yields a 0 handle.
    /// </summary>
    static nint Certificate(string password) =>
        Call("GetX509CertificateFromPkcs12AndPassword", Lp(Data("signer.p12")), Utf8(password));

    /// <summary>The host's part: the PDF client hands out the signature handle.</summary>
    static nint SignatureHandle(nint signedCms, byte[] digest)
    {
        // The CMS handle is a GCHandle whose target is the SignedCms, which Signature.Of pairs
        // with the digest the content should have.
        var cms = (SignedCms)GCHandle.FromIntPtr(signedCms).Target!;
        var handle = GCHandleToFree.Of(GCHandle.Alloc(Signature.Of(cms, digest)));
        MemoryTree.Add(handle);
        return handle;
    }

    [Fact]
    public void SignedAttributesCarryTheContentDigest()
    {
        // The same digest goes in two ways: as an Lp buffer and as a raw block for the 32 variant.
        // Both attribute sets must report that digest.
        var attrs = Call("GetSignedAttributesOf", Lp(contentDigest));
        // Exactly 32 bytes, the size of a SHA-256 digest, since the 32 variant takes no length.
        var digest = Marshal.AllocHGlobal(32);
        Marshal.Copy(contentDigest, 0, digest, 32);
        var attrs32 = Call("GetSignedAttributesOf32", digest);
        Assert.Equal(contentDigest, FromLp(Call("GetSignedAttributesContentDigest", attrs)));
        Assert.Equal(contentDigest, FromLp(Call("GetSignedAttributesContentDigest", attrs32)));
        // A fresh set reports its unset device time as -1. Setting long.MaxValue is refused with
        // -1.
        Assert.Equal(-1L, ((delegate* unmanaged<nint, long>)Fn(Crypto, "GetSignedAttributesDeviceTime"))(attrs));
        Assert.Equal(-1, ((delegate* unmanaged<nint, long, int>)Fn(Crypto, "SetSignedAttributesDeviceTime"))(attrs, long.MaxValue));
    }

    [Fact]
    public void ProductAttributesReadBackAsSet()
    {
        var attrs = Call("GetSignedAttributesOf", Lp(contentDigest));
        var hash = Lp(contentDigest);
        var bioKey = new byte[] { 1, 2, 3 };
        // Bio text and bio blocks both take the hash and the bio key. The key is read back on its
        // own through GetSignedAttributesBioKey.
        Assert.Equal(0, ((delegate* unmanaged<nint, nint, nint, nint, int>)Fn(Crypto, "SetSignedAttributesBioText"))(attrs, hash, Lp(bioKey), Utf8("bio")));
        Assert.Equal(0, ((delegate* unmanaged<nint, nint, nint, nint, int>)Fn(Crypto, "SetSignedAttributesBioBlocks"))(attrs, hash, Lp(bioKey), Lp([9, 8])));
        Assert.Equal(0, Set("SetSignedAttributesDeviceName", attrs, Utf8("pad")));
        Assert.Equal(0, Set("SetSignedAttributesDeviceSerialNumber", attrs, Utf8("sn1")));
        Assert.Equal(0, Set("SetSignedAttributesDeviceFirmwareVersion", attrs, Utf8("fw2")));
        // The 64-bit value must come back as it went in, with nothing cut off.
        Assert.Equal(0, ((delegate* unmanaged<nint, long, int>)Fn(Crypto, "SetSignedAttributesDeviceTime"))(attrs, 1700000000123));
        Assert.Equal(0, ((delegate* unmanaged<nint, int, int>)Fn(Crypto, "SetSignedAttributesOpenState"))(attrs, 7));
        Assert.Equal(0, Set("SetSignedAttributesDriverCertificate", attrs, Lp([4, 5])));
        Assert.Equal(0, Set("SetSignedAttributesNotaryInfo", attrs, Utf8("notary")));
        Assert.Equal(0, Set("SetSignedAttributesNotaryKey", attrs, Lp([6])));

        Assert.Equal("bio", Str(Call("GetSignedAttributesBioText", attrs)));
        Assert.Equal(new byte[] { 9, 8 }, FromLp(Call("GetSignedAttributesBioBlocks", attrs)));
        Assert.Equal(bioKey, FromLp(Call("GetSignedAttributesBioKey", attrs)));
        Assert.Equal("pad", Str(Call("GetSignedAttributesDeviceName", attrs)));
        Assert.Equal("sn1", Str(Call("GetSignedAttributesDeviceSerialNumber", attrs)));
        Assert.Equal("fw2", Str(Call("GetSignedAttributesDeviceFirmwareVersion", attrs)));
        Assert.Equal(1700000000123, ((delegate* unmanaged<nint, long>)Fn(Crypto, "GetSignedAttributesDeviceTime"))(attrs));
        Assert.Equal(7, ((delegate* unmanaged<nint, int>)Fn(Crypto, "GetSignedAttributesOpenState"))(attrs));
        Assert.Equal(new byte[] { 4, 5 }, FromLp(Call("GetSignedAttributesDriverCertificate", attrs)));
        Assert.Equal("notary", Str(Call("GetSignedAttributesNotaryInfo", attrs)));
        Assert.Equal(new byte[] { 6 }, FromLp(Call("GetSignedAttributesNotaryKey", attrs)));
    }

    [Fact]
    public void SignsHashBuildsCmsAndChecksIt()
    {
        var cert = Certificate("test");
        var attrs = Call("GetSignedAttributesOf", Lp(contentDigest));
        ((delegate* unmanaged<nint, long, int>)Fn(Crypto, "SetSignedAttributesDeviceTime"))(attrs, 1700000000123);
        // The signature covers the SHA-256 digest of the encoded attributes, not the content
        // digest itself, so it is 32 bytes.
        var toSign = Call("GetSignedAttributesMessageDigestSha256", attrs);
        Assert.Equal(32, FromLp(toSign).Length);
        var rsaSignature = Call("GetX509CertificateSignedHashSha256", cert, toSign);
        // Combines certificate, attributes and RSA signature. A 0 handle would mean the CMS was
        // not built.
        var cms = ((delegate* unmanaged<nint, nint, nint, nint>)Fn(Crypto, "GetSignedCmsSha256"))(cert, attrs, rsaSignature);
        Assert.NotEqual(0, cms);

        // Reading the first signer's attributes back out of the CMS shows that the content digest
        // and device time survived encoding.
        var signedAttrs = Call("GetSignerInfoSignedAttributes", Call("GetSignedCmsFirstSignerInfo", cms));
        Assert.Equal(contentDigest, FromLp(Call("GetSignedAttributesContentDigest", signedAttrs)));
        Assert.Equal(1700000000123, ((delegate* unmanaged<nint, long>)Fn(Crypto, "GetSignedAttributesDeviceTime"))(signedAttrs));

        var signature = SignatureHandle(cms, contentDigest);
        // The signature is valid because the CMS matches the digest. Trust is reported separately
        // and is 0 for this certificate.
        Assert.Equal(1, ((delegate* unmanaged<nint, int>)Fn(Crypto, "GetSignatureIsValid"))(signature));
        Assert.Equal(0, ((delegate* unmanaged<nint, int>)Fn(Crypto, "GetSignatureIsTrusted"))(signature));
        Assert.Equal(contentDigest, FromLp(Call("GetSignatureContentDigest", signature)));
        // Assert.Same shows that the signature hands back the very SignedCms object, not an equal
        // one.
        Assert.Same(GCHandle.FromIntPtr(cms).Target, GCHandle.FromIntPtr(Call("GetSignatureSignedCms", signature)).Target);
    }

    [Fact]
    public void WrongPasswordAndWrongDigestFail()
    {
        // A wrong password gives no certificate handle and sets the last error to -1.
        Assert.Equal(0, Certificate("wrong"));
        Assert.Equal(-1, LastError);

        var cert = Certificate("test");
        var attrs = Call("GetSignedAttributesOf", Lp(contentDigest));
        var rsaSignature = Call("GetX509CertificateSignedHashSha256", cert, Call("GetSignedAttributesMessageDigestSha256", attrs));
        var cms = ((delegate* unmanaged<nint, nint, nint, nint>)Fn(Crypto, "GetSignedCmsSha256"))(cert, attrs, rsaSignature);
        // The CMS itself is sound but is paired with another content's digest, so validity must
        // come out 0.
        var signature = SignatureHandle(cms, SHA256.HashData("other content"u8.ToArray()));
        Assert.Equal(0, ((delegate* unmanaged<nint, int>)Fn(Crypto, "GetSignatureIsValid"))(signature));
    }
}
