/*
 * Drives the signing exports end to end with the simulated pad. Behaviour loads
 * tests/data/form.pdf and returns a default signing behaviour, each test adjusts it through
 * setters that return 0, and Sign signs the field "approval" with it. Results are checked through
 * the crypto exports on the field's signature and, where the pad's input matters, through the
 * event queue text. Signing blocks until the pad is done, so a test that must click while the pad
 * waits runs it on a task.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using Sig.DeviceAPI;
using Sig.SignAPI.Stamp;
using Sig.Wrapper.Common;
using SkiaSharp;
using static SigSignAPI.Wrapper.Tests.Native;

namespace SigSignAPI.Wrapper.Tests;

/// <summary>
/// The signing API's jobs through the exports: the simulated pad captures and signs, the PDF
/// service stand-in holds the document (tests/data/form.pdf, signature field "approval").
/// </summary>
public unsafe class SignAPITests : IClassFixture<PdfServiceFixture>
{
    /// <summary>
    /// Calls a SignAPI rectangle constructor by name with four integers, since the constructors
    /// used here share one shape.
    /// </summary>
    static nint Rectangle(string name, int a, int b, int c, int d) => ((delegate* unmanaged<int, int, int, int, nint>)Fn(SignAPI, name))(a, b, c, d);

    static nint Info() => ((delegate* unmanaged<nint, nint, nint, nint, nint>)Fn(PdfClient, "GetSignatureInfoOf"))(
        Utf8("Ann Signer"), Utf8("Approval"), Utf8("Berlin"), Utf8("ann@example.org"));

    /// <summary>
    /// Lists the fields afresh and passes a new signature info on each call, so each signing works
    /// on the current document.
    /// </summary>
    static int Sign(nint behaviour) =>
        ((delegate* unmanaged<nint, nint, nint, int>)Fn(SignAPI, "SignSignatureField"))(Fields()["approval"], Info(), behaviour);

    static nint Signature() => P(PdfClient, "GetSignatureFieldSignature", Fields()["approval"]);

    /// <summary>The signature the field holds, as the crypto exports check it.</summary>
    static int SignedAndValid() => I(Crypto, "GetSignatureIsValid", Signature());

    /// <summary>
    /// The crypto export returns a GCHandle to a managed SignedCms, which gives the test access to
    /// its unsigned attributes.
    /// </summary>
    static SignedCms Cms() => (SignedCms)GCHandle.FromIntPtr(P(Crypto, "GetSignatureSignedCms", Signature())).Target!;

    static nint Behaviour()
    {
        // Each call loads form.pdf again before making a new default behaviour.
        Assert.Equal(0, I(PdfClient, "LoadPdf", Lp(Data("form.pdf"))));
        return P(SignAPI, "GetBehaviourDefault");
    }

    static string Events()
    {
        var events = P(SignAPI, "GetEventQueue");
        // The queue comes back as one ANSI string that the caller frees after reading it.
        var text = Marshal.PtrToStringAnsi(events)!;
        Marshal.FreeHGlobal(events);
        return text;
    }

    /// <summary>Collects the queued events until the pad's pen has left the display.</summary>
    static string UntilPenUp()
    {
        var all = "";
        // Polls up to 200 times with 50 ms pauses, about ten seconds in all, appending each batch
        // until a PenUp appears.
        for (var i = 0; i < 200 && !all.Contains("PenUp"); i++, Thread.Sleep(50))
            all += Events();
        Assert.Contains("PenUp", all);
        return all;
    }

    /// <summary>Where the pen went down on the display, from the queued events.</summary>
    internal static IEnumerable<(int X, int Y)> PenDowns(string events) =>
        events.Split(',').Where(e => e.Contains("PenDown")).Select(e => e.Split(' ')).Select(p => (int.Parse(p[^2]), int.Parse(p[^1])));

    [Fact]
    public void SignsAFieldOnThePadWithTheDefaultBehaviour()
    {
        Assert.Equal(0, Sign(Behaviour()));
        Assert.Equal(1, SignedAndValid());

        // Follows the CMS to its first signer's signed attributes, where the pad's biometric text
        // and key, the device serial number, the notary info and a positive device time must all
        // be present.
        var attrs = P(Crypto, "GetSignerInfoSignedAttributes", P(Crypto, "GetSignedCmsFirstSignerInfo", P(Crypto, "GetSignatureSignedCms", Signature())));
        Assert.NotNull(Str(P(Crypto, "GetSignedAttributesBioText", attrs)));
        Assert.NotEmpty(FromLp(P(Crypto, "GetSignedAttributesBioKey", attrs)));
        Assert.NotNull(Str(P(Crypto, "GetSignedAttributesDeviceSerialNumber", attrs)));
        Assert.NotNull(Str(P(Crypto, "GetSignedAttributesNotaryInfo", attrs)));
        Assert.True(((delegate* unmanaged<nint, long>)Fn(Crypto, "GetSignedAttributesDeviceTime"))(attrs) > 0);
    }

    [Fact]
    public void TimestampsTheSignatureAtTheGivenAuthority()
    {
        // A local time-stamp authority answers at the same URL that the behaviour is given, until
        // the test ends.
        using var authority = new Tsa.TimeStampAuthority("http://localhost:50079/");
        var behaviour = Behaviour();
        Assert.Equal(0, I(SignAPI, "SetBehaviourUseTsa", behaviour, Utf8("http://localhost:50079/")));
        Assert.Equal(0, Sign(behaviour));
        Assert.Equal(1, SignedAndValid());
        // The timestamp must show up as an unsigned attribute of the first signer, carrying this
        // OID.
        Assert.Contains(Cms().SignerInfos[0].UnsignedAttributes.Cast<CryptographicAttributeObject>(),
            a => a.Oid.Value == "1.2.840.113549.1.9.16.2.14");
    }

    [Fact]
    public void SignsWithAnExternalImageOnAPadRectangleAndThePadsKey()
    {
        var behaviour = Behaviour();
        using var blue = new SKBitmap(120, 40);
        blue.Erase(SKColors.Blue);
        // A 120 x 40 blue PNG replaces the pad's stroke in the signature appearance.
        Assert.Equal(0, I(SignAPI, "SetBehaviourExternalSignatureImage", behaviour, Lp(blue.Encode(SKEncodedImageFormat.Png, 100).ToArray())));
        Assert.NotEqual(0, P(SignAPI, "GetRectangleStandard"));
        Assert.Equal(0, I(SignAPI, "SetBehaviourUseRectangle", behaviour, Rectangle("GetRectangleFromTopLeft", 20, 10, 50, 20)));
        Assert.Equal(0, I(SignAPI, "SetBehaviourDoHardwareSign", behaviour));
        // Reads away the events queued before this signing, so the pen positions checked below
        // come from it.
        Events();
        Assert.Equal(0, Sign(behaviour));
        Assert.Equal(1, SignedAndValid());

        // The pen wrote inside the rectangle (x 20 mm from the left, y 10 mm from the top, 50 x 20 mm; 800 dots on 154.2 mm).
        var dot = 154.2 / 800;
        foreach (var (x, y) in PenDowns(UntilPenUp()))
        {
            // With 800/154.2 ≈ 5.19 dots per mm, x must lie between about 104 and 363 and y
            // between about 52 and 156.
            Assert.InRange(x, 20 / dot, 70 / dot);
            Assert.InRange(y, 10 / dot, 30 / dot);
        }
        // The signature shows the external image, not the pad's stroke.
        var field = new double[4]; // row0, column0, row1, column1
        Marshal.Copy(P(PdfClient, "GetFieldPosition", Fields()["approval"]), field, 0, 4);
        using var page = SKBitmap.Decode(FromLp(((delegate* unmanaged<int, nint>)Fn(PdfClient, "RenderPageAsPng"))(0)));
        // Samples the field's centre, moved 5 points down, where the blue image must show: blue
        // above 200 and red below 80.
        var pixel = page.GetPixel((int)(field[1] + field[3]) / 2, (int)(field[0] + field[2]) / 2 + 5);
        Assert.True(pixel.Blue > 200 && pixel.Red < 80, pixel.ToString());
    }

    [Fact]
    public void HostClicksCancelOrRepeatWhileThePadWaits()
    {
        // With the sign-finished step disabled, the pad keeps waiting for a host click after the
        // pen lifts, so Sign runs on a task while the test clicks.
        Assert.Equal(0, ((delegate* unmanaged<int, int>)Fn(Device, "SetSignFinishedIsEnabled"))(0));
        try
        {
            var behaviour = Behaviour();
            Events();
            var cancelled = Task.Run(() => Sign(behaviour));
            UntilPenUp();
            Assert.Equal(0, I(SignAPI, "SetBehaviourClick", behaviour, (int)ButtonKind.Cancel));
            // Cancel ends signing with -1 and leaves the field without a signature.
            Assert.Equal(-1, cancelled.Result);
            Assert.Equal(0, Signature());

            var repeated = Task.Run(() => Sign(behaviour));
            UntilPenUp();
            // Repeat restarts the capture, seen as a second PenUp, and the done click then
            // completes the signing with 0.
            Assert.Equal(0, I(SignAPI, "SetBehaviourClick", behaviour, (int)ButtonKind.Repeat));
            UntilPenUp();
            Assert.Equal(0, I(SignAPI, "SetBehaviourClick", behaviour, (int)ButtonKind.Done4_5_OrSignCompleted));
            Assert.Equal(0, repeated.Result);
            Assert.Equal(1, SignedAndValid());
        }
        finally
        {
            ((delegate* unmanaged<int, int>)Fn(Device, "SetSignFinishedIsEnabled"))(1);
        }
    }

    [Fact]
    public void SignsInTheDocumentViewAtAZoomLevelOrASize()
    {
        var behaviour = Behaviour();
        // Builds a rectangle at 10, 10 from the top left at zoom level 2, then gives it fill and
        // border colours and a border 3 wide.
        var zoomed = ((delegate* unmanaged<int, int, int, nint>)Fn(SignAPI, "GetDocSignRectangleFromTopLeftAndZoomLevel"))(10, 10, 2);
        Assert.Equal(0, I(SignAPI, "SetDocSignRectangleColor", zoomed, unchecked((int)0x4000FF00)));
        Assert.Equal(0, I(SignAPI, "SetDocSignRectangleBorderColor", zoomed, unchecked((int)0xFF0000FF)));
        Assert.Equal(0, I(SignAPI, "SetDocSignRectangleBorderWidth", zoomed, 3));
        Assert.Equal(0, ((delegate* unmanaged<nint, nint, int, int>)Fn(SignAPI, "SetBehaviourSignInDocument"))(behaviour, zoomed, 1));
        Events();
        Assert.Equal(0, Sign(behaviour));
        Assert.Equal(1, SignedAndValid());
        var events = UntilPenUp();
        // Signing in the document view must start the pad's signature mode, as reported in the
        // events.
        Assert.Contains("SignAsync | StartSignatureMode | OK", events);
        // The pen wrote only inside the frame shown, whose green fill lies over the white page.
        using var shown = SKBitmap.Decode(SimulatedPad.SignBackground);
        // Every pen-down position must land on the frame's fill in the image the pad showed, so
        // the pen wrote within the frame.
        Assert.All(PenDowns(events), pen => Assert.Equal(new SKColor(191, 255, 191), shown.GetPixel(pen.X, pen.Y)));

        behaviour = Behaviour();
        // Builds a second rectangle from its bottom-right corner and its size, and passes it with
        // a last argument of 0 instead of 1.
        var sized = Rectangle("GetDocSignRectangleFromBottomRightAndWidthHeight", 5, 5, 60, 25);
        Assert.Equal(0, ((delegate* unmanaged<nint, nint, int, int>)Fn(SignAPI, "SetBehaviourSignInDocument"))(behaviour, sized, 0));
        Assert.Equal(0, Sign(behaviour));
        Assert.Equal(1, SignedAndValid());
    }

    [Fact]
    public void StampTextBuilderLeavesOutWhatIsSwitchedOff()
    {
        // The four switches leave only the name and location lines, joined by <br>, and no date is
        // added.
        var handle = ((delegate* unmanaged<int, int, int, int, nint>)Fn(SignAPI, "GetDefaultTextBuilderOf"))(1, 0, 1, 0);
        var builder = (TextBuilder)GCHandle.FromIntPtr(handle).Target!;
        var text = builder("Signed by", "Ann", "Reason", "Approval", "Location and date", "Berlin", DateTime.UtcNow);
        Assert.Equal("Signed by: Ann<br>Location and date: Berlin", text);
    }

    [Fact]
    public void ViewsTheDocumentAndTurnsPagesOnThePad()
    {
        Assert.Equal(0, I(PdfClient, "TerminateService"));
        // With the service ended there is no document to view, so ViewDocument returns -1; once
        // Behaviour has loaded one, the call succeeds.
        Assert.Equal(-1, ((delegate* unmanaged<int, int, int, int>)Fn(SignAPI, "ViewDocument"))(0, 2, 1));
        Behaviour();
        Assert.Equal(0, ((delegate* unmanaged<int, int, int, int>)Fn(SignAPI, "ViewDocument"))(0, 2, 1));
        Assert.Contains("ViewDocumentAsync | SetDocumentViewing | OK", Events());
        // Pressing the pad's next-page button must bring a further SetDocumentViewing event within
        // about five seconds.
        SimulatedPad.PressButton(ButtonKind.NextPageButton);
        var all = "";
        for (var i = 0; i < 100 && !all.Contains("SetDocumentViewing"); i++, Thread.Sleep(50))
            all += Events();
        Assert.Contains("ViewDocumentAsync | SetDocumentViewing | OK", all);
    }

    [Fact]
    public void CleanUpFreesEverythingAndTheNextSigningStartsAfresh()
    {
        var behaviour = Behaviour();
        Assert.Equal(0, ((delegate* unmanaged<int>)Fn(SignAPI, "SCleanUp"))());
        // After clean-up the behaviour handle is no longer found in MemoryTree, and a new
        // behaviour must still produce a valid signature.
        Assert.True(MemoryTree.FindAdressableNode(behaviour).IsNone);
        Assert.Equal(0, Sign(Behaviour()));
        Assert.Equal(1, SignedAndValid());
    }
}
