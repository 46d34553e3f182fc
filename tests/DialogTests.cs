using System.Runtime.InteropServices;
using Sig.DeviceAPI;
using Sig.Wrapper.Common;
using SkiaSharp;
using static SigSignAPI.Wrapper.Tests.Native;

namespace SigSignAPI.Wrapper.Tests;

/// <summary>
/// The dialog jobs through the SignAPI wrapper's Dialog* exports: the dialog shows tests/data/form.pdf
/// on the simulated pad, whose pen the tests move as a person would, and the host learns of the
/// dialog's buttons from the event queue. Where the dialog draws things on the 800 x 480 pad: the
/// page 800 px wide (800/612 px a point) above an 80 px toolbar; its buttons 70 px wide at x 5, 80,
/// 155, 230 (custom buttons, save, start signing), Up at 650 and Down at 725; a text field's
/// keyboard over the lowest third, in rows of 40 px; a choice's pop-up list at (200, 81), its
/// close button top right, its entries in rows of 19 px below a 32 px header.
/// </summary>
public unsafe class DialogTests : IClassFixture<PdfServiceFixture>
{
    static int I(string name) => ((delegate* unmanaged<int>)Fn(SignAPI, name))();
    static int I(string name, int a) => ((delegate* unmanaged<int, int>)Fn(SignAPI, name))(a);
    static int I(string name, string a) => ((delegate* unmanaged<nint, int>)Fn(SignAPI, name))(Utf8(a));
    static nint P(string name) => ((delegate* unmanaged<nint>)Fn(SignAPI, name))();
    static nint P(string type, string name, nint a) => Native.P(type, name, a);
    static int LastError => ((delegate* unmanaged<int>)Fn(Common, "GetLastQuamebexError"))();

    static int Load(byte[] pdf) => ((delegate* unmanaged<nint, int>)Fn(PdfClient, "LoadPdf"))(Lp(pdf));
    static int Create(int page) => I("DialogCreate", page);
    static void CreateWithSave(int page)
    {
        Assert.Equal(0, I("DialogSetEnableSaveButton", 1));
        Assert.Equal(0, Create(page));
    }

    static int StartSignature(int scrollToSignature) =>
        ((delegate* unmanaged<nint, int, int>)Fn(SignAPI, "DialogStartSignature"))(0, scrollToSignature);
    static string? Save(string path) => Str(((delegate* unmanaged<nint, nint>)Fn(SignAPI, "DialogSave"))(Utf8(path)));
    static int AddKeyboard(string name, string row1, string row2, string row3, string row4) =>
        ((delegate* unmanaged<nint, nint, nint, nint, nint, int>)Fn(SignAPI, "DialogAddKeyboard"))(
            Utf8(name), Utf8(row1), Utf8(row2), Utf8(row3), Utf8(row4));
    static int AddCustomButton(string name, string image, int number) =>
        ((delegate* unmanaged<nint, nint, nint, nint, int, int>)Fn(SignAPI, "DialogAddCustomButton"))(
            Utf8(name), Utf8(image), Utf8(image), Utf8(image), number);
    static int MessageBox(string heading, string message, string labels) =>
        ((delegate* unmanaged<nint, nint, nint, int>)Fn(SignAPI, "DialogMessageBox"))(Utf8(heading), Utf8(message), Utf8(labels));

    static string[] Strings(nint array) => PtrArrayMarshal.GetPointers(array).Select(p => Str(p)!).ToArray();

    static int Field(string name, string export) => ((delegate* unmanaged<nint, int>)Fn(PdfClient, export))(Fields()[name]);

    static void Tap(int x, int y) => SimulatedPad.Tap(x, y);

    static readonly List<string> events = new();

    /// <summary>Takes what the host's event queue holds.</summary>
    static void Read()
    {
        var queue = ((delegate* unmanaged<nint>)Fn(SignAPI, "GetEventQueue"))();
        events.AddRange(Marshal.PtrToStringAnsi(queue)!.Split(',', StringSplitOptions.RemoveEmptyEntries));
        Marshal.FreeHGlobal(queue);
    }

    /// <summary>Reads the host's event queue until so many events hold the text; the events read so far.</summary>
    static List<string> Seen(string text, int count = 1)
    {
        for (var i = 0; i < 400 && events.Count(e => e.Contains(text)) < count; i++)
        {
            Read();
            Thread.Sleep(50);
        }
        Assert.True(events.Count(e => e.Contains(text)) >= count, text);
        return events;
    }

    /// <summary>form.pdf loaded, the pad and the dialog set as the tests take them, no events pending.</summary>
    static void Fresh()
    {
        Assert.Equal(0, Load(Data("form.pdf")));
        Assert.Equal(0, ((delegate* unmanaged<int, int>)Fn(Device, "SetSignFinishedIsEnabled"))(1));
        foreach (var margin in new[] { "Left", "Right", "Top", "Bottom" })
            Assert.Equal(0, I($"DialogSet{margin}Margin", 0));
        Assert.Equal(0, I("DialogSetScrollValue", 200));
        Assert.Equal(0, I("DialogSetDefaultTextCapture", 0));
        Assert.Equal(0, I("DialogSetDefaultKeyboard", "Deutsch"));
        Assert.Equal(0, I("DialogSetEnableSaveButton", 0));
        Assert.Equal(0, I("DialogSetEnableStartSignButton", 0));
        for (var button = 0; button < 4; button++)
            I("DialogDeleteCustomButton", button);
        Read();
        events.Clear();
    }

    [Fact]
    public void FillsTheFormOnThePadAndSignsIt()
    {
        Fresh();
        Assert.Equal(0, I("DialogSetEnableStartSignButton", 1));
        Assert.Equal(0, Create(1));
        Tap(760, 440);                                      // Down: 200 px further
        Tap(103, 94);                                       // agree
        Tap(207, 146);                                      // color: blue
        Tap(150, 37);                                       // name: the keyboard opens
        Tap(489, 420); Tap(620, 340); Tap(489, 420);        // b o b
        Tap(720, 460);                                      // Enter
        Tap(150, 195); Tap(380, 160); Tap(580, 97);         // city: Rome, close
        Tap(150, 270); Tap(380, 141); Tap(380, 122); Tap(580, 97); // fruits: Banana on, Apple off, close
        Tap(265, 440);                                      // start signing
        Seen("| Pdf | StartSignature | Button |");

        Assert.Equal(0, StartSignature(1));                 // the view scrolls to the signature field
        Tap(520, 190);                                      // approval: the pad's signer writes
        Seen("SignImageChanged");
        Tap(322, 328);                                      // Ok
        for (var i = 0; i < 300 && P(PdfClient, "GetSignatureFieldSignature", Fields()["approval"]) == 0; i++)
            Thread.Sleep(100);
        Assert.Equal(1, ((delegate* unmanaged<int>)Fn(Device, "GetSignFinishedIsEnabled"))()); // as before the capture

        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
        Assert.Equal(path, Save(path));
        Assert.Equal(0, Load(File.ReadAllBytes(path)));
        Assert.Equal("bob", Str(P(PdfClient, "GetTextFieldText", Fields()["name"])));
        Assert.Equal(1, Field("agree", "GetCheckBoxIsChecked"));
        Assert.Equal(["blue"], Strings(P(PdfClient, "GetRadioButtonSelection", Fields()["color"])));
        Assert.Equal(["ROM"], Strings(P(PdfClient, "GetChoiceFieldSelection", Fields()["city"])));
        Assert.Equal(["Banana", "Cherry"], Strings(P(PdfClient, "GetChoiceFieldSelection", Fields()["fruits"])).Order());
        Assert.Equal(1, Field("name", "GetFieldIsReadOnly"));
        var signature = P(PdfClient, "GetSignatureFieldSignature", Fields()["approval"]);
        Assert.Equal(1, ((delegate* unmanaged<nint, int>)Fn(Crypto, "GetSignatureIsValid"))(signature));
    }

    [Fact]
    public void CreateFailsWithoutADocumentAndTheHostGoesOn()
    {
        ((delegate* unmanaged<int>)Fn(PdfClient, "TerminateService"))();
        Assert.Equal(-1, Create(1));
        Assert.Equal(-1, LastError);
        Fresh();
        Assert.Equal(0, Create(1));
    }

    [Fact]
    public void CreateShowsTheAskedPageFromItsTop()
    {
        Fresh();
        CreateWithSave(2);
        Tap(265, 440);                                      // save
        Seen("| SaveDialog | Button | page 1");
        Tap(760, 440); Tap(265, 440);                       // Down, save
        Seen("| SaveDialog |", 2);
        Assert.Equal(0, Create(0));                         // below the first page: the first
        Tap(103, 294);                                      // agree, unscrolled
        Tap(265, 440);
        Seen("| SaveDialog | Button | page 0");
        Assert.Contains(events, e => e.Contains("| agree | CheckBox | page 0"));
    }

    [Fact]
    public void KeyboardsAreAddedChosenAndDeleted()
    {
        Fresh();
        Assert.Equal(0, I("DialogSetEnableSaveButton", 1)); // its event tells that the taps before are done
        Assert.Equal(["Deutsch", "DeutschGroß", "English", "EnglishCaps", "NumericNSymbolsKeyBoard"],
                     Strings(P("DialogGetAvailableDefaultKeyboards")));
        Assert.Equal(0, AddKeyboard("Pin", "1,2,3", "4,5,6", "7,8,9", "ABC,?123,Enter"));
        Assert.Equal(-1, AddKeyboard("Pin", "1", "2", "3", "4"));
        Assert.Equal(-1, AddKeyboard("English", "1", "2", "3", "4"));
        Assert.Equal(0, I("DialogSetDefaultKeyboard", "Pin"));
        Assert.Equal(0, I("DialogSetDefaultSymbolsAndNumbersKeyboard", "English"));
        Assert.Equal(0, I("DialogSetDefaultCapsKeyboard", "EnglishCaps"));
        Assert.Equal("Pin", Str(P("DialogGetDefaultKeyboard")));
        Assert.Equal("English", Str(P("DialogGetDefaultSymbolsAndNumbersKeyboard")));
        Assert.Equal("EnglishCaps", Str(P("DialogGetDefaultCapsKeyboard")));

        Assert.Equal(0, Create(1));
        Tap(150, 237);                                      // name: Pin opens
        Tap(133, 380);                                      // 4
        Tap(400, 460); Tap(40, 340);                        // ?123: English; q
        Tap(44, 420); Tap(40, 340);                         // ABC: EnglishCaps; Q
        Tap(733, 460);                                      // Enter
        Tap(265, 440);
        Seen("| SaveDialog |");
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
        Assert.Equal(path, Save(path));
        var again = Save(path);                             // a file of that name stays: one beside it
        Assert.Equal(Path.GetDirectoryName(path), Path.GetDirectoryName(again));
        Assert.NotEqual(path, again);
        Assert.Equal("4qQ", Str(P(PdfClient, "GetTextFieldText", Fields()["name"])));

        Assert.Equal(0, I("DialogDeleteKeyboard", "Pin"));
        Assert.Equal(-1, I("DialogDeleteKeyboard", "Pin"));
        Assert.Equal(-1, I("DialogDeleteKeyboard", "Deutsch"));
    }

    /// <summary>Taps the keys into the name field on page 1, then Enter and save; the text the PDF takes.</summary>
    static string? Typed(params (int x, int y)[] keys)
    {
        CreateWithSave(1);
        Tap(150, 237);                                      // name: the keyboard opens
        foreach (var (x, y) in keys) Tap(x, y);
        Tap(720, 460); Tap(265, 440);                       // Enter, save
        Seen("| SaveDialog |");
        Thread.Sleep(1000); Assert.Null(Save(null!));                           // writes the entries only
        return Str(P(PdfClient, "GetTextFieldText", Fields()["name"]));
    }

    [Fact]
    public void SpaceKeyTypesASpace()
    {
        Fresh();
        Assert.Equal("a b", Typed((36, 380), (400, 460), (489, 420)));   // a space b
    }

    [Fact]
    public void EnglishCapsSwitchKeyShowsTheSymbols()
    {
        Fresh();
        Assert.Equal(0, I("DialogSetDefaultCapsKeyboard", "EnglishCaps"));
        Assert.Equal(0, I("DialogSetDefaultSymbolsAndNumbersKeyboard", "NumericNSymbolsKeyBoard"));
        Assert.Equal("1", Typed((44, 420), (133, 460), (40, 340)));      // ABC, ?123, 1
    }

    [Fact]
    public void ARebuiltControllerSendsOneEventATap()
    {
        Fresh();
        CreateWithSave(1);
        ((delegate* unmanaged<int>)Fn(PdfClient, "TerminateService"))();
        Fresh();                                            // a new controller
        CreateWithSave(2);
        Tap(265, 440);
        Seen("| SaveDialog |");
        Thread.Sleep(500);
        Read();
        Assert.Single(events, e => e.Contains("| SaveDialog |"));
    }

    [Fact]
    public void ThePopUpTitleIsNoEntry()
    {
        Fresh();
        var city = Strings(P(PdfClient, "GetChoiceFieldSelection", Fields()["city"]));
        CreateWithSave(1);
        Tap(760, 440);                                      // Down
        Tap(150, 195); Tap(380, 97); Tap(580, 97);          // city: its pop-up's title, close
        Tap(265, 440);
        Seen("| SaveDialog |");
        Assert.Null(Save(null!));                           // the fields saved into the loaded document
        Assert.Equal(city, Strings(P(PdfClient, "GetChoiceFieldSelection", Fields()["city"])));
    }

    [Fact]
    public void ClearingAListIsSaved()
    {
        Fresh();
        CreateWithSave(1);
        Tap(760, 440);                                      // Down
        Tap(150, 270); Tap(380, 122); Tap(380, 160); Tap(580, 97); // fruits: Apple and Cherry off, close
        Tap(265, 440);
        Seen("| SaveDialog |");
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pdf");
        Assert.Equal(path, Save(path));
        Assert.Equal(0, Load(File.ReadAllBytes(path)));
        Assert.Equal(0, P(PdfClient, "GetChoiceFieldSelection", Fields()["fruits"]));  // no entries: no list
    }

    [Fact]
    public void CustomAndBuiltInButtonsShowOnTheToolbar()
    {
        Fresh();
        using var bitmap = new SKBitmap(70, 70);
        bitmap.Erase(SKColors.Orange);
        var image = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
        File.WriteAllBytes(image, bitmap.Encode(SKEncodedImageFormat.Png, 100).ToArray());
        Assert.Equal(0, AddCustomButton("Mine", image, 0));
        Assert.Equal(-1, AddCustomButton("Again", image, 0));              // the slot is taken
        Assert.Equal(-1, AddCustomButton("Lost", image + ".missing", 1));
        Assert.Equal(-1, AddCustomButton("Nowhere", image, 9));            // no such slot
        Assert.Equal(0, I("DialogSetEnableSaveButton", 1));
        Assert.Equal(0, I("DialogSetEnableStartSignButton", 1));
        Assert.Equal(1, I("DialogGetEnableSaveButton"));
        Assert.Equal(1, I("DialogGetEnableStartSignButton"));

        Assert.Equal(0, Create(1));
        Tap(40, 440); Tap(190, 440); Tap(265, 440);
        Assert.Equal(["Mine", "StartSignature", "SaveDialog"],
                     Seen("| SaveDialog |").Where(e => e.Contains("DialogEvent")).Select(e => e.Split(" | ")[3]));

        events.Clear();
        Assert.Equal(0, I("DialogDeleteCustomButton", 0));
        Assert.Equal(-1, I("DialogDeleteCustomButton", 9));
        Assert.Equal(0, I("DialogSetEnableSaveButton", 0));
        Assert.Equal(0, Create(1));
        Tap(40, 440); Tap(265, 440);                        // start signing has moved to the save button's place
        Assert.Equal(["StartSignature"],
                     Seen("| StartSignature |").Where(e => e.Contains("DialogEvent")).Select(e => e.Split(" | ")[3]));
    }

    [Fact]
    public void MessageBoxesTellWhichButtonWasPressed()
    {
        Fresh();
        Assert.Equal(0, Create(1));
        Assert.Equal(0, MessageBox("Note", "The form is complete.", "Ok"));
        Tap(400, 336);
        Seen("| MessageBoxScene | Ok | Button |");
        Assert.Equal(0, MessageBox("Keep?", "Do you want to keep the entries you made on the pad for the next signer?", "Yes,No"));
        Tap(498, 336);
        Seen("| MessageBoxScene | No | Button |");
        Assert.Equal(0, MessageBox("Next", "What now?", "Sign,Save,Cancel"));
        Tap(530, 336);
        Seen("| MessageBoxScene | Cancel | Button |");
        Assert.Equal(-1, MessageBox("Four", "A box has three buttons at most.", "a,b,c,d"));
    }

    [Fact]
    public void DisableFormFieldsLeavesOnlyTheSignatureFieldEditable()
    {
        Fresh();
        Assert.Equal(0, I("DialogDisableFormFields"));
        foreach (var name in new[] { "name", "agree", "color", "city", "fruits" })
            Assert.Equal(1, Field(name, "GetFieldIsReadOnly"));
        Assert.Equal(0, Field("approval", "GetFieldIsReadOnly"));
    }

    [Fact]
    public void SettingsAreKeptAndUsedByTheNextCreate()
    {
        Fresh();
        foreach (var (name, value) in new[] { ("LeftMargin", 0), ("RightMargin", 0), ("TopMargin", 100), ("BottomMargin", 0), ("ScrollValue", 200) })
        {
            Assert.Equal(0, I("DialogSet" + name, value));
            Assert.Equal(value, I("DialogGet" + name));
        }
        foreach (var (name, argb) in new[] { ("CheckBox", 0x7f102030), ("RadioButton", 0x7f203040), ("ScrollButtonBackground", 0x7f304050),
                                             ("ScrollButtonBackgroundPressed", 0x7f405060), ("ScrollButtonIcon", 0x7f506070),
                                             ("SignatureField", 0x7f607080), ("TextField", unchecked((int)0xff708090)) })
        {
            Assert.Equal(0, I($"DialogSet{name}Color", argb));
            Assert.Equal(argb, I($"DialogGet{name}Color"));
        }
        Assert.Equal(0, I("DialogSetDefaultTextCapture", 7));  // unknown: none
        Assert.Equal(2, I("DialogGetDefaultTextCapture"));
        Assert.Equal(0, I("DialogSetDefaultTextCapture", 1));
        Assert.Equal(1, I("DialogGetDefaultTextCapture"));

        Assert.Equal(0, Create(1));
        Tap(103, 215);                                      // agree, moved up by the top margin
        Tap(150, 150);                                      // name: handwriting, the pad's signer writes
        Seen("SignImageChanged");
        Tap(642, 328);                                      // Cancel
        Tap(760, 440);                                      // Down: 200 px
        Tap(103, 15);                                       // agree
        Seen("| agree | CheckBox |", 2);
        Assert.Equal(1, ((delegate* unmanaged<int>)Fn(Device, "GetSignFinishedIsEnabled"))());
    }
}
