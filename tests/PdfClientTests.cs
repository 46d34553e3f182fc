using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Sig.Wrapper.Common;
using SkiaSharp;
using static SigSignAPI.Wrapper.Tests.Native;

namespace SigSignAPI.Wrapper.Tests;

/// <summary>Ends the PDF service the client started, once the class is done.</summary>
public sealed unsafe class PdfServiceFixture : IDisposable
{
    /// <summary>
    /// Runs after the tests of the class have finished, so a service left running by the last test
    /// does not outlive the run; the export's result is ignored.
    /// </summary>
    public void Dispose() => ((delegate* unmanaged<int>)Fn(PdfClient, "TerminateService"))();
}

/// <summary>
/// The PDF client jobs through the exports, against the stand-in service that the client's own
/// code starts. tests/data/form.pdf: page 0 (612 x 792) holds "Order form", "left column" drawn
/// after "right column", and the fields name (text "Alice"), agree (check box), color (radios red,
/// green, blue), city (combo PAR of BER/PAR/ROM), fruits (multi-select list) and approval
/// (signature); page 1 holds "Terms page".
/// </summary>
public unsafe class PdfClientTests : IClassFixture<PdfServiceFixture>
{
    /// <summary>The StructuredTextAppearance layout as a host declares it.</summary>
    [StructLayout(LayoutKind.Sequential)]
    struct Appearance
    {
        /// <summary>
        /// Field order and types must match the native struct, since Read&lt;Appearance&gt; copies
        /// it from the returned pointer. The tests compare the RGB components where IsGray is 0 and
        /// Gray where it is 1.
        /// </summary>
        public int Font, FontSize;
        public double Red, Green, Blue, Gray;
        public int IsGray;
    }

    const int Helvetica = 7;

    static nint P(string name) => ((delegate* unmanaged<nint>)Fn(PdfClient, name))();
    static nint P(string name, nint a) => ((delegate* unmanaged<nint, nint>)Fn(PdfClient, name))(a);
    static int I(string name) => ((delegate* unmanaged<int>)Fn(PdfClient, name))();
    static int I(string name, nint a) => ((delegate* unmanaged<nint, int>)Fn(PdfClient, name))(a);
    static int I(string name, nint a, nint b) => ((delegate* unmanaged<nint, nint, int>)Fn(PdfClient, name))(a, b);
    static int N(string name, nint a, int b) => ((delegate* unmanaged<nint, int, int>)Fn(PdfClient, name))(a, b);
    /// <summary>
    /// Returns the error code the Common library records for the last failed call; the tests read
    /// it right after an export returned a null pointer.
    /// </summary>
    static int LastError => ((delegate* unmanaged<int>)Fn(Common, "GetLastQuamebexError"))();

    /// <summary>
    /// Fails the test at once unless LoadPdf returns 0, so no test runs against a document that did
    /// not load.
    /// </summary>
    static void Load() => Assert.Equal(0, I("LoadPdf", Lp(Data("form.pdf"))));

    static nint[] Pointers(nint array)
    {
        Assert.NotEqual(0, array);
        // The first pointer slot holds the count n and slots 1 to n hold the items. With a count
        // of 3 in a 64-bit process, the items are read at byte offsets 8, 16 and 24. A null array
        // fails the assertion above instead of being dereferenced.
        return Enumerable.Range(1, (int)Marshal.ReadIntPtr(array)).Select(i => Marshal.ReadIntPtr(array, i * IntPtr.Size)).ToArray();
    }

    static string?[] Strings(nint array) => Pointers(array).Select(Str).ToArray();

    static T Read<T>(nint p) where T : struct
    {
        // Asserting non-null first turns a missing result into a test failure rather than an
        // access violation in PtrToStructure.
        Assert.NotEqual(0, p);
        return Marshal.PtrToStructure<T>(p);
    }

    /// <summary>A length-prefixed array of UTF-8 strings, the count in the first pointer slot.</summary>
    static nint StringArray(params string[] strings)
    {
        // One extra slot holds the count, so two strings take three slots. SetRadioButtonSelection
        // and SetChoiceFieldSelection take this count-prefixed layout, unlike the plain pointer
        // array plus length that the N variants take.
        var array = Marshal.AllocHGlobal((strings.Length + 1) * IntPtr.Size);
        Marshal.WriteIntPtr(array, strings.Length);
        for (var i = 0; i < strings.Length; i++)
            Marshal.WriteIntPtr(array, (i + 1) * IntPtr.Size, Utf8(strings[i]));
        return array;
    }

    /// <summary>
    /// Maps each field's name to its handle. ToDictionary throws on a repeated name, so the
    /// document must not list two fields under one name. Tests call this again after a change so
    /// the check uses a freshly listed handle.
    /// </summary>
    static Dictionary<string, nint> Fields() =>
        Pointers(P("GetAcroFormFields")).ToDictionary(f => Str(P("GetFieldName", f))!);

    /// <summary>
    /// Encodes a solid-colour PNG so that its colour can be found again in a rendered page or
    /// signature appearance.
    /// </summary>
    static byte[] Png(SKColor color, int width = 60, int height = 30)
    {
        using var bitmap = new SKBitmap(width, height);
        bitmap.Erase(color);
        return SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Png, 100).ToArray();
    }

    /// <summary>
    /// At 72 dpi one PDF point becomes one pixel and RenderPageAsPng is used; any other dpi goes
    /// through RenderPageWithDpiAsPng.
    /// </summary>
    static SKBitmap Render(int page, int dpi = 72) => SKBitmap.Decode(FromLp(
        dpi == 72 ? P("RenderPageAsPng", page) : ((delegate* unmanaged<int, int, nint>)Fn(PdfClient, "RenderPageWithDpiAsPng"))(page, dpi)));

    /// <summary>The host's part of signing a field: a CMS over the content digest, made by the crypto exports.</summary>
    static nint SignedCmsOf(byte[] digest)
    {
        // The steps must run in this order. The signed attributes wrap the content digest, their
        // SHA-256 hash is what the certificate's key signs, and the CMS is built from the
        // certificate, the same attribute set and that signature. The signature therefore covers
        // the attributes rather than the digest directly.
        var cert = ((delegate* unmanaged<nint, nint, nint>)Fn(Crypto, "GetX509CertificateFromPkcs12AndPassword"))(Lp(Data("signer.p12")), Utf8("test"));
        var attrs = ((delegate* unmanaged<nint, nint>)Fn(Crypto, "GetSignedAttributesOf"))(Lp(digest));
        var toSign = ((delegate* unmanaged<nint, nint>)Fn(Crypto, "GetSignedAttributesMessageDigestSha256"))(attrs);
        var rsaSignature = ((delegate* unmanaged<nint, nint, nint>)Fn(Crypto, "GetX509CertificateSignedHashSha256"))(cert, toSign);
        return ((delegate* unmanaged<nint, nint, nint, nint>)Fn(Crypto, "GetSignedCmsSha256"))(cert, attrs, rsaSignature);
    }

    /// <summary>
    /// Fills a Position in unmanaged memory for exports that take one. Rows run down from the page
    /// top and columns run across, in points, as DrawsAnImageAtAPosition shows.
    /// </summary>
    static nint PositionOf(double row0, double column0, double row1, double column1, int page)
    {
        var position = Marshal.AllocHGlobal(Marshal.SizeOf<Position>());
        Marshal.StructureToPtr(new Position { Row0 = row0, Column0 = column0, Row1 = row1, Column1 = column1, PageNumber = page }, position, false);
        return position;
    }

    [Fact]
    public void LoadsCountsMeasuresDownloadsAndRestartsTheService()
    {
        Load();
        Assert.Equal(2, I("GetNumberOfPages"));
        // Each page comes back as a Position spanning the whole page, rows 0 to 792 and columns 0
        // to 612, so Row1 equals the height and Column1 the width.
        var pages = Pointers(P("GetPageDimensions")).Select(Read<Position>).ToArray();
        Assert.Equal([0, 1], pages.Select(p => p.PageNumber));
        Assert.All(pages, p => Assert.Equal((0.0, 0.0, 792.0, 612.0, 612.0, 792.0), (p.Row0, p.Column0, p.Row1, p.Column1, p.PageWidth, p.PageHeight)));

        var download = P("DownloadPdf");
        // A downloaded document starts with the %PDF header, and the returned pointer must be
        // registered in MemoryTree.
        Assert.Equal("%PDF"u8.ToArray(), FromLp(download)[..4]);
        Assert.True(MemoryTree.FindAdressableNode(download).IsSome);

        // After TerminateService nothing accepts connections on port 50051, the port the client's
        // service is expected on. The next Load must bring the service back and find both pages
        // again.
        Assert.Equal(0, I("TerminateService"));
        Assert.Throws<SocketException>(() => new TcpClient().Connect(IPAddress.Loopback, 50051));
        Load();
        Assert.Equal(2, I("GetNumberOfPages"));
    }

    [Fact]
    public void RendersAPageAsPngAt72AndAtAGivenDpi()
    {
        Load();
        using var page = Render(0);
        Assert.Equal((612, 792), (page.Width, page.Height));
        // 144 dpi doubles both sides: 612 × 2 = 1224 wide and 792 × 2 = 1584 high.
        using var sharp = Render(1, 144);
        Assert.Equal((1224, 1584), (sharp.Width, sharp.Height));
    }

    [Fact]
    public void FindsAndExtractsText()
    {
        Load();
        // The search matches "Order form" despite the different case. The ranges allow for font
        // metrics, with rows counted from the page top so the title lies between rows 35 and 52.
        var hit = Read<Position>(Pointers(P("FindText", Utf8("ORDER FORM")))[0]);
        Assert.Equal((0, 612.0, 792.0), (hit.PageNumber, hit.PageWidth, hit.PageHeight));
        Assert.InRange(hit.Column0, 71, 73);
        Assert.InRange(hit.Row0, 35, 52);
        Assert.InRange(hit.Column1, 130, 160);

        // Passing 0 instead of an args handle extracts with default settings: every page, in
        // drawing order, which puts "right column" before "left column".
        var all = P("ExtractText", 0);
        Assert.Equal(0, I("GetTextInvalid", all));
        var text = Str(P("GetTextAll", all))!;
        Assert.True(text.IndexOf("right column") < text.IndexOf("left column"));
        var pages = Strings(P("GetTextPages", all));
        Assert.Equal(2, pages.Length);
        Assert.Contains("Order form", pages[0]);
        Assert.Contains("Terms page", pages[1]);

        // A start and end of 0 limit extraction to page 0. Sorting by position reorders the text
        // into reading order, left column first. Each setter reports 1 on success.
        var args = P("GetTextArgsDefault");
        Assert.Equal(1, N("SetTextArgsStart", args, 0));
        Assert.Equal(1, N("SetTextArgsEnd", args, 0));
        Assert.Equal(1, I("SetTextArgsSortByPosition", args));
        var first = Str(P("GetTextAll", P("ExtractText", args)))!;
        Assert.DoesNotContain("Terms page", first);
        Assert.True(first.IndexOf("left column") < first.IndexOf("right column"));
    }

    [Fact]
    public void ListsFieldsWithNameTypeKindPositionAndReadOnly()
    {
        Load();
        var fields = Fields();
        // Fields are compared in document order. The type strings are the PDF field types: Tx for
        // text, Btn for button, Ch for choice and Sig for signature.
        Assert.Equal(["name", "agree", "color", "city", "fruits", "approval"], fields.Keys);
        Assert.Equal(["Tx", "Btn", "Btn", "Ch", "Ch", "Sig"], fields.Values.Select(f => Str(P("GetFieldType", f))));

        // Each kind query returns 1 or 0 from the export named GetFieldIs plus the kind. A check
        // box is a button field but neither a radio button nor a push button, and a combo box is a
        // choice field but not a list box.
        int Is(string kind, string field) => I("GetFieldIs" + kind, fields[field]);
        Assert.Equal((1, 1, 0, 0), (Is("ButtonField", "agree"), Is("CheckBox", "agree"), Is("RadioButton", "agree"), Is("PushButton", "agree")));
        Assert.Equal((1, 1, 0), (Is("ButtonField", "color"), Is("RadioButton", "color"), Is("CheckBox", "color")));
        Assert.Equal((1, 1, 0), (Is("ChoiceField", "city"), Is("ComboBox", "city"), Is("ListBox", "city")));
        Assert.Equal((1, 1, 0), (Is("ChoiceField", "fruits"), Is("ListBox", "fruits"), Is("ComboBox", "fruits")));
        Assert.Equal((1, 0), (Is("TextField", "name"), Is("ChoiceField", "name")));
        Assert.Equal((1, 0), (Is("SignatureField", "approval"), Is("TextField", "approval")));

        var position = Read<Position>(P("GetFieldPosition", fields["name"]));
        // The name field spans rows 172 to 192 and columns 72 to 272 of page 0, which makes it 20
        // points high and 200 wide.
        Assert.Equal((172.0, 72.0, 192.0, 272.0, 0), (position.Row0, position.Column0, position.Row1, position.Column1, position.PageNumber));

        Assert.Equal(0, I("GetFieldIsReadOnly", fields["name"]));
        // The setter returns 0 for success while the query returns 1 for true, and the change is
        // checked on a newly listed handle.
        Assert.Equal(0, N("SetFieldReadOnly", fields["name"], 1));
        Assert.Equal(1, I("GetFieldIsReadOnly", Fields()["name"]));
    }

    [Fact]
    public void ChecksTheBoxAndSelectsRadios()
    {
        Load();
        var fields = Fields();
        Assert.Equal(0, I("GetCheckBoxIsChecked", fields["agree"]));
        Assert.Equal(0, N("SetCheckBoxIsChecked", fields["agree"], 1));
        Assert.Equal(1, I("GetCheckBoxIsChecked", Fields()["agree"]));

        var color = fields["color"];
        Assert.Equal(["red", "green", "blue"], Strings(P("GetRadioButtonChoices", color)));
        Assert.Equal(["green"], Strings(P("GetRadioButtonSelection", color)));
        Assert.Equal(0, I("GetRadioButtonIsOff", color));
        // Each radio widget has its own position, and the three buttons start 40 points apart, at
        // columns 72, 112 and 152.
        Assert.Equal([72.0, 112.0, 152.0], Pointers(P("GetRadioButtonPositions", color)).Select(p => Read<Position>(p).Column0));

        // SetRadioButtonSelection takes the count-prefixed array from StringArray, while
        // SetRadioButtonSelectionN below takes a plain array of string pointers and its length.
        Assert.Equal(0, I("SetRadioButtonSelection", color, StringArray("blue")));
        Assert.Equal(["blue"], Strings(P("GetRadioButtonSelection", Fields()["color"])));
        var red = Marshal.AllocHGlobal(IntPtr.Size);
        Marshal.WriteIntPtr(red, Utf8("red"));
        Assert.Equal(0, ((delegate* unmanaged<nint, nint, int, int>)Fn(PdfClient, "SetRadioButtonSelectionN"))(color, red, 1));
        Assert.Equal(["red"], Strings(P("GetRadioButtonSelection", Fields()["color"])));
        // A null array with length 0 clears the selection, after which the group reports being
        // off.
        Assert.Equal(0, ((delegate* unmanaged<nint, nint, int, int>)Fn(PdfClient, "SetRadioButtonSelectionN"))(color, 0, 0));
        Assert.Equal(1, I("GetRadioButtonIsOff", Fields()["color"]));
    }

    [Fact]
    public void ReadsAndSetsChoiceAndTextFields()
    {
        Load();
        var fields = Fields();
        var city = fields["city"];
        Assert.Equal(["BER", "PAR", "ROM"], Strings(P("GetChoiceFieldChoices", city)));
        Assert.Equal(["Berlin", "Paris", "Rome"], Strings(P("GetChoiceFieldDisplayValues", city)));
        Assert.Equal(["PAR"], Strings(P("GetChoiceFieldSelection", city)));
        // The combo box is sorted but is not multi-select, does not disable spell checking and
        // does not commit on change. Its choices are export values, and its display values are the
        // names shown.
        Assert.Equal((1, 0, 0, 0), (I("GetChoiceFieldIsSort", city), I("GetChoiceFieldIsMultiSelect", city),
            I("GetChoiceFieldDoNotSpellCheck", city), I("GetChoiceFieldIsCommitOnSetChange", city)));
        var cityLook = Read<Appearance>(P("GetChoiceFieldTextAppearance", city));
        // The city text is Helvetica at 10 points, in pure red RGB.
        Assert.Equal((Helvetica, 10, 1.0, 0.0, 0.0, 0), (cityLook.Font, cityLook.FontSize, cityLook.Red, cityLook.Green, cityLook.Blue, cityLook.IsGray));
        Assert.Equal(0, I("SetChoiceFieldSelection", city, StringArray("ROM")));
        Assert.Equal(["ROM"], Strings(P("GetChoiceFieldSelection", Fields()["city"])));

        var fruits = fields["fruits"];
        Assert.Equal(1, I("GetChoiceFieldIsMultiSelect", fruits));
        Assert.Equal(["Apple", "Cherry"], Strings(P("GetChoiceFieldSelection", fruits)));
        var banana = Marshal.AllocHGlobal(IntPtr.Size);
        Marshal.WriteIntPtr(banana, Utf8("Banana"));
        // Selecting one value through the N variant replaces both earlier selections of the
        // multi-select list instead of adding to them.
        Assert.Equal(0, ((delegate* unmanaged<nint, nint, int, int>)Fn(PdfClient, "SetChoiceFieldSelectionN"))(fruits, banana, 1));
        Assert.Equal(["Banana"], Strings(P("GetChoiceFieldSelection", Fields()["fruits"])));
        var fruitsLook = Read<Appearance>(P("GetChoiceFieldTextAppearance", fruits));
        // The list uses a 9-point font in 50% gray, so IsGray is 1 and Gray carries the colour.
        Assert.Equal((9, 0.5, 1), (fruitsLook.FontSize, fruitsLook.Gray, fruitsLook.IsGray));

        var name = fields["name"];
        Assert.Equal("Alice", Str(P("GetTextFieldText", name)));
        // The text field allows at most 20 characters, and spell checking is its only flag that is
        // set.
        Assert.Equal(20, I("GetTextFieldMaxLen", name));
        Assert.Equal((1, 0, 0, 0, 0), (I("GetTextFieldDoNotSpellCheck", name), I("GetTextFieldDoNotScroll", name),
            I("GetTextFieldIsFileSelect", name), I("GetTextFieldIsMultiLine", name), I("GetTextFieldIsPassword", name)));
        var nameLook = Read<Appearance>(P("GetTextFieldTextAppearance", name));
        Assert.Equal((Helvetica, 12, 0.0, 1.0, 0), (nameLook.Font, nameLook.FontSize, nameLook.Red, nameLook.Blue, nameLook.IsGray));
        Assert.Equal(0, I("SetTextFieldText", name, Utf8("Bob")));
        Assert.Equal("Bob", Str(P("GetTextFieldText", Fields()["name"])));
        // Writing the value the field already holds still succeeds.
        Assert.Equal(0, I("SetTextFieldText", Fields()["name"], Utf8("Bob")));
    }

    [Fact]
    public void AddsPreparesSignsAndReadsBackASignature()
    {
        Load();
        // Adds a signature field "signer" on page 0 at rows 600 to 700 and columns 300 to 500,
        // then finds it among the listed fields.
        Assert.Equal(0, ((delegate* unmanaged<nint, double, double, double, double, int, int>)Fn(PdfClient, "AddSignatureField"))(
            Utf8("signer"), 600, 300, 700, 500, 0));
        var field = Fields()["signer"];
        Assert.Equal(1, I("GetFieldIsSignatureField", field));
        // The name, reason, location and contact given here are written into the signature and
        // must read back unchanged after signing.
        var info = ((delegate* unmanaged<nint, nint, nint, nint, nint>)Fn(PdfClient, "GetSignatureInfoOf"))(
            Utf8("Ann Signer"), Utf8("Approval"), Utf8("Berlin"), Utf8("ann@example.org"));
        // Preparing sets up the signature with a blue PNG as its appearance. Only after this step
        // does the field yield a content digest, 32 bytes long as a SHA-256 value is.
        Assert.Equal(0, ((delegate* unmanaged<nint, nint, nint, int, int>)Fn(PdfClient, "PrepareSignatureSha256"))(
            field, info, Lp(Png(SKColors.Blue)), 9472));
        var digest = FromLp(P("GetSignatureFieldContentDigest", field));
        Assert.Equal(32, digest.Length);

        var cms = SignedCmsOf(digest);
        // Setting the CMS made by the host completes the signature, and the field is then listed
        // again so its signature can be read.
        Assert.Equal(0, I("SetSignatureFieldSignedCms", field, cms));

        var signed = Fields()["signer"];
        var signature = P("GetSignatureFieldSignature", signed);
        Assert.Equal(1, ((delegate* unmanaged<nint, int>)Fn(Crypto, "GetSignatureIsValid"))(signature));
        // The crypto exports must accept the signature and report the same content digest that the
        // host signed.
        Assert.Equal(digest, FromLp(((delegate* unmanaged<nint, nint>)Fn(Crypto, "GetSignatureContentDigest"))(signature)));

        var readInfo = P("GetSignatureFieldSignatureInfo", signed);
        Assert.Equal(["Ann Signer", "Approval", "Berlin", "ann@example.org"],
            new[] { "Name", "Reason", "Location", "ContactInfo" }.Select(x => Str(P("GetSignatureInfo" + x, readInfo))));
        var time = ((delegate* unmanaged<nint, long>)Fn(PdfClient, "GetSignatureInfoTime"))(readInfo);
        // The signing time is in Unix milliseconds and must lie at most ten minutes (600000 ms)
        // before now. A time in the future gives a negative difference and fails.
        Assert.InRange(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() - time, 0, 600_000);
    }

    [Fact]
    public void DrawsAnImageAtAPosition()
    {
        Load();
        // Draws a red PNG on page 1 at rows 700 to 750 and columns 400 to 500. Rendered at 72 dpi,
        // pixel (450, 725) lies inside that box and (450, 690) lies ten points above it.
        Assert.Equal(0, I("DrawImage", PositionOf(700, 400, 750, 500, 1), Lp(Png(SKColors.Red))));
        using var page = Render(1);
        Assert.Equal(SKColors.Red, page.GetPixel(450, 725));
        Assert.Equal(SKColors.White, page.GetPixel(450, 690));
    }

    [Fact]
    public void PrintsThroughThePrintService()
    {
        Load();
        var printer = Directory.CreateTempSubdirectory().FullName;
        // The print jobs are expected to appear as files in the folder named by PDF_PRINT_DIR,
        // which is set before the first print.
        Environment.SetEnvironmentVariable("PDF_PRINT_DIR", printer);
        var given = Path.Combine(Directory.CreateTempSubdirectory().FullName, "given.pdf");
        File.WriteAllBytes(given, Data("form.pdf"));
        string[] Printed() => Directory.GetFiles(printer).Select(Path.GetFileName).ToArray()!;

        // A null path prints the loaded document, giving one file; a given path prints that file
        // under its own name.
        Assert.Equal(0, I("Print", 0));
        Assert.Single(Printed());
        Assert.Equal(0, I("Print", Utf8(given)));
        Assert.Contains("given.pdf", Printed());

        var args = P("GetPrintArgsDefault");
        // Default args print once more, for three files. given.pdf is then removed, so the last
        // job must write it again through the "Print folder" service, with no dialog and the given
        // document path.
        Assert.Equal(0, I("PrintWithArgs", args));
        Assert.Equal(3, Printed().Length);
        File.Delete(Path.Combine(printer, "given.pdf"));
        Assert.Equal(1, I("SetPrintArgsWithoutDialog", args));
        Assert.Equal(1, I("SetPrintArgsDocPath", args, Utf8(given)));
        Assert.Equal(1, I("SetPrintArgsPrintService", args, Utf8("Print folder")));
        Assert.Equal(0, I("PrintWithArgs", args));
        Assert.Contains("given.pdf", Printed());
    }

    [Fact]
    public void HandlesOfNoFieldOrOfAnotherKindAreRefused()
    {
        Load();
        var fields = Fields();
        // A number that is no field handle yields a null name with last error -1, and -2 from the
        // check-box query. A real field of the wrong kind is refused with -2 or -1 depending on
        // the export, and a radio query on a check box gives null.
        Assert.Equal(0, P("GetFieldName", 12345));
        Assert.Equal(-1, LastError);
        Assert.Equal(-2, I("GetCheckBoxIsChecked", 12345));
        Assert.Equal(-2, N("SetCheckBoxIsChecked", fields["name"], 1));
        Assert.Equal(-2, I("GetTextFieldMaxLen", fields["city"]));
        Assert.Equal(-1, I("GetChoiceFieldIsSort", fields["name"]));
        Assert.Equal(0, P("GetRadioButtonChoices", fields["agree"]));
        // Preparing a text field as a signature is refused with -1, even when it is given a
        // signature info read from another field.
        Assert.Equal(-1, ((delegate* unmanaged<nint, nint, nint, int, int>)Fn(PdfClient, "PrepareSignatureSha256"))(
            fields["name"], P("GetSignatureFieldSignatureInfo", fields["approval"]), Lp(Png(SKColors.Blue)), 9472));
    }

    [Fact]
    public void FailuresOfTheServiceOrTheInputBecomeErrorResults()
    {
        Load();
        // A failed load leaves the earlier document in place, still with two pages.
        Assert.Equal(-1, I("LoadPdf", Lp("not a PDF"u8.ToArray())));
        Assert.Equal(2, I("GetNumberOfPages"));
        // Pages are numbered from 0, so page 2 of a two-page document is out of range and yields
        // null.
        Assert.Equal(0, P("RenderPageAsPng", 2));
        Assert.Equal(-1, LastError);
        Assert.Equal(0, P("FindText", Utf8("not in the document")));
        Assert.Equal(0, P("GetSignatureFieldSignature", Fields()["approval"]));
        // Three bytes are not an image and page 9 does not exist, so both calls return -1.
        Assert.Equal(-1, I("DrawImage", PositionOf(0, 0, 10, 10, 0), Lp([1, 2, 3])));
        Assert.Equal(-1, ((delegate* unmanaged<nint, double, double, double, double, int, int>)Fn(PdfClient, "AddSignatureField"))(
            Utf8("nowhere"), 0, 0, 10, 10, 9));

        Environment.SetEnvironmentVariable("PDF_PRINT_DIR", Directory.CreateTempSubdirectory().FullName);
        var args = P("GetPrintArgsDefault");
        // The setter accepts any service name; the failure only shows when printing.
        Assert.Equal(1, I("SetPrintArgsPrintService", args, Utf8("No such printer")));
        Assert.NotEqual(0, I("PrintWithArgs", args));

        // The service ends while the client still holds it.
        foreach (var java in System.Diagnostics.Process.GetProcessesByName("java").Where(p => StartedHere(p.Id)))
            java.Kill();
        // With the java service killed, the client reports -2 on load and null on extraction.
        // TerminateService is then called with its result ignored, before Load starts over.
        Assert.Equal(-2, I("LoadPdf", Lp(Data("form.pdf"))));
        Assert.Equal(0, P("ExtractText", 0));
        I("TerminateService");
        Load();
    }

    /// <summary>
    /// Walks up the parent chain through /proc/&lt;pid&gt;/stat. The text after the last ')' begins
    /// " S ppid", so splitting on spaces gives "", the state and the parent pid, and index 2 is the
    /// parent. The walk returns true on reaching this test process and false at pid 1 or below, so
    /// only java processes started by this run are killed.
    /// </summary>
    static bool StartedHere(int pid) =>
        pid > 1 && (pid == Environment.ProcessId || StartedHere(int.Parse(File.ReadAllText($"/proc/{pid}/stat").Split(')')[^1].Split(' ')[2])));

    [Fact]
    public void WithoutADocumentDownloadAndPrintGiveErrorResults()
    {
        // Ending the service first leaves no document loaded, so the download and both print calls
        // fail with -1.
        Assert.Equal(0, I("TerminateService"));
        Environment.SetEnvironmentVariable("PDF_PRINT_DIR", Directory.CreateTempSubdirectory().FullName);
        Assert.Equal(0, P("DownloadPdf"));
        Assert.Equal(-1, LastError);
        Assert.Equal(-1, I("Print", 0));
        Assert.Equal(-1, I("PrintWithArgs", P("GetPrintArgsDefault")));
        Assert.Equal(-1, LastError);
    }

    /// <summary>
    /// The start info that the client runs, with the service jar reached through a folder whose name
    /// holds a space: java must get the whole path and the service must come up.
    /// </summary>
    [Fact]
    public void TheServiceStartsFromAFolderWithASpace()
    {
        const int port = 50052;
        // Get returns an option, and a missing start info for port 50052 ends the test with an
        // exception. Using a port other than 50051 keeps this process apart from the client's
        // service.
        var info = Quamebex.PdfService.Jar.StartInfo.Get(port, 30).IfNone(() => throw new InvalidOperationException());
        // Single requires exactly one service jar in the output folder.
        var jar = Directory.GetFiles(AppContext.BaseDirectory, "pdfService-*-jar-with-dependencies.jar").Single();
        var folder = Directory.CreateDirectory(Path.Combine(Directory.CreateTempSubdirectory().FullName, "pdf service"));
        Assert.Contains(jar, info.Arguments);
        // A symbolic link inside "pdf service" points to the real jar, and the link's path
        // replaces the jar's path in the arguments, so java starts with a path that holds a space.
        info.Arguments = info.Arguments.Replace(jar, File.CreateSymbolicLink(Path.Combine(folder.FullName, Path.GetFileName(jar)), jar).FullName);
        using var service = System.Diagnostics.Process.Start(info)!;
        try
        {
            // Tries to connect every 200 ms for up to 30 seconds and stops early if java exits.
            // The first accepted connection passes the test, and the finally block kills the
            // process tree either way.
            var deadline = DateTime.Now.AddSeconds(30);
            while (!service.HasExited && DateTime.Now < deadline)
                try { new TcpClient().Connect(IPAddress.Loopback, port); return; } catch (SocketException) { Thread.Sleep(200); }
            Assert.Fail("The service did not come up.");
        }
        finally { service.Kill(true); }
    }

    [Fact]
    public void NegativeTextPagesCountFromTheLastPage()
    {
        Load();
        var args = P("GetTextArgsDefault");
        // A start of -1 counts from the end, so only the last page, page 1, is extracted.
        Assert.Equal(1, N("SetTextArgsStart", args, -1));
        var pages = Strings(P("GetTextPages", P("ExtractText", args)));
        Assert.Contains("Terms page", Assert.Single(pages));
    }
}
