using System.Runtime.InteropServices;
using SkiaSharp;
using static SigSignAPI.Wrapper.Tests.Native;

namespace SigSignAPI.Wrapper.Tests;

/// <summary>
/// The licence jobs through the exports. No licence exists here, and none is made: every string
/// and path the tests pass is plainly not one, so signing stays demo-stamped. The stamp is the
/// red "Demo version" that the PDF client draws into the signature image.
/// </summary>
public unsafe class LicenceTests : IClassFixture<PdfServiceFixture>
{

    static int SetLicense(nint verifiedString) => ((delegate* unmanaged<nint, int>)Fn(SignAPI, "SetLicense"))(verifiedString);

    static int CheckLicenseOfParentSoftware(nint name, nint extensions, int isNextGenDevice, nint customLicensePath) =>
        ((delegate* unmanaged<nint, nint, int, nint, int>)Fn(SignAPI, "CheckLicenseOfParentSoftware"))(name, extensions, isNextGenDevice, customLicensePath);

    static nint Approval() => Fields()["approval"];

    /// <summary>Red pixels in the field "approval" of the page rendered at one pixel per point.</summary>
    static int RedPixelsInTheField()
    {
        var position = Marshal.PtrToStructure<Position>(P(PdfClient, "GetFieldPosition", Approval()));
        using var page = SKBitmap.Decode(FromLp(((delegate* unmanaged<int, nint>)Fn(PdfClient, "RenderPageAsPng"))(position.PageNumber)));
        var red = 0;
        for (var y = (int)position.Row0; y < (int)position.Row1; y++)
            for (var x = (int)position.Column0; x < (int)position.Column1; x++)
                if (page.GetPixel(x, y) is { Red: > 150, Green: < 100, Blue: < 100 })
                    red++;
        return red;
    }

    /// <summary>Loads tests/data/form.pdf, signs its field on the pad and tells the red in the field before and after.</summary>
    static (int Before, int After) SignAndCountStampPixels()
    {
        Assert.Equal(0, ((delegate* unmanaged<nint, int>)Fn(PdfClient, "LoadPdf"))(Lp(Data("form.pdf"))));
        var before = RedPixelsInTheField();
        var info = ((delegate* unmanaged<nint, nint, nint, nint, nint>)Fn(PdfClient, "GetSignatureInfoOf"))(
            Utf8("Ann Signer"), Utf8("Approval"), Utf8("Berlin"), Utf8("ann@example.org"));
        Assert.Equal(0, ((delegate* unmanaged<nint, nint, nint, int>)Fn(SignAPI, "SignSignatureField"))(Approval(), info, P(SignAPI, "GetBehaviourDefault")));
        return (before, RedPixelsInTheField());
    }

    static void AssertDemoStamped((int Before, int After) red)
    {
        Assert.Equal(0, red.Before);
        Assert.True(red.After > 20, $"{red.After} red pixels in the signed field");
    }

    [Fact]
    public void SetLicenseWithAStringThatIsNoLicenceLeavesSigningDemoStamped()
    {
        // The export reports only that it took the string; the check's refusal is the demo stamp.
        Assert.Equal(0, SetLicense(Utf8("this is not a licence")));
        AssertDemoStamped(SignAndCountStampPixels());
    }

    [Fact]
    public void CheckLicenseOfParentSoftwareRefusesWithNoLicenceInTheCustomPathAndSigningStaysDemoStamped()
    {
        var folder = Directory.CreateTempSubdirectory("no-licence-");
        try
        {
            Assert.Equal(1, CheckLicenseOfParentSoftware(Utf8("PriraVo API for Signatures 4.x"), Utf8("004"), 1, Utf8(folder.FullName)));
            AssertDemoStamped(SignAndCountStampPixels());
        }
        finally
        {
            folder.Delete(true);
        }
    }

    [Fact]
    public void UnreadableStringsAreRefused()
    {
        Assert.Equal(-1, SetLicense(0));
        Assert.Equal(1, CheckLicenseOfParentSoftware(0, 0, 0, 0));
    }
}
