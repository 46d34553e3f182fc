using System.Runtime.InteropServices;
using static SigSignAPI.Wrapper.Tests.Native;

namespace SigSignAPI.Wrapper.Tests;

/// <summary>
/// The signing API's jobs through the exports: the simulated pad captures and signs, the PDF
/// service stand-in holds the document (tests/data/form.pdf, signature field "approval").
/// </summary>
public unsafe class SignAPITests : IClassFixture<PdfServiceFixture>
{
    static nint P(string type, string name) => ((delegate* unmanaged<nint>)Fn(type, name))();
    static nint P(string type, string name, nint a) => ((delegate* unmanaged<nint, nint>)Fn(type, name))(a);
    static int I(string type, string name, nint a) => ((delegate* unmanaged<nint, int>)Fn(type, name))(a);

    static Dictionary<string, nint> Fields()
    {
        var array = P(PdfClient, "GetAcroFormFields");
        return Enumerable.Range(1, (int)Marshal.ReadIntPtr(array))
            .Select(i => Marshal.ReadIntPtr(array, i * IntPtr.Size))
            .ToDictionary(f => Str(P(PdfClient, "GetFieldName", f))!);
    }

    static nint Info() => ((delegate* unmanaged<nint, nint, nint, nint, nint>)Fn(PdfClient, "GetSignatureInfoOf"))(
        Utf8("Ann Signer"), Utf8("Approval"), Utf8("Berlin"), Utf8("ann@example.org"));

    static int Sign(nint behaviour) =>
        ((delegate* unmanaged<nint, nint, nint, int>)Fn(SignAPI, "SignSignatureField"))(Fields()["approval"], Info(), behaviour);

    /// <summary>The signature the field holds, as the crypto exports check it.</summary>
    static int SignedAndValid()
    {
        var signature = P(PdfClient, "GetSignatureFieldSignature", Fields()["approval"]);
        return I(Crypto, "GetSignatureIsValid", signature);
    }

    static void Load() => Assert.Equal(0, I(PdfClient, "LoadPdf", Lp(Data("form.pdf"))));

    [Fact]
    public void SignsAFieldOnThePadWithTheDefaultBehaviour()
    {
        Load();
        Assert.Equal(0, Sign(P(SignAPI, "GetBehaviourDefault")));
        Assert.Equal(1, SignedAndValid());

        var signature = P(PdfClient, "GetSignatureFieldSignature", Fields()["approval"]);
        var attrs = P(Crypto, "GetSignerInfoSignedAttributes", P(Crypto, "GetSignedCmsFirstSignerInfo", P(Crypto, "GetSignatureSignedCms", signature)));
        Assert.NotNull(Str(P(Crypto, "GetSignedAttributesBioText", attrs)));
        Assert.NotEmpty(FromLp(P(Crypto, "GetSignedAttributesBioKey", attrs)));
        Assert.NotNull(Str(P(Crypto, "GetSignedAttributesDeviceSerialNumber", attrs)));
        Assert.NotNull(Str(P(Crypto, "GetSignedAttributesNotaryInfo", attrs)));
        Assert.True(((delegate* unmanaged<nint, long>)Fn(Crypto, "GetSignedAttributesDeviceTime"))(attrs) > 0);
    }
}
