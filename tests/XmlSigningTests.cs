using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Sig.DeviceAPI;
using SkiaSharp;
using static SigSignAPI.Wrapper.Tests.Native;

namespace SigSignAPI.Wrapper.Tests;

/// <summary>
/// The XML signing jobs through the exports: an ESign document (tests/data/form.pdf as Base64)
/// goes to StartXmlSigning, the simulated pad captures each entry, the host reads the signed XML
/// and PDF back. On form.pdf page 0 "right column" is the placeholder text and "approval" the
/// signature field.
/// </summary>
public unsafe class XmlSigningTests : IClassFixture<PdfServiceFixture>
{
    static int SetSignFinishedIsEnabled(int enabled) => ((delegate* unmanaged<int, int>)Fn(Device, "SetSignFinishedIsEnabled"))(enabled);

    const string Static = "<Static><Page>1</Page><X>2</X><Y>20</Y><Width>5</Width><Height>2</Height><Signer>Sam Static</Signer>"
                          + "<Stamp><Color>#0000FF</Color><Font>DejaVu Sans</Font><Size>10</Size></Stamp></Static>";
    const string Placeholder = "<Signature><Placeholder>right column</Placeholder><Width>3</Width><Height>1</Height><Signer>Pat Placeholder</Signer><Reason>Checked</Reason><Location>Bonn</Location></Signature>";
    const string DigSig = "<DigSig><FieldName>approval</FieldName><Signer>Dana DigSig</Signer><Reason>Approved</Reason><Location>Kiel</Location></DigSig>";

    static int StartXmlSigning(string entries) => I(SignAPI, "StartXmlSigning", Utf8(
        $"<ESign><Signatures>{entries}</Signatures><PDF>{Convert.ToBase64String(Data("form.pdf"))}</PDF><AutoStartSig>1</AutoStartSig></ESign>"));

    static string Events() => Marshal.PtrToStringAnsi(P(SignAPI, "GetEventQueue")) ?? "";

    static XElement SignedXml() => XElement.Parse(Encoding.UTF8.GetString(FromLp(P(SignAPI, "GetSignedXml"))));

    static Position PositionOf(nint field) => Marshal.PtrToStructure<Position>(P(PdfClient, "GetFieldPosition", field));

    static int SignedAndValid(nint field) => I(Crypto, "GetSignatureIsValid", P(PdfClient, "GetSignatureFieldSignature", field));

    /// <summary>Pixels of the 72 dpi page inside the field that match.</summary>
    static int Count(SKBitmap page, Position p, Func<SKColor, bool> match) =>
        (from x in Enumerable.Range((int)p.Column0 + 1, (int)(p.Column1 - p.Column0) - 2)
         from y in Enumerable.Range((int)p.Row0 + 1, (int)(p.Row1 - p.Row0) - 2)
         where match(page.GetPixel(x, y))
         select 1).Count();

    /// <summary>
    /// Presses the pad buttons in turn, each once the simulated signer has started the next capture, as a
    /// person would; gives the events read meanwhile.
    /// </summary>
    static Task<string> PressWhenSigning(params ButtonKind[] kinds) => Task.Run(() =>
    {
        var events = "";
        for (var k = 1; k <= kinds.Length; k++)
        {
            for (var i = 0; i < 500 && Regex.Count(events, @"DeviceAPI \| SignStarted") < k; i++)
            {
                Thread.Sleep(20);
                events += Events();
            }
            SimulatedPad.PressButton(kinds[k - 1]);
        }
        return events;
    });

    [Fact]
    public void SignsOneEntryOfEachKindAndGivesTheSignedXmlAndPdf()
    {
        Events();
        Assert.Equal(0, StartXmlSigning(Static + Placeholder + DigSig));
        var events = Events();
        Assert.Contains("SignAPI | XmlSigningUpdate | total 3 static 1 digsig 1 placeholder 1 skipped 0 signed 3", events);
        // The last capture's pen wrote only inside the red frame shown for it.
        using var shown = SKBitmap.Decode(SimulatedPad.SignBackground);
        var frame = (from x in Enumerable.Range(0, shown.Width) from y in Enumerable.Range(0, shown.Height)
                     let c = shown.GetPixel(x, y) where c.Red > 150 && c.Green < 100 && c.Blue < 100 select (x, y)).ToList();
        Assert.All(SignAPITests.PenDowns(events[events.LastIndexOf("SignStarted")..]), pen =>
            Assert.True(pen.X > frame.Min(f => f.x) && pen.X < frame.Max(f => f.x) && pen.Y > frame.Min(f => f.y) && pen.Y < frame.Max(f => f.y)));

        var xml = SignedXml();
        var entries = xml.Element("Signatures")!.Elements().ToList();
        Assert.Equal(["Static", "Signature", "DigSig"], entries.Select(e => e.Name.LocalName));
        Assert.All(entries, e => Assert.Equal(("1", "1"), (e.Element("Signed")?.Value, e.Element("Found")?.Value)));
        Assert.Equal("1", entries[1].Element("SignedProtocol")!.Element("Index")!.Value);

        var pdf = FromLp(P(SignAPI, "GetPdfFromSignedXml"));
        Assert.Equal(Convert.FromBase64String(xml.Element("PDF")!.Value), pdf);
        Assert.Equal(0, I(PdfClient, "LoadPdf", Lp(pdf)));
        var fields = Fields();
        Assert.Equal(1, SignedAndValid(fields["approval"]));
        Assert.Equal(1, SignedAndValid(fields["signFieldName0"]));
        Assert.Equal(1, SignedAndValid(fields["right column_PageNo_0_Index_0"]));
        string?[] Info(string field) => new[] { "Name", "Reason", "Location" }
            .Select(x => Str(P(PdfClient, "GetSignatureInfo" + x, P(PdfClient, "GetSignatureFieldSignatureInfo", fields[field])))).ToArray();
        Assert.Equal(["Dana DigSig", "Approved", "Kiel"], Info("approval"));
        Assert.Equal(["Pat Placeholder", "Checked", "Bonn"], Info("right column_PageNo_0_Index_0"));

        // The static entry where its centimetres put it; the placeholder's box ends where the
        // found text's reference area begins (DisplacementTLIndex 1).
        var atStatic = PositionOf(fields["signFieldName0"]);
        Assert.Equal((0, 57.0, 567.0, 198.0, 624.0), (atStatic.PageNumber, atStatic.Column0, atStatic.Row0, atStatic.Column1, atStatic.Row1));
        var text = Marshal.PtrToStructure<Position>(Marshal.ReadIntPtr(P(PdfClient, "FindText", Utf8("right column")), IntPtr.Size));
        var atPlaceholder = PositionOf(fields["right column_PageNo_0_Index_0"]);
        Assert.Equal(text.Column0, atPlaceholder.Column1, 1.0);
        Assert.Equal(text.Row0 - (text.Row1 - text.Row0), atPlaceholder.Row1, 1.0);
        Assert.Equal(85.0, atPlaceholder.Column1 - atPlaceholder.Column0, 0.5);
        Assert.Equal(28.0, atPlaceholder.Row1 - atPlaceholder.Row0, 0.5);

        // The signature images are drawn there: the stroke, and the static entry's stamp in its colour.
        using var page = SKBitmap.Decode(FromLp(((delegate* unmanaged<int, nint>)Fn(PdfClient, "RenderPageAsPng"))(0)));
        bool Ink(SKColor c) => c.Red + c.Green + c.Blue < 600;
        Assert.True(Count(page, atStatic, Ink) > 20);
        Assert.True(Count(page, atPlaceholder, Ink) > 20);
        Assert.True(Count(page, atStatic, c => c.Blue > c.Red + 60 && c.Blue > c.Green + 60) > 20);
    }

    [Fact]
    public void EachPlaceholderEntrySignsItsOwnMatchesAndWithoutFilterCountEveryOne()
    {
        // Two entries share the text "column" (twice on page 0), one occurrence each; "m" stands
        // four times on the two pages.
        static string Entry(string text, string filter) =>
            $"<Signature><Placeholder>{text}</Placeholder>{filter}<Width>1</Width><Height>1</Height></Signature>";
        var job = Task.Run(() => StartXmlSigning(
            Entry("column", "<FilterCount>1:1</FilterCount>") + Entry("column", "<FilterCount>2:2</FilterCount>") + Entry("m", "")));
        Assert.True(job.Wait(TimeSpan.FromMinutes(2)));
        Assert.Equal(0, job.Result);
        Assert.Equal(["10", "01", "1111"], SignedXml().Element("Signatures")!.Elements()
            .Select(e => string.Concat(e.Element("SignedProtocol")!.Elements().Select(i => i.Value))));
    }

    [Fact]
    public void MalformedXmlGivesOneAndNoSignedXml()
    {
        Assert.Equal(1, I(SignAPI, "StartXmlSigning", Utf8("<Order><Item>not an ESign</Item></Order>")));
        Assert.Equal(0, P(SignAPI, "GetSignedXml"));
    }

    [Fact]
    public void ThePdfExportsKeepTheirDocumentAfterStartXmlSigning()
    {
        Assert.Equal(0, I(PdfClient, "LoadPdf", Lp(Data("form.pdf"))));
        var info = ((delegate* unmanaged<nint, nint, nint, nint, nint>)Fn(PdfClient, "GetSignatureInfoOf"))(
            Utf8("Ann Signer"), Utf8("Approval"), Utf8("Berlin"), Utf8("ann@example.org"));
        Assert.Equal(0, ((delegate* unmanaged<nint, nint, nint, int>)Fn(SignAPI, "SignSignatureField"))(
            Fields()["approval"], info, P(SignAPI, "GetBehaviourDefault")));

        Assert.Equal(0, StartXmlSigning(Placeholder));
        Assert.Equal(2, I(PdfClient, "GetNumberOfPages"));
        Assert.Equal(1, SignedAndValid(Fields()["approval"]));
    }

    [Fact]
    public void NextAndPrevOnThePadSkipAndReturnAndCancelEndsTheJob()
    {
        Assert.Equal(0, SetSignFinishedIsEnabled(0));
        try
        {
            // Next on the first entry, Prev from the second back to it (skipped, so the count drops),
            // Next on both; the third is on a page past the end, passed over but not skipped, so Prev
            // from the fourth returns to it and the count stays.
            Events();
            var presses = PressWhenSigning(ButtonKind.Next, ButtonKind.Prev, ButtonKind.Next, ButtonKind.Next, ButtonKind.Prev, ButtonKind.Next);
            Assert.Equal(0, StartXmlSigning(Static + Static + Static.Replace("<Page>1</Page>", "<Page>9</Page>") + Static));
            var events = presses.Result + Events();
            Assert.Equal([1, 0, 1, 2, 2, 3], Regex.Matches(events, @"skipped (\d+)").Select(m => int.Parse(m.Groups[1].Value)));
            var skipped = SignedXml().Element("Signatures")!.Element("Static")!;
            Assert.Equal(("0", "1"), (skipped.Element("Signed")!.Value, skipped.Element("Found")!.Value));

            Events();
            var cancel = PressWhenSigning(ButtonKind.Cancel);
            Assert.Equal(1, StartXmlSigning(Static));
            cancel.Wait();
            Assert.Equal(0, P(SignAPI, "GetSignedXml"));
        }
        finally
        {
            SetSignFinishedIsEnabled(1);
        }
    }
}
