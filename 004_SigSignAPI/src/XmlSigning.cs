/*
 * Runs a signing session described by an ESign model. In order, it signs the static signature
 * boxes, then the AcroForm signature fields named by the DigSig entries, then each placeholder
 * text occurrence that passes its page and occurrence filters. Every signature goes through a
 * Behaviour that places a signing rectangle on the pad display. Each of the three stages keeps an
 * index cursor that moves on the pad's Ok, Repeat, Next and Prev results, and all three share the
 * signed and skipped counters that OnXmlSigningUpdateEvent reports, with a fresh XML snapshot,
 * after each move. On a colour pad without AutoStartSig, a stage may first open a page viewer
 * whose zoom state lives in LastZoom and ZoomFactors. After a fully successful run, GetSignedXml
 * and GetXmlWithoutpdf can each be read once.
 */
#pragma warning disable CA1953 // Do not use 'Last()' ('[^a-zA-Z]last\s*\(\s*\)') or '[^a-zA-Z]LastOrDefault()' ('[^a-zA-Z]lastordefault\s*\(\s*\)') methods as the runtime will need to reverse the collection at a O(n) operations cost. Instead use 'Max()' ('max\s*\(')

namespace Sig.SignAPI;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using DocSign;
using Helper;
using LanguageExt;
using NLog;
using PdfClient;
using DeviceAPI;
using SkiaSharp;
using static LanguageExt.Prelude;
using static DeviceAPI.Helper.DisplayHelper;
using static Helper.ImageHelper;
using static Zoom.FactorFinder;
using static PdfClient.IClientEx;
using static Zoom.Factors;
using DocSignRectangle = DocSign.Rectangle;
using Error = DeviceAPI.Error;
using Font = System.Drawing.Font;
using Unit = LanguageExt.Unit;

internal partial class XmlSigning : Signing
{
    /// <summary>
    /// The model being worked on. The stages write Signed, Found, FeldPositionIndex,
    /// DisplacementTLIndex and SignedProtocol values back into it, so the XML built later reflects
    /// the session's progress.
    /// </summary>
    ESign eSign;
    /// <summary>
    /// Used here for the page count, the PDF download and page rendering.
    /// </summary>
    IClient client;
    IDriver driver;
    /// <summary>
    /// The new modifier hides an inherited member of the same name, so entries written here go to a
    /// logger named after this class.
    /// </summary>
    private static readonly new Logger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Waits for pad input using the default Behaviour and the current driver.
    /// </summary>
    WaitResult WaitForDefault() =>
        WaitFor(None, Some<IDriver>(Driver), Behaviour.GetDefault());

    /// <summary>
    /// Selects which ESign list IsSigned and IsMandatory read for the button bar.
    /// </summary>
    internal enum SignatureType
    {
        Static,
        DigSig,
        Placeholder
    }

    /// <summary>
    /// One PDF point is 1/72 inch, so this is also the points-per-inch factor in CentimeterToPoint
    /// and the base of the render dpi.
    /// </summary>
    internal const int defaultDpi = 72;
    const int renderDpi = 300;
    /// <summary>
    /// 300 / 72 is about 4.167. It turns page sizes in points into pixel sizes at 300 dpi for
    /// CalcSignatureRectangle and RecalculateZoomFactors(int).
    /// </summary>
    const double renderFactor = renderDpi / (double)defaultDpi;

    /// <summary>
    /// SignAsync resets these counters. A stage raises skippedSignatures on Next and lowers it when
    /// Prev lands back on an entry that stage had skipped.
    /// </summary>
    internal int skippedSignatures;
    internal int signedSignatures;
    /// <summary>
    /// Set only when the placeholder stage starts, from the filtered occurrence count. Until then,
    /// events report totals without any placeholders.
    /// </summary>
    internal int totalPlaceholderSignatures;

    /// <summary>
    /// The page shown by the viewer. ViewDocumentAsync resets it to 0, and SetZoomFactors reads it.
    /// </summary>
    int pageNumber;

    /// <summary>
    /// Passed to Zoom.FactorFinder.Calculate as the count of zoom steps between its fixed levels.
    /// </summary>
    const int NumberOfIntermediateLevels = 2;

    internal XmlSigning(IDriver driver, IClient client, ESign eSign)
        : base(driver, client)
    {
        this.eSign = eSign;
        this.client = client;
        this.driver = driver;
    }

    /// <summary>
    /// Chains the three stages. Each must yield Some(true) before the next one runs. A Some(false),
    /// a None (including the None from a null placeholder list) or an exception stops the chain and
    /// returns false. Both getter flags are set only after all three stages succeed.
    /// </summary>
    public override async Task<bool> SignAsync()
    {
        try
        {
            skippedSignatures = 0;
            signedSignatures = 0;
            totalPlaceholderSignatures = 0;
            if (Some(true) == await ExecuteSignatureStatic(eSign.Signatures.Static))
            {
                if (Some(true) == await ExecuteSignatureDigSig(eSign.Signatures.DigSig))
                {
                    if (Some(true) == await ExecuteSignaturePlaceholder(eSign.Signatures.Placeholder))
                    {
                        IsGetSignedXml = true;
                        IsGetSignedPdf = true;
                        return true;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // Only the message is logged; the caller just sees false.
            logger.Error("Exception caught " + ex.Message);
        }
        return false;
    }


    /// <summary>
    /// One-shot gates. Each getter clears its own flag before building the XML, so a second call
    /// returns null until another full SignAsync succeeds.
    /// </summary>
    internal bool IsGetSignedXml;
    internal bool IsGetSignedPdf;

    /// <summary>
    /// Blocks on DownloadPdfAsync and embeds the whole signed PDF as base64 in the PDF element of a
    /// serialized ESign. Returns null when the flag is not set or on any exception; in the
    /// exception case the flag is already cleared.
    /// </summary>
    public override async Task<byte[]?> GetSignedXml()
    {
        try
        {
            if (!IsGetSignedXml)
            {
                return null;
            }
            IsGetSignedXml = false;
            System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ESign));
            MemoryStream result = new();
            result.Position = 0;
            // A new ESign gets only Signatures and AutoStartSig from the working model, so the PDF
            // property of eSign itself is not modified.
            ESign rawEsign = new()
            {
                Signatures = eSign.Signatures,
                AutoStartSig = eSign.AutoStartSig
            };

            byte[] pdf = client.DownloadPdfAsync().GetAwaiter().GetResult();
            rawEsign.PDF = Convert.ToBase64String(pdf, 0, pdf.Length);

            xmlSerializer.Serialize(result, rawEsign);
            logger.Debug("xml without pdf serialized to string");
            result.Position = 0;
            return result.ToArray();
        }
        catch (Exception e)
        {
            logger.Error("Exception caused with error : " + e.Message);
            return null;
        }
    }

    /// <summary>
    /// Builds the same ESign XML with an empty PDF element. Both GetXmlWithoutpdf and every update
    /// event call it. It does not catch exceptions, so a failed download reaches the caller.
    /// </summary>
    private byte[] GetInternalXmlWithoutpdf()
    {
        System.Xml.Serialization.XmlSerializer xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(ESign));
        MemoryStream result = new();
        result.Position = 0;
        ESign rawEsign = new()
        {
            Signatures = eSign.Signatures,
            AutoStartSig = eSign.AutoStartSig
        };

        byte[] pdf = client.DownloadPdfAsync().GetAwaiter().GetResult();
        rawEsign.PDF = Convert.ToBase64String(pdf, 0, pdf.Length);
        rawEsign.PDF = string.Empty;

        xmlSerializer.Serialize(result, rawEsign);
        logger.Debug("xml without pdf serialized to string");
        result.Position = 0;
        return result.ToArray();
    }

    /// <summary>
    /// Gated by IsGetSignedPdf and cleared on use. Returns null when the flag is not set or on any
    /// exception.
    /// </summary>
    public byte[]? GetXmlWithoutpdf()
    {
        try
        {
            if (!IsGetSignedPdf)
            {
                return null;
            }
            IsGetSignedPdf = false;
            return GetInternalXmlWithoutpdf();
        }
        catch (Exception e)
        {
            logger.Error("Exception caused with error : " + e.Message);
            return null;
        }
    }

    /// <summary>
    /// Builds the progress arguments and raises the base class's update event. Example: 2 static
    /// entries, 1 DigSig entry and 3 filtered placeholder occurrences give a total of 6. Static and
    /// DigSig totals are list lengths, while the placeholder total counts occurrences. Each call
    /// downloads the PDF and serializes the model again.
    /// </summary>
    private void OnXmlSigningUpdateEvent()
    {
        XmlSigningEventArgs args = new();
        args.totalStaticSignatures = eSign.Signatures.Static.Length();
        args.totalDigSignatures = eSign.Signatures.DigSig.Length();
        args.totalPlaceholderSignatures = totalPlaceholderSignatures;
        args.totalSignatures = args.totalStaticSignatures + args.totalDigSignatures + args.totalPlaceholderSignatures;
        args.skippedSignatures = skippedSignatures;
        args.signedSignatures = signedSignatures;
        args.xmlStringWithoutPdf = GetInternalXmlWithoutpdf();
        args.xmlStringWithoutPdfSize = args.xmlStringWithoutPdf.Length;
        base.OnSigningUpdateEvent(args);
    }

    /// <summary>
    /// Results of ViewDocumentAsync and ContinueRepeatNextOrCancel. The stages act on success,
    /// Repeat, next and prev, and stop with None on anything else. ViewDocumentAsync returns start.
    /// </summary>
    internal enum Returnstatus
    {
        fail,
        success,
        next,
        Repeat,
        prev,
        start,
    }

    /// <summary>
    /// Signs the static boxes in list order with a cursor, Count. Count moves forward on signed,
    /// skipped or out-of-range entries and on success. It stays put on Repeat and walks back on
    /// Prev. The loop ends when Count passes the last entry.
    /// </summary>
    async Task<Option<bool>> ExecuteSignatureStatic(List<StaticSignature> Statics)
    {
        FieldPosition FieldPosition = new();
        SignatureInfo signatureInfo = new();
        int Count = 0;
        List<int> skippedEntries = new();
        // Local to this stage, so the viewer opens at most once here. The other stages have their
        // own flags.
        bool IsfinishedViewDoc = false;
        int noOfPages = await Client.GetNumberOfPagesAsync();
        logger.Info("Static Signature Count = {value}", Statics.Length());
        // Each pass handles Statics[Count]. Every branch that does not return either changes Count
        // or deliberately leaves it, as Repeat does.
        while (Count < Statics.Length())
        {
            // Entries signed earlier are stepped over. They are counted neither as signed nor as
            // skipped by this stage.
            if (Statics[Count].Signed == 1)
            {
                Count++;
                OnXmlSigningUpdateEvent();
                logger.Info("Index Static Signature already Signed = {value}", Count);
            }
            else
            {
                logger.Info("Index Static Signature being Signed = {value}", Count);
                // Found marks that the session reached this entry; it is serialized with the
                // model.
                Statics[Count].Found = 1;
                // X, Y, Width and Height are centimetres. Example: X 2 and Width 5 give Column0 57
                // and Column1 198, since 7 cm is about 198.4 points.
                FieldPosition.Column0 = CentimeterToPoint(Statics[Count].X);
                FieldPosition.Row0 = CentimeterToPoint(Statics[Count].Y);
                FieldPosition.Column1 = CentimeterToPoint(Statics[Count].Width + Statics[Count].X);
                FieldPosition.Row1 = CentimeterToPoint(Statics[Count].Height + Statics[Count].Y);
                // Negative pages count from the end and positive ones are one-based. With 5 pages,
                // -1 gives index 4, -2 gives 3, and 3 gives 2.
                FieldPosition.PageNumber = Statics[Count].Page < 0
                    ? noOfPages + Statics[Count].Page
                    : Statics[Count].Page - 1;
                // An entry on a page past the end is passed over. It is not marked Found and is
                // not added to the skipped count.
                if (FieldPosition.PageNumber > (noOfPages - 1))
                {
                    logger.Info("Page no {pageno} does not exist, Ignoring this signature", FieldPosition.PageNumber);
                    Count++;
                    continue;
                }

                // Null texts become empty strings, because signatureInfo is reused from one entry
                // to the next.
                signatureInfo.Location = Statics[Count].Location is null ? "" : Statics[Count].Location;
                signatureInfo.Name = Statics[Count].Signer is null ? "" : Statics[Count].Signer;
                signatureInfo.Reason = Statics[Count].Reason is null ? "" : Statics[Count].Reason;

                // The width-to-height ratio of the box in the document sets the shape of the
                // signing rectangle on the pad.
                var signratio = (FieldPosition.Column1 - FieldPosition.Column0) / (FieldPosition.Row1 - FieldPosition.Row0);
                var (Left, Top, Outerwidth, Outerheight) = CalcSignRectOnDisplay(Statics[Count].SignatureDisplayPlacement, signratio);
                DocSignRectangle rectangle = DocSignRectangle.FromTopLeft(Top, Left, Outerwidth, Outerheight);

                // The signing area is drawn in the document at the display rectangle, using image
                // quality factor 4.
                Behaviour behaviour1 = Behaviour.GetDefault()
                    .SignInDocument(rectangle, true)
                    .SetImageQualityFactor(4);

                // An optional stamp draws text in the given colour, font and size. Signer, reason,
                // location and the current time are passed to the stamp text builder.
                if (Statics[Count].Stamp is not null)
                {
                    behaviour1.Stamp(GetBrush(Statics[Count].Stamp.Color), new Font(Statics[Count].Stamp.Font, (float)Statics[Count].Stamp.Size), null);
                    behaviour1.stampTextBuilder(Statics[Count].Signer, Statics[Count].Signer, Statics[Count].Reason,
                            Statics[Count].Reason, Statics[Count].Location, Statics[Count].Location, DateTime.Now);
                }

                // Sets Prev and Next for this index before the viewer or the signing prompt
                // appears.
                UpdateButton(SignatureType.Static, Count);

                // Field names come from the list index, for example index 2 gives
                // "signFieldName2". A Repeat therefore reuses the same name.
                logger.Debug("signFieldName = {signFieldName}", "signFieldName" + Count);
                logger.Debug("Mandatory = {mandatory}", Statics[Count].Mandatory);
                var returnstatus = Returnstatus.fail;
                // The viewer is shown only on a colour pad, only when AutoStartSig is absent, and
                // only before the first entry this stage actually prompts for.
                if (!IsfinishedViewDoc && eSign.AutoStartSig is null && driver.IsColorPad())
                {
                    logger.Info("AutoStartSig not enabled ");
                    returnstatus = await ViewDocumentAsync(0, Zoom.Level.FitWidth);
                    IsfinishedViewDoc = true;
                    // Any status but start ends the stage with Some(false) through the implicit
                    // bool-to-Option conversion, so SignAsync returns false.
                    if (returnstatus != Returnstatus.start)
                    {
                        return false;
                    }
                }
                else
                {
                    logger.Info("AutoStartSig  enabled or is not Color pad");
                }

                returnstatus = await SignAsync(
                        signFieldName: ("signFieldName" + Count),
                        signFieldPosition: FieldPosition,
                        signatureInfo: signatureInfo,
                        behaviour: behaviour1);
                // On success the entry is marked signed in the model, the counter is raised and
                // the cursor moves on.
                if (returnstatus == Returnstatus.success)
                {
                    logger.Debug("Signature Successful");
                    eSign.Signatures.Static[Count].Signed = 1;
                    signedSignatures++;
                    Count++;
                    OnXmlSigningUpdateEvent();

                }
                else if (returnstatus == Returnstatus.Repeat)
                {
                    // Repeat prompts for the same entry again with a freshly built Behaviour.
                    continue;
                }
                else if (returnstatus == Returnstatus.next)
                {
                    // The index is remembered so that a later Prev back onto it can undo the skip
                    // count.
                    skippedEntries.Add(Count);
                    Count++;
                    skippedSignatures++;
                    logger.Debug("Next Button Clicked");
                    OnXmlSigningUpdateEvent();
                }
                else if (returnstatus == Returnstatus.prev)
                {
                    // Steps back at least once and stops at the nearest earlier unsigned entry.
                    // Example: entry 0 unsigned, entry 1 signed and cursor at 2 leads back to 0.
                    // If every earlier entry is signed, Count ends at 0 and the loop then skips
                    // forward over it.
                    while (Count > 0)
                    {
                        Count--;
                        if (Statics[Count].Signed != 1)
                        {
                            break;
                        }
                    }

                    // skippedSignatures drops by one only when the entry returned to had been
                    // skipped.
                    if (skippedEntries.Remove(Count))
                    {
                        skippedSignatures--;
                    }

                    logger.Debug("Prev Button Clicked");
                    OnXmlSigningUpdateEvent();
                }
                else
                {
                    logger.Error("SignAsync returned Error {error}", returnstatus);
                    // Statuses such as fail end the stage with None, which SignAsync treats as a
                    // failure.
                    return Option<bool>.None;
                }
            }
        }

        return Option<bool>.Some(true);
    }

    /// <summary>
    /// Accepts HTML colour text such as "#RRGGBB" or a colour name. Text that does not parse is
    /// logged and gives a white brush.
    /// </summary>
    Brush GetBrush(string hexColor)
    {
        try
        {
            var color = ColorTranslator.FromHtml(hexColor);
            return new SolidBrush(Color.FromArgb(color.ToArgb()));
        }
        catch (Exception e)
        {
            logger.Error("caught exception : " + e.Message + "Defaulting to white");
            return new SolidBrush(Color.FromArgb(ColorTranslator.FromHtml("White").ToArgb()));
        }
    }

    /// <summary>
    /// Sets the signing button bar on colour pads only. Cancel, Clear, Ok and Repeat are shown and
    /// enabled, and Landscape is added when the device supports portrait mode. Prev is enabled when
    /// an earlier entry is still unsigned, and Next is enabled when the current entry is not
    /// mandatory.
    /// </summary>
    void UpdateButton(SignatureType sType, int count, List<PositionIndex>? filteredFieldPositions = null)
    {
        if (!driver.IsColorPad())
        {
            return;
        }
        // Starts from the device's current DigSig-mode bar and changes only the flags set below.
        driver.GetButtonConfig(out ButtonBar buttons, ButtonBarMode.DigSig);
        buttons.Configs[ButtonKind.Cancel].Visible = true;
        if (driver.DeviceProperties.Features.PortraitModeSupport == 1)
        {
            buttons.Configs[ButtonKind.Landscape].Visible = true;
        }
        buttons.Configs[ButtonKind.Clear].Visible = true;
        buttons.Configs[ButtonKind.Ok].Visible = true;
        buttons.Configs[ButtonKind.Repeat].Visible = true;
        buttons.Configs[ButtonKind.Prev].Visible = true;
        buttons.Configs[ButtonKind.Next].Visible = true;
        buttons.Configs[ButtonKind.Cancel].Enabled = true;
        if (driver.DeviceProperties.Features.PortraitModeSupport == 1)
        {
            buttons.Configs[ButtonKind.Landscape].Enabled = true;
        }
        buttons.Configs[ButtonKind.Clear].Enabled = true;
        buttons.Configs[ButtonKind.Ok].Enabled = true;
        buttons.Configs[ButtonKind.Repeat].Enabled = true;
        // Both start disabled, so at index 0 Prev stays off. Next stays off for a mandatory entry.
        buttons.Configs[ButtonKind.Prev].Enabled = false;
        buttons.Configs[ButtonKind.Next].Enabled = false;
        // Stops at the first earlier entry that is not signed. Example: at index 3 with entry 1
        // unsigned, Prev is enabled.
        for (int i = 0; i < count; i++)
        {
            if (IsSigned(sType, i, filteredFieldPositions))
            {
                continue;
            }
            buttons.Configs[ButtonKind.Prev].Enabled = true;
            break;
        }

        // Any non-null Mandatory value, even an empty one, makes the entry mandatory and keeps
        // Next disabled.
        if (!IsMandatory(sType, count, filteredFieldPositions))
        {
            buttons.Configs[ButtonKind.Next].Enabled = true;
        }
        // The false argument is passed through to the driver together with the new configuration.
        driver.SetButtonConfig(buttons, false);
    }

    /// <summary>
    /// For Static and DigSig, Count indexes the list directly. For Placeholder it indexes the
    /// filtered occurrence list, which leads to the entry and to its SignedProtocol Id, where the
    /// value "1" means signed.
    /// </summary>
    bool IsSigned(SignatureType sType, int Count, List<PositionIndex>? filteredFieldPositions)
    {
        switch (sType)
        {
            case SignatureType.Static:
                if (eSign.Signatures.Static is not null && eSign.Signatures.Static[Count].Signed == 1)
                    return true;
                else
                    return false;
            case SignatureType.DigSig:
                if (eSign.Signatures.DigSig is not null && eSign.Signatures.DigSig[Count].Signed == 1)
                    return true;
                else
                    return false;
            case SignatureType.Placeholder:
                if (eSign.Signatures.Placeholder is not null && eSign.Signatures.Placeholder[filteredFieldPositions[Count].PlaceholderIndex].SignedProtocol.Id[filteredFieldPositions[Count].filterIndex].Value == "1")
                    return true;
                else
                    return false;
            default: return false;

        }
    }
    /// <summary>
    /// An entry is mandatory whenever its Mandatory member is not null, whatever its value.
    /// </summary>
    bool IsMandatory(SignatureType sType, int Count, List<PositionIndex>? filteredFieldPositions)
    {
        switch (sType)
        {
            case SignatureType.Static:
                if (eSign.Signatures.Static is not null && eSign.Signatures.Static[Count].Mandatory is not null)
                    return true;
                else
                    return false;
            case SignatureType.DigSig:
                if (eSign.Signatures.DigSig is not null && eSign.Signatures.DigSig[Count].Mandatory is not null)
                    return true;
                else
                    return false;
            case SignatureType.Placeholder:
                if (eSign.Signatures.Placeholder is not null && eSign.Signatures.Placeholder[filteredFieldPositions[Count].PlaceholderIndex].Mandatory is not null)
                    return true;
                else
                    return false;
            default: return false;
        }
    }

    /// <summary>
    /// One found occurrence of a placeholder text. filterIndex is its match position and
    /// PlaceholderIndex is its entry in the placeholder list.
    /// </summary>
    internal struct PositionIndex
    {
        internal string name { get; }
        internal FieldPosition fieldPosition { get; }
        internal int filterIndex { get; }

        internal int PlaceholderIndex { get; }

        internal PositionIndex(string name, FieldPosition fieldPosition, int filterIndex, int placeholderIndex)
        {
            this.name = name;
            this.fieldPosition = fieldPosition;
            this.filterIndex = filterIndex;
            PlaceholderIndex = placeholderIndex;
        }
    }

    /// <summary>
    /// Signs every filtered placeholder occurrence in the order built by
    /// GetFilteredPlaceHolderSignatures. The cursor moves the same way as in the static stage.
    /// Per-occurrence state is the SignedProtocol Id value, "1" for signed. A null list returns
    /// None.
    /// </summary>
    async Task<Option<bool>> ExecuteSignaturePlaceholder(List<Signature>? placeholder)
    {
        if (placeholder is null)
        {
            return Option<bool>.None;
        }
        SignatureInfo signatureInfo = new();
        // Makes sure every current match of each entry has an Id before the filter and the loop
        // index into SignedProtocol.Id.
        placeholder = addSignedProtocol(placeholder);
        int noOfPages = await Client.GetNumberOfPagesAsync();

        // ToList evaluates the deferred query once, so the text searches and filters are not
        // repeated on each access.
        List<PositionIndex> FilteredFieldPositions = GetFilteredPlaceHolderSignatures(placeholder, noOfPages).ToList();

        totalPlaceholderSignatures = FilteredFieldPositions.Count();
        int Count = 0;
        List<int> skippedEntries = new();
        bool IsfinishedViewDoc = false;

        while (Count < totalPlaceholderSignatures)
        {
            // Several occurrences may share one entry, so Signer, Reason, Location and Stamp
            // repeat across them.
            var FilteredPlaceholder = placeholder[FilteredFieldPositions[Count].PlaceholderIndex];
            signatureInfo.Name = FilteredPlaceholder.Signer is null ? "" : FilteredPlaceholder.Signer;
            signatureInfo.Reason = FilteredPlaceholder.Reason is null ? "" : FilteredPlaceholder.Reason;
            signatureInfo.Location = FilteredPlaceholder.Location is null ? "" : FilteredPlaceholder.Location;
            // The ratio of the found text box, not of the final signature box, shapes the display
            // rectangle.
            var signratio = FilteredFieldPositions[Count].fieldPosition.Width / FilteredFieldPositions[Count].fieldPosition.Height;
            var (Left, Top, Outerwidth, Outerheight) = CalcSignRectOnDisplay(FilteredPlaceholder.SignatureDisplayPlacement, signratio);
            DocSignRectangle rectangle = DocSignRectangle.FromTopLeft(Top, Left, Outerwidth, Outerheight);

            Behaviour behaviour = Behaviour.GetDefault()
                .SignInDocument(rectangle, true)
                .SetImageQualityFactor(4);

            if (FilteredPlaceholder.Stamp is not null)
            {
                behaviour.Stamp(GetBrush(FilteredPlaceholder.Stamp.Color),
                    new Font(FilteredPlaceholder.Stamp.Font,
                        (float)FilteredPlaceholder.Stamp.Size), null);
                behaviour.stampTextBuilder(FilteredPlaceholder.Signer, FilteredPlaceholder.Signer, FilteredPlaceholder.Reason,
                    FilteredPlaceholder.Reason, FilteredPlaceholder.Location, FilteredPlaceholder.Location, DateTime.Now);
            }

            // The button bar is updated before the signed check, so it is also set for occurrences
            // that get skipped.
            UpdateButton(SignatureType.Placeholder, Count, FilteredFieldPositions);

            // An occurrence already marked "1" is stepped over without changing the signed or
            // skipped counts.
            if (FilteredPlaceholder.SignedProtocol.Id[FilteredFieldPositions[Count].filterIndex].Value == "1")
            {
                OnXmlSigningUpdateEvent();
                ++Count;
                continue;
            }
            FilteredPlaceholder.Found = 1;

            // The box to sign is derived from the text box using the entry's size, grid indices
            // and offsets.
            FieldPosition signFieldPosition = GetDisplacementAndFieldPosition(FilteredFieldPositions[Count].fieldPosition, FilteredPlaceholder);

            // Example: placeholder "SIGN", page 2 and Id index 0 give "SIGN_PageNo_2_Index_0", so
            // each occurrence gets its own field name.
            String signfieldName = FilteredPlaceholder.Placeholder + "_PageNo_"
                + FilteredFieldPositions[Count].fieldPosition.PageNumber + "_Index_"
                + FilteredPlaceholder.SignedProtocol.Id[FilteredFieldPositions[Count].filterIndex].Index;

            var returnstatus = Returnstatus.fail;
            if (!IsfinishedViewDoc && eSign.AutoStartSig is null && driver.IsColorPad())
            {
                returnstatus = await ViewDocumentAsync(0, Zoom.Level.FitWidth);
                IsfinishedViewDoc = true;
                if (returnstatus != Returnstatus.start)
                {
                    return false;
                }
            }

            returnstatus = await SignAsync(
                    signFieldName: signfieldName,
                    signFieldPosition: signFieldPosition,
                    signatureInfo: signatureInfo,
                    behaviour: behaviour);

            if (returnstatus == Returnstatus.success)
            {
                // The entry-level Signed flag is set on the first signed occurrence.
                // Per-occurrence state is the Id value set below.
                FilteredPlaceholder.Signed = 1;
                signedSignatures++;
                logger.Debug("Signature Successful");
                placeholder[FilteredFieldPositions[Count].PlaceholderIndex].SignedProtocol.Id[FilteredFieldPositions[Count].filterIndex].Value = "1";
                OnXmlSigningUpdateEvent();
                ++Count;
            }
            else if (returnstatus == Returnstatus.Repeat)
            {
                continue;
            }
            else if (returnstatus == Returnstatus.next)
            {
                skippedEntries.Add(Count);
                Count++;
                skippedSignatures++;
                logger.Debug("Next Button Pressed");
                OnXmlSigningUpdateEvent();
            }
            else if (returnstatus == Returnstatus.prev)
            {
                // Walks back to the nearest earlier occurrence whose Id value is not "1", ending
                // at 0 when none is found.
                while (Count > 0)
                {
                    Count--;
                    if (placeholder[FilteredFieldPositions[Count].PlaceholderIndex].SignedProtocol.Id[FilteredFieldPositions[Count].filterIndex].Value != "1")
                    {
                        break;
                    }
                }
                if (skippedEntries.Remove(Count))
                {
                    skippedSignatures--;
                }

                logger.Debug("Prev Button Clicked");
                OnXmlSigningUpdateEvent();
            }
            else
            {
                logger.Error("SignAsync returned Error {error}", returnstatus);
                return Option<bool>.None;
            }

        }


        return Option<bool>.Some(true);

    }

    /// <summary>
    /// Builds the ordered list of placeholder occurrences to sign. filterIndex is the occurrence's
    /// position among all matches of that text in the whole document. PlaceholderIndex is the
    /// entry's index in the placeholder list. Both are later used to index the list and
    /// SignedProtocol.Id.
    /// </summary>
    IEnumerable<PositionIndex> GetFilteredPlaceHolderSignatures(List<Signature> placeholder, int noOfPages)
    {
        // The occurrence list and three working accumulators. All are lazy sequences built up with
        // Append and Concat.
        IEnumerable<PositionIndex> positionIndex = new PositionIndex[] { };
        IEnumerable<PositionIndex> FilteredpositionIndex = new PositionIndex[] { };
        IEnumerable<PositionIndex> FilteredcountIndex = new PositionIndex[] { };
        IEnumerable<PositionIndex> FilteredIndex = new PositionIndex[] { };


        int placeholderIndex = 0;
        // First pass: searches the document for each entry's text and records every match with its
        // entry index. Text searches run again here even though addSignedProtocol already ran
        // them.
        placeholder.ForEach((x) =>
        {
            IEnumerable<FieldPosition> fps = Client.FindTextAsync(x.Placeholder).GetAwaiter().GetResult();

            logger.Info(" found {count} Counts of text \" {text} \" ", fps.Count(), x.Placeholder);
            int count = 0;
            foreach (var fp in fps)
            {
                // count numbers this entry's matches 0, 1, 2 in the order FindTextAsync returns
                // them.
                PositionIndex pi = new(x.Placeholder, fp, count, placeholderIndex);
                count++;
                positionIndex = positionIndex.Append(pi);
            }
            placeholderIndex++;
        }
        );

        placeholder.ForEach((x) =>
       {
           // Matches are selected by the entry's own index, so two entries with the same
           // placeholder text each keep only their own matches.
           var signaturename = positionIndex.Where((pi) => pi.PlaceholderIndex == placeholder.IndexOf(x));

           // The page filter is applied first, then the occurrence filter runs on those page
           // matches. FilterCount values are occurrence indices in the document-wide order, not
           // positions within the selected pages. A null FilterCount admits every occurrence of
           // the entry, and negative bounds count from its last occurrence. Within one entry,
           // output follows FilterCount order first, then page order.
           getFiltered(x.FilterPage, noOfPages).ForEach(fp =>
           {

               // Adds this entry's matches lying on each selected page, page by page.
               FilteredpositionIndex = FilteredpositionIndex.Concat(signaturename.Where(sn => sn.fieldPosition.PageNumber == fp));

           });

           // The occurrence filter is given the entry's total match count as its range size, so
           // negative bounds count back from its last match.
           getFiltered(x.FilterCount, signaturename.Count()).ForEach(fc =>
           {
               FilteredcountIndex = FilteredcountIndex.Concat(FilteredpositionIndex.Where(fp => fp.filterIndex == fc));
           });

           // After being added to the result, the per-entry accumulators are emptied so the next
           // entry starts fresh.
           FilteredIndex = FilteredIndex.Concat(FilteredcountIndex);
           FilteredcountIndex = Enumerable.Empty<PositionIndex>();
           FilteredpositionIndex = Enumerable.Empty<PositionIndex>();


       });

        return FilteredIndex;
    }

    /// <summary>
    /// Turns a filter such as "1:2;-1:-1" into zero-based indices, or returns 0 to size-1 when the
    /// filter is null. Each segment needs a colon. A positive start is one-based and a positive end
    /// is one-based and inclusive. Negative values count from the end. With 5 pages, "1:3" gives
    /// 0,1,2, "-2:-1" gives 3,4 and "-1:-1" gives 4.
    /// </summary>
    List<int> getFiltered(string filterPage, int noOfPages)
    {
        if (filterPage is null)
        {
            return Enumerable.Range(0, noOfPages).ToList();
        }
        var spageno = filterPage.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        IEnumerable<int> Filtered = new List<int>();
        foreach (var s in spageno)
        {
            if (string.IsNullOrEmpty(s)) { continue; }
            int startPageNo = int.Parse(s.Split(':')[0]);
            if (startPageNo < 0)
            {
                startPageNo = noOfPages + startPageNo;
            }
            else
            {
                // A positive start is converted from one-based to zero-based.
                startPageNo = startPageNo - 1;
            }
            int endPageNo = int.Parse(s.Split(':')[1]);
            if (endPageNo < 0)
            {
                // A negative end becomes an exclusive bound: -1 with 5 pages gives 5, so the range
                // stops after index 4.
                endPageNo = noOfPages + endPageNo + 1;
            }
            // Range needs a count, so end minus start is used. Example: start 0 and end 3 give
            // three indices.
            int count = endPageNo - startPageNo;
            Filtered = Filtered.Concat(Enumerable.Range(startPageNo, count));
        }

        return Filtered.ToList();
    }

    /// <summary>
    /// Places a box of the entry's Width and Height (centimetres) relative to a found text box. The
    /// DisplacementTLIndex grid cell picks an anchor, and the box is set to end at that anchor.
    /// UpdateFeldPositionIndex then shifts the box, and Offset_X and Offset_Y move it further. Each
    /// step keeps the box within the page.
    /// </summary>
    FieldPosition GetDisplacementAndFieldPosition(FieldPosition fieldPos, Signature signature)
    {
        // The anchor area reaches one field height above the text. Example: Row0 100 and Row1 112
        // give y0 88, yMid 100 and y1 112.
        var fieldheight = fieldPos.Row1 - fieldPos.Row0;
        var y0 = fieldPos.Row0 - fieldheight;
        var y1 = fieldPos.Row1;
        var yMid = y0 + ((y1 - y0) / 2);
        var x0 = fieldPos.Column0;
        var x1 = fieldPos.Column1;
        var xMid = x0 + ((x1 - x0) / 2);
        // Indices outside 1 to 9 are reset to 1 on the signature itself, so the corrected value is
        // also serialized.
        if (!(signature.FeldPositionIndex >= 1 && signature.FeldPositionIndex <= 9))
        {
            signature.FeldPositionIndex = 1;
        }
        if (!(signature.DisplacementTLIndex >= 1 && signature.DisplacementTLIndex <= 9))
        {
            signature.DisplacementTLIndex = 1;
        }

        FieldPosition fieldPosition = new();
        fieldPosition.PageNumber = fieldPos.PageNumber;
        // The box's Row0 is the anchor minus its height. Example: anchor 88 and a 2 cm height (57
        // points) give Row0 31, clamped to the page.
        fieldPosition.Row0 = IsTopRow(signature.DisplacementTLIndex) ? y0 : IsMiddleRow(signature.DisplacementTLIndex) ? yMid : y1;
        fieldPosition.Row0 = ClampToPage(fieldPosition.Row0 - CentimeterToPoint(signature.Height), CentimeterToPoint(signature.Height), pageWidthOrHeight: fieldPos.PageHeight);
        fieldPosition.Row1 = fieldPosition.Row0 + CentimeterToPoint(signature.Height);
        // Columns work the same way: the box ends at the left, middle or right anchor column.
        fieldPosition.Column0 = IsLeftColumn(signature.DisplacementTLIndex) ? x0 : IsCentreColumn(signature.DisplacementTLIndex) ? xMid : x1;
        fieldPosition.Column0 = ClampToPage(fieldPosition.Column0 - CentimeterToPoint(signature.Width), CentimeterToPoint(signature.Width), fieldPos.PageWidth);
        fieldPosition.Column1 = fieldPosition.Column0 + CentimeterToPoint(signature.Width);

        fieldPosition = UpdateFeldPositionIndex(fieldPosition, signature, fieldPos);
        // Offsets are centimetres parsed with the invariant culture, so "1.5" works and "1,5"
        // fails to parse.
        if (signature.Offset_X is not null)
        {
            fieldPosition.Column0 = ClampToPage(fieldPosition.Column0 + CentimeterToPoint(double.Parse(signature.Offset_X, CultureInfo.InvariantCulture)), CentimeterToPoint(signature.Width), fieldPos.PageWidth);
            fieldPosition.Column1 = fieldPosition.Column0 + CentimeterToPoint(signature.Width);
        }
        if (signature.Offset_Y is not null)
        {
            fieldPosition.Row0 = ClampToPage(fieldPosition.Row0 + CentimeterToPoint(double.Parse(signature.Offset_Y, CultureInfo.InvariantCulture)), CentimeterToPoint(signature.Height), fieldPos.PageHeight);
            fieldPosition.Row1 = fieldPosition.Row0 + CentimeterToPoint(signature.Height);
        }
        return fieldPosition;
    }

    /// <summary>
    /// Moves the box according to the FeldPositionIndex grid cell. Left column and top row keep the
    /// box's own edges. Right column and bottom row start the box at its previous right or bottom
    /// edge. A centre column uses points inside the original text box, and a middle row uses the
    /// box's own half height.
    /// </summary>
    FieldPosition UpdateFeldPositionIndex(FieldPosition fieldPosition, Signature signature, FieldPosition originalFieldPostion)
    {
        FieldPosition displacedFieldPosition = new();
        displacedFieldPosition.PageNumber = fieldPosition.PageNumber;
        if (IsLeftColumn(signature.FeldPositionIndex))
        {
            displacedFieldPosition.Column0 = fieldPosition.Column0;
            displacedFieldPosition.Column1 = fieldPosition.Column1;
        }
        else if (IsCentreColumn(signature.FeldPositionIndex))
        {
            // The centre point lies at a half, a quarter or three quarters of the text width,
            // depending on the DisplacementTLIndex column. Example: text 100 points wide with a
            // left displacement gives 25.
            double signWidthPoint = (originalFieldPostion.Column1 - originalFieldPostion.Column0) / 2;
            if (IsLeftColumn(signature.DisplacementTLIndex))
            {
                signWidthPoint = signWidthPoint - (signWidthPoint / 2);
            }
            else if (IsCentreColumn(signature.DisplacementTLIndex))
            {
                // The centre column keeps the half width.
            }
            else
            {
                signWidthPoint = signWidthPoint + (signWidthPoint / 2);
            }
            // The signature is centred on that point: its half width is subtracted, then the
            // result is clamped to the page.
            double startPosition1 = (originalFieldPostion.Column0 + signWidthPoint) - CentimeterToPoint(signature.Width / 2);
            displacedFieldPosition.Column0 = ClampToPage(startPosition1, CentimeterToPoint(signature.Width), originalFieldPostion.PageWidth);
            displacedFieldPosition.Column1 = displacedFieldPosition.Column0 + CentimeterToPoint(signature.Width);

        }
        else
        {
            // The right column starts at the previous right edge. The far edge goes through
            // ClampToPage, which caps it at page width minus box width.
            displacedFieldPosition.Column0 = fieldPosition.Column1;
            var startPosition1 = fieldPosition.Column1 + CentimeterToPoint(signature.Width);
            displacedFieldPosition.Column1 = ClampToPage(
                startPosition1, CentimeterToPoint(signature.Width), originalFieldPostion.PageWidth);
        }

        if (IsTopRow(signature.FeldPositionIndex))
        {
            displacedFieldPosition.Row0 = fieldPosition.Row0;
            displacedFieldPosition.Row1 = fieldPosition.Row1;
        }
        else if (IsMiddleRow(signature.FeldPositionIndex))
        {
            // Half of the box's height is added to its Row0, then the result is clamped to the
            // page.
            double signHeightPoint = (fieldPosition.Row1 - fieldPosition.Row0) / 2;
            double startPosition = fieldPosition.Row0;
            startPosition = fieldPosition.Row0 + signHeightPoint;
            displacedFieldPosition.Row0 = ClampToPage(
            startPosition, CentimeterToPoint(signature.Height), originalFieldPostion.PageHeight);
            displacedFieldPosition.Row1 = displacedFieldPosition.Row0 + CentimeterToPoint(signature.Height);

        }
        else
        {
            // The bottom row starts at the previous bottom edge, and its far edge is clamped the
            // same way as the right column.
            displacedFieldPosition.Row0 = fieldPosition.Row1;
            displacedFieldPosition.Row1 = ClampToPage(
                fieldPosition.Row1 + CentimeterToPoint(signature.Height), CentimeterToPoint(signature.Height), originalFieldPostion.PageHeight);
        }
        return displacedFieldPosition;
    }

    /// <summary>
    /// Cells 1-3 are the top row and 4-6 the middle row. The callers treat every other value,
    /// normally 7-9, as the bottom row.
    /// </summary>
    bool IsTopRow(int displacementTLIndex)
    {
        if (displacementTLIndex == 1 || displacementTLIndex == 2 || displacementTLIndex == 3)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    bool IsMiddleRow(int displacementTLIndex)
    {
        if (displacementTLIndex == 4 || displacementTLIndex == 5 || displacementTLIndex == 6)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Cells 1, 4 and 7 are the left column, 2, 5 and 8 the centre. Callers treat the rest as the
    /// right column.
    /// </summary>
    bool IsLeftColumn(int displacementTLIndex)
    {
        return displacementTLIndex switch
        {
            1 => true,
            4 => true,
            7 => true,
            _ => false
        };
    }

    bool IsCentreColumn(int displacementTLIndex)
    {
        return displacementTLIndex switch
        {
            2 => true,
            5 => true,
            8 => true,
            _ => false
        };
    }

    /// <summary>
    /// A negative start becomes 0. Otherwise the start moves back just far enough to fit. Example:
    /// page 842, size 57 and start 800 give 785, because 800 + 57 reaches the page edge.
    /// </summary>
    double ClampToPage(double startPosition, double signWidthOrHeight, double pageWidthOrHeight)
    {
        if (startPosition >= 0)
        {
            return ClampToPageEnd(startPosition, signWidthOrHeight, pageWidthOrHeight);
        }
        else
        {
            return 0;
        }
    }

    double ClampToPageEnd(double startPosition, double signWidthOrHeight, double pageWidthOrHeight)
    {
        if (startPosition + signWidthOrHeight >= pageWidthOrHeight)
        {
            return pageWidthOrHeight - signWidthOrHeight;
        }
        else
        {
            return startPosition;
        }
    }



    /// <summary>
    /// Gives each entry one Id per current match of its text, each with Index set to its match
    /// number and value "0". Entries that already have fewer Ids than matches get extra unsigned
    /// Ids appended. The list is changed in place and returned; null gives null.
    /// </summary>
    List<Signature>? addSignedProtocol(List<Signature>? placeholder)
    {
        if (placeholder is null)
        {
            return null;
        }

        for (int i = 0; i < placeholder.Length(); i++)
        {
            var fps = Client.FindTextAsync(placeholder[i].Placeholder).GetAwaiter().GetResult();

            logger.Info(" found {count} Counts of text \" {text} \" ", fps.Count(), placeholder[i].Placeholder);
            if (placeholder[i].SignedProtocol is null)
            {
                SignedProtocol signedProtocol = new();
                signedProtocol.Id = new List<Id>();
                for (int j = 0; j < fps.Count(); j++)
                {
                    Id id = new();
                    id.Index = j;
                    id.Value = "0";
                    signedProtocol.Id.Add(id);
                }
                placeholder[i].SignedProtocol = signedProtocol;
            }

            else if (placeholder[i].SignedProtocol.Id.Count < fps.Count())
            {
                // This branch only runs when there are more matches than Ids, so the difference is
                // already positive.
                var addsize = Math.Abs(fps.Count() - placeholder[i].SignedProtocol.Id.Count());
                List<Id> ids = new();
                for (int j = 0; j < addsize; j++)
                {
                    Id id = new();
                    // New indices continue from the last existing Id. Example: a last Index of 2
                    // and two new matches give 3 and 4.
                    id.Index = placeholder[i].SignedProtocol.Id[placeholder[i].SignedProtocol.Id.Count() - 1].Index + 1 + j;
                    id.Value = "0";
                    ids.Add(id);
                }
                placeholder[i].SignedProtocol.Id.AddRange(ids);
            }
        }
        return placeholder;

    }

    /// <summary>
    /// Signs the AcroForm signature fields named by the DigSig entries, using the field's own name
    /// and position. A field that is missing or read-only is passed over and counted as signed.
    /// Success marks the field read-only, which the skip check and the Prev walk then use. The
    /// cursor otherwise moves as in the other stages.
    /// </summary>
    async Task<Option<bool>> ExecuteSignatureDigSig(List<DigSig>? digSigs)
    {
        SignatureInfo signatureInfo = new();
        var Count = 0;
        List<int> skippedEntries = new();
        // Blocks on the form lookup. Without a form, no fields are collected, so every entry takes
        // the missing-field path.
        IAcroForm? f = Client.GetAcroFormAsync().GetAwaiter().GetResult();
        List<SignatureField> signatures = new();
        if (f is not null)
        {
            foreach (var field in f!.Fields!)
            {
                if (field is SignatureField)
                {
                    signatures.Add((SignatureField)field);
                }
            }
        }
        bool IsfinishedViewDoc = false;
        while (Count < digSigs.Length())
        {
            // The first signature field with the entry's FieldName is used.
            var field = signatures.Find(x => x!.Name == digSigs[Count].FieldName);
            if (field is null || field!.IsReadOnly)
            {
                Count++;
                signedSignatures++;
                continue;
            }
            // The field's own width-to-height ratio shapes the display rectangle.
            var signratio = (field.Position.Column1 - field.Position.Column0) / (field.Position.Row1 - field.Position.Row0);
            var (Left, Top, Outerwidth, Outerheight) = CalcSignRectOnDisplay(digSigs[Count].SignatureDisplayPlacement, signratio);
            DocSignRectangle rectangle = DocSignRectangle.FromTopLeft(Top, Left, Outerwidth, Outerheight);

            Behaviour behaviour = Behaviour.GetDefault()
              .SignInDocument(rectangle, true)
              .SetImageQualityFactor(4);

            signatureInfo.Location = digSigs[Count].Location is null ? "" : digSigs[Count].Location;
            signatureInfo.Name = digSigs[Count].Signer is null ? "" : digSigs[Count].Signer;
            signatureInfo.Reason = digSigs[Count].Reason is null ? "" : digSigs[Count].Reason;

            if (digSigs[Count].Stamp is not null)
            {
                behaviour.Stamp(GetBrush(digSigs[Count].Stamp.Color),
                    new Font(digSigs[Count].Stamp.Font,
                        (float)digSigs[Count].Stamp.Size), null);
                behaviour.stampTextBuilder(digSigs[Count].Signer, digSigs[Count].Signer, digSigs[Count].Reason,
                    digSigs[Count].Reason, digSigs[Count].Location, digSigs[Count].Location, DateTime.Now);
            }

            UpdateButton(SignatureType.DigSig, Count);

            // Found is set only for fields that exist and can still be signed.
            eSign.Signatures.DigSig[Count].Found = 1;

            var returnstatus = Returnstatus.fail;
            if (!IsfinishedViewDoc && eSign.AutoStartSig is null && driver.IsColorPad())
            {
                returnstatus = await ViewDocumentAsync(0, Zoom.Level.FitWidth);
                IsfinishedViewDoc = true;
                if (returnstatus != Returnstatus.start)
                {
                    return false;
                }
            }

            returnstatus = await SignAsync(
                    signFieldName: field.Name,
                    signFieldPosition: field.Position,
                    signatureInfo: signatureInfo,
                    behaviour: behaviour);

            if (returnstatus == Returnstatus.success)
            {
                eSign.Signatures.DigSig[Count].Signed = 1;
                // The read-only state is what the skip check above and the Prev walk rely on.
                await field.SetReadOnlyAsync(true);
                logger.Debug("Signature Successful");
                signedSignatures++;
                Count++;
                OnXmlSigningUpdateEvent();
            }
            else if (returnstatus == Returnstatus.Repeat)
            {
                continue;
            }
            else if (returnstatus == Returnstatus.next)
            {
                skippedEntries.Add(Count);
                Count++;
                skippedSignatures++;
                logger.Debug("Next Button pressed");
                OnXmlSigningUpdateEvent();
            }
            else if (returnstatus == Returnstatus.prev)
            {
                while (Count > 0)
                {
                    Count--;
                    // Walks back to the nearest earlier entry whose field exists and is not
                    // read-only, ending at 0 when none is found.
                    field = signatures.Find(x => x!.Name == digSigs[Count].FieldName);
                    if (field is not null && !field!.IsReadOnly)
                    {
                        break;
                    }
                }

                if (skippedEntries.Remove(Count))
                {
                    skippedSignatures--;
                }

                logger.Debug("Prev Button Clicked");
                OnXmlSigningUpdateEvent();
            }
            else
            {
                logger.Error("SignAsync returned error {error}", returnstatus);
                return Option<bool>.None;
            }

        }


        return Option<bool>.Some(true);

    }

    (int Left, int Top, int Outerwidth, int Outerheight) CalcSignRectOnDisplay(SignatureDisplayPlacements? sdp, double SignRectRatio)
    {
        // Display size is the bar-free dot count times the per-dot size. Without a usable
        // placement, the box takes 70 percent of the width, gets its height from the ratio, is
        // centred horizontally and sits on the bottom edge. Example: display 100 by 100 and ratio
        // 2 give width 70, height 35, left 15 and top 65.
        var (dotWidth, dotHeight) = GetPixelSize(driver);
        var (sansBarWidth, sansBarHeight) = GetDisplaySizeSansBar(driver);
        double displayWidthInMM = sansBarWidth * dotWidth;
        double displayHeightInMM = sansBarHeight * dotHeight;
        int SignatureBoxWidth = (int)(displayWidthInMM * 0.7); // 70 percent of display is used a threshold set
        int SignatureBoxHeight = (int)(SignatureBoxWidth / SignRectRatio);

        // Zero in any placement value counts as not configured and leads to the default placement.
        if (sdp is null || sdp.MaxWidth == 0 || sdp.MaxHeight == 0 || sdp.RectPosX == 0 || sdp.RectPosY == 0)
        {
            return ((int)(displayWidthInMM - SignatureBoxWidth) / 2, (int)(displayHeightInMM - SignatureBoxHeight), SignatureBoxWidth, SignatureBoxHeight);
        }

        // clamp to 100
        if (sdp.MaxWidth > 100) sdp.MaxWidth = 100;
        if (sdp.MaxHeight > 100) sdp.MaxHeight = 100;

        // The larger percentage decides which side is set directly; the other side follows from
        // the ratio. Example: MaxWidth 50 on a 100-wide display gives width 50 and, with ratio 2,
        // height 25.
        if (sdp.MaxWidth > sdp.MaxHeight)
        {
            SignatureBoxWidth = (int)(displayWidthInMM * (sdp.MaxWidth / 100.0)); // percentage of display size
            SignatureBoxHeight = (int)(SignatureBoxWidth / SignRectRatio);
        }
        else
        {
            SignatureBoxHeight = (int)(displayHeightInMM * (sdp.MaxHeight / 100.0)); // percentage of display size
            SignatureBoxWidth = (int)(SignatureBoxHeight * SignRectRatio);
        }
        // A placement whose position plus size percentage exceeds 100 falls back to the centred
        // bottom placement, using the size just computed.
        if (sdp.RectPosX + sdp.MaxWidth > 100 || sdp.RectPosY + sdp.MaxHeight > 100)
        {
            return ((int)(displayWidthInMM - SignatureBoxWidth) / 2, (int)(displayHeightInMM - SignatureBoxHeight), SignatureBoxWidth, SignatureBoxHeight);
        }

        // Left and top are percentages of the display size. Example: RectPosX 10 on a 100-wide
        // display gives left 10.
        return ((int)(displayWidthInMM * (sdp.RectPosX / 100.0)),
            (int)(displayHeightInMM * (sdp.RectPosY / 100.0)),
            SignatureBoxWidth,
            SignatureBoxHeight);


    }

    /// <summary>
    /// Turns "a:b;c:d" rules into a distinct list of indices. Separators are both ';' and ':', and
    /// values are paired in order. Negative values map to maximum minus (|v+1|), so -1 gives
    /// maximum and -2 gives maximum-1. Reversed bounds are swapped and ends are inclusive. Example:
    /// maximum 10 with "1:3;-2:-1" gives 1,2,3,9,10.
    /// </summary>
    internal static IEnumerable<int> HandleFilter(int maximum, string filter)
    {
        var x = filter
            .Split(new char[] { ';', ':' }, StringSplitOptions.RemoveEmptyEntries)
            .Select((s, index) => new { Value = int.Parse(s), Index = index })
            .GroupBy(p => p.Index / 2)
            .Select(group => new { Start = group.First().Value, End = group.Last().Value })
            .Aggregate(
                Enumerable.Empty<int>()
                , (result, rule) =>
                {
                    var start = rule.Start < 0 ? maximum - Math.Abs(rule.Start + 1) : rule.Start;
                    var end = rule.End < 0 ? maximum - Math.Abs(rule.End + 1) : rule.End;

                    if (start > end)
                    {
                        var tmp = start;
                        start = end;
                        end = tmp;
                    }
                    // Distinct drops indices that rules overlap on, keeping first-seen order.
                    return result.Concat(Enumerable.Range(start, end - start + 1)).Distinct();
                });

        // Writing the list to the console enumerates the lazy query once here; the caller
        // enumerates it again.
        System.Console.WriteLine($"filtering {filter}: "
            + string.Join(", ", x.Select(o => o.ToString()).ToArray()));

        return x;
    }

    /// <summary>
    /// 72 points per inch over 2.54 cm gives about 28.35 points per centimetre. The result is
    /// rounded, so 2.5 cm becomes 71.
    /// </summary>
    int CentimeterToPoint(double x) => (int)Math.Round(x * (defaultDpi / 2.54));
    /// <summary>
    /// Packs the arguments into SignArgs and forwards them to the SignArgs overload of SignAsync.
    /// </summary>
    async Task<Returnstatus> SignAsync(string? signFieldName, FieldPosition? signFieldPosition, SignatureInfo? signatureInfo = null, Behaviour? behaviour = null)
        => await SignArgs.Of(signFieldName, signFieldPosition, signatureInfo, behaviour).MapAsync(SignAsync);

    /// <summary>
    /// Shows document pages on the pad with page and zoom buttons, rendering the current page
    /// before each wait. Next and Prev change the page, NextTab1 zooms in and Zoom zooms out.
    /// Pressing SignStart returns start, and other buttons just redraw.
    /// </summary>
    public async Task<Returnstatus> ViewDocumentAsync(int startPageNumber, Zoom.Level? zoomLevel = null, bool? startSignatureButtonEnabled = null)
    {
        int numberOfPages = await client.GetNumberOfPagesAsync();
        pageNumber = 0;
        // Builds zoom factors for the first page and selects the requested level before the first
        // render.
        await SetZoomFactors(zoomLevel);

        bool isLast = false;
        while (!isLast)
        {
            ButtonBar buttons;
            driver.GetButtonConfig(out buttons, ButtonBarMode.ViewDocument);
            if (driver.DeviceProperties.Features.PortraitModeSupport == 1)
                buttons.Configs[ButtonKind.Landscape].Visible = true;
            buttons.Configs[ButtonKind.Cancel].Visible = true;
            buttons.Configs[ButtonKind.NextTab1].Visible = true;
            buttons.Configs[ButtonKind.Zoom].Visible = true;
            buttons.Configs[ButtonKind.Prev].Visible = true;
            buttons.Configs[ButtonKind.Next].Visible = true;
            buttons.Configs[ButtonKind.SignStart].Visible = true;
            if (driver.DeviceProperties.Features.PortraitModeSupport == 1)
                buttons.Configs[ButtonKind.Landscape].Enabled = true;
            buttons.Configs[ButtonKind.Cancel].Enabled = true;
            buttons.Configs[ButtonKind.NextTab1].Enabled = false;
            buttons.Configs[ButtonKind.Zoom].Enabled = false;
            buttons.Configs[ButtonKind.Prev].Enabled = false;
            buttons.Configs[ButtonKind.Next].Enabled = false;
            buttons.Configs[ButtonKind.SignStart].Enabled = true;
            // Prev is enabled only after the first page and Next only before the last one.
            if (pageNumber > 0)
                buttons.Configs[ButtonKind.Prev].Enabled = true;
            if (pageNumber != numberOfPages - 1)
                buttons.Configs[ButtonKind.Next].Enabled = true;
            // The two zoom buttons are enabled only when a larger or smaller factor exists than
            // the current one.
            if (CanZoomIn())
                buttons.Configs[ButtonKind.NextTab1].Enabled = true;
            if (CanZoomOut())
                buttons.Configs[ButtonKind.Zoom].Enabled = true;
            driver.SetButtonConfig(buttons, false);
            // A failed render is only logged inside RenderAndViewPage; the loop still waits for a
            // button.
            await GetSizesRenderAndViewPage(numberOfPages, pageNumber, zoomLevel).NoSync();

            // The blocking wait runs on the thread pool so that this async method does not block
            // its caller.
            var waitResult = await Task.Run(() => WaitFor(None, Some<IDriver>(Driver), Behaviour.GetDefault())).NoSync();
            switch (waitResult.buttonKind.FirstOrDefault())
            {
                case ButtonKind.Next:
                    pageNumber++;
                    break;
                case ButtonKind.Prev:
                    pageNumber--;
                    break;
                case ButtonKind.NextTab1:
                    if (CanZoomIn())
                    {
                        ZoomIn();
                        // Clearing the requested level stops the next render's SetLastZoomLevel
                        // from replacing the zoom just chosen.
                        zoomLevel = null;
                    }
                    break;
                case ButtonKind.Zoom:
                    if (CanZoomOut())
                    {
                        ZoomOut();
                    }
                    break;
                case ButtonKind.SignStart:
                    return Returnstatus.start;
                case ButtonKind.Landscape:
                    break;
                case var _:
                    break;
            }
        }
        return Returnstatus.start;
    }

    /// <summary>
    /// Uses the page's raw point size and the bar-free display size, then applies the requested
    /// level or a default.
    /// </summary>
    async Task SetZoomFactors(Zoom.Level? zoomLevel)
    {
        var optPageDimension = await ClientAdapter.GetPageDimension(
            Client, pageNumber);
        var maybeDisplay = DriverAdapter.MayGetDisplaySizeSansBar(Driver);

        RecalculateZoomFactors(
            displaySize: maybeDisplay.FirstOrDefault(),
            pageSize: (
                (int)optPageDimension.FirstOrDefault().Width,
                (int)optPageDimension.FirstOrDefault().Height));
        SetLastZoomLevel(zoomLevel);
    }

    /// <summary>
    /// Renders only when both the page dimension and the display size are available. The projection
    /// itself returns a task, so the result is awaited twice.
    /// </summary>
    async Task<bool> GetSizesRenderAndViewPage(int numberOfPages, int pageNumber, Zoom.Level? zoomLevel)
    {
        var optPageDimension = await ClientAdapter.GetPageDimension(Client, pageNumber);
        var maybeDisplay = DriverAdapter.MayGetDisplaySizeSansBar(Driver);

        return await await optPageDimension
            .ToAsync()
            .SelectMany(page => maybeDisplay.ToAsync(),
                (page, display) => RenderAndViewPage(numberOfPages, pageNumber, zoomLevel, display, page));
    }

    /// <summary>
    /// Replaces ZoomFactors with the levels computed for this display and page size. It returns
    /// unit so it can be used inside functional chains.
    /// </summary>
    protected LanguageExt.Unit RecalculateZoomFactors((int Width, int Height) displaySize, (int Width, int Height) pageSize)
    {
        ZoomFactors =
            Calculate(displaySize, (pageSize.Width, pageSize.Height),
                NumberOfIntermediateLevels);
        return unit;
    }

    /// <summary>
    /// A requested level that exists in ZoomFactors is used, and one that does not exist falls back
    /// to FitPage. With no request and no current zoom, FitWidth is chosen. With no request but a
    /// current zoom, the current zoom is kept.
    /// </summary>
    protected void SetLastZoomLevel(Zoom.Level? zoomLevel)
    {
        if (zoomLevel is {} someZoomLevel)
        {
            if (ZoomFactors.Any(x => someZoomLevel == x.level))
            {
                LastZoom = ZoomFactors.Where(x => someZoomLevel == x.level).First();
            }
            else
            {
                LastZoom = ZoomFactors.Where(x => x.level == Zoom.Level.FitPage).First();
            }
        }

        if (!LastZoom.HasValue)
        {
            LastZoom = ZoomFactors.Where(x => Zoom.Level.FitWidth == x.level).First();
        }
    }

    /// <summary>
    /// The current zoom factor, or 1.0 when no zoom has been chosen yet.
    /// </summary>
    private protected double GetFactor()
    {
        if (LastZoom is not { Item2: var factor })
        {
            factor = 1.0;
        }

        return factor;
    }

    /// <summary>
    /// Works out the drawn rectangle of the signing field and the scroll offsets for it. Zoom
    /// factors are built from the page in 300-dpi pixels. A SizeRectangle derives a factor that
    /// fits the field to the given size, and a ZoomRectangle uses its level. Other rectangle kinds,
    /// or a missing page or display size, give None.
    /// </summary>
    async Task<Option<(SKRect rectangle, int restrictedScrollX, int restrictedScrollY)>> CalcSignatureRectangle(
        FieldPosition signFieldPosition, DocSignRectangle docSignRectangle, (int sansBarWidth, int sansBarHeight) displaySizeSansBar)
    {
        var (sansBarWidth, sansBarHeight) = displaySizeSansBar;
        var (dotWidth, dotHeight) = GetPixelSize(Driver);

        if (!await RecalculateZoomFactors(signFieldPosition.PageNumber).NoSync())
        {
            return None;
        }

        if (docSignRectangle is DocSign.SizeRectangle sizeRectangle)
        {
            var factor = Find(sizeRectangle.Width, sizeRectangle.Height,
                dotWidth * renderFactor * signFieldPosition.Width, dotHeight * renderFactor * signFieldPosition.Height);
            LastZoom = (Zoom.Level.Intermediate, factor);
        }
        else if (docSignRectangle is ZoomRectangle zoomRectangle)
        {
            SetLastZoomLevel(zoomRectangle.ZoomLevel);
        }
        else
        {
            return None;
        }

        // Example: factor 1.2 gives scale 5.0. The field is rescaled, then shrunk further if
        // needed to fit the bar-free display. That final scale divided by renderFactor becomes the
        // stored zoom.
        var scale = GetFactor() * renderFactor;
        var (scaledWidth, scaledHeight) = RectangleHelper.Rescale(signFieldPosition.Width, signFieldPosition.Height, scale);
        var fitScale = scale * RectangleHelper.FindFitScale(sansBarWidth, sansBarHeight, scaledWidth, scaledHeight);
        var (width, height) = RectangleHelper.Rescale(signFieldPosition.Width, signFieldPosition.Height, fitScale);
        LastZoom = (Zoom.Level.Intermediate, fitScale / renderFactor);

        var mayScrollY = DocSigning.CalcScrollY(sansBarHeight, dotHeight, docSignRectangle, height);
        var mayScrollX = DocSigning.CalcScrollX(sansBarWidth, dotWidth, docSignRectangle, width);

        // The result exists only when both scroll values exist. Scrolls are restricted to the
        // drawn size, and the origin uses the updated factor.
        return from scrollX in mayScrollX
               from scrollY in mayScrollY
               let restrictedScrollY = DocSigning.RestrictScrollY(sansBarHeight, height, scrollY)
               let restrictedScrollX = DocSigning.RestrictScrollX(sansBarWidth, width, scrollX)
               let row0 = DocSigning.CalcRow0(signFieldPosition, GetFactor())
               let column0 = DocSigning.CalcColumn0(signFieldPosition, GetFactor())
               select (SKRect.Create((float)column0, (float)row0, width, height), restrictedScrollX, restrictedScrollY);
    }

    /// <summary>
    /// Same as the tuple overload, but the page is measured in 300-dpi pixels. Returns false when
    /// the page dimension or display size is missing.
    /// </summary>
    async Task<bool> RecalculateZoomFactors(int pageNumber)
    {
        var optPageDimension = await ClientAdapter.GetPageDimension(Client, pageNumber).NoSync();
        var maybeDisplay = DriverAdapter.MayGetDisplaySizeSansBar(Driver);

        return optPageDimension
            .SelectMany(page => maybeDisplay, (page, display) =>
            {
                var pageWidthPx = renderFactor * page.Width;
                var pageHeightPx = renderFactor * page.Height;
                return RecalculateZoomFactors(display, (
                    (int)pageWidthPx,
                    (int)pageHeightPx));
            })
            .Match(_ => true, false);
    }

    /// <summary>
    /// The current zoom level and factor, shared by the viewer, the rendering and the signing
    /// rectangle.
    /// </summary>
    protected (Zoom.Level, double)? LastZoom;
    /// <summary>
    /// Set by RecalculateZoomFactors. ZoomIn and ZoomOut pick neighbours from it in its own
    /// enumeration order.
    /// </summary>
    IEnumerable<(Zoom.Level level, double value)> ZoomFactors;
    bool CanZoomIn() =>
        LastZoom is not null && ZoomFactors.Any(x => LastZoom!.Value.Item2 < x.Item2);
    bool CanZoomOut() =>
        LastZoom is not null && ZoomFactors.Any(x => x.Item2 < LastZoom!.Value.Item2);
    /// <summary>
    /// Moves to the first factor, in ZoomFactors order, that is larger than the current one.
    /// </summary>
    void ZoomIn()
    {
        if (LastZoom is not null)
        {
            LastZoom = ZoomFactors.Where(x => LastZoom!.Value.Item2 < x.Item2).First();
        }
    }
    /// <summary>
    /// Moves to the last factor, in ZoomFactors order, that is smaller than the current one.
    /// </summary>
    void ZoomOut()
    {
        if (LastZoom is not null)
        {
            LastZoom = ZoomFactors.Where(x => x.Item2 < LastZoom!.Value.Item2).Last();
        }
    }

    /// <summary>
    /// The driver takes one-based page numbers; page index 0 is shown as 1.
    /// </summary>
    static int ToOneBased(int zeroBasedPageNumber) =>
        1 + zeroBasedPageNumber;

    /// <summary>
    /// Renders one page at the current zoom and sends it to the driver as PNG. Zoom factors are
    /// rebuilt here from the page's point size before the level is applied. Returns false when no
    /// image is decoded, no driver is present or the driver reports an error.
    /// </summary>
    async Task<bool> RenderAndViewPage(
        int numberOfPages, int pageNumber, Zoom.Level? zoomLevel,
        (int displayWidth, int displayHeight) display, IPageDimension page)
    {
        RecalculateZoomFactors(display, ((int)page.Width, (int)page.Height));
        SetLastZoomLevel(zoomLevel);

        var factor = GetFactor();
        // The render dpi follows the zoom factor. Example: factor 1.5 gives 108 dpi and factor 2
        // gives 144.
        var dpi = (int)(defaultDpi * factor);
        var octets = await client.RenderPageToOctets(pageNumber, dpi).NoSync();

        // Missing octets or data that does not decode both leave renderedPage null.
        var renderedPage = octets is null ? null : SKImage.FromEncodedData(octets);
        try
        {
            if (renderedPage is null)
            {
                EventQueue.AddEvent("XmlSigning | ViewDocumentAsync | renderedPage image returned null");
                logger.Error("Could not render a page. Is a document loaded?");
                return false;
            }

            // With no driver, Error.Unknown is used, so the method returns false.
            var error = GetDriver()
                .Map(d => d.SetDocumentViewing(ToPngOctets(renderedPage), ToOneBased(pageNumber), numberOfPages))
                .IfNone(Error.Unknown);
            if (error != Error.None)
            {
                EventQueue.AddEvent($"XmlSigning | ViewDocumentAsync | SetDocumentViewing | {error.ToString()}");
            }

            return error == Error.None;
        }
        finally
        {
            // The decoded image is released on every path once its PNG copy has been handed off.
            renderedPage?.Dispose();
        }
    }

    /// <summary>
    /// Maps a pad wait result to a status. When the signature is to be finished, capture stops
    /// first, then the finish task runs: Right(true) gives success, Right(false) gives fail and
    /// Left gives Repeat. Otherwise Repeat, Next and Prev are checked in that order, and anything
    /// else is fail.
    /// </summary>
    internal static async Task<Returnstatus> ContinueRepeatNextOrCancel(
        WaitResult waitResult
        , Func<Task<Either<Fail, bool>>> getFinishTask, Func<Either<Fail, Unit>> stopCapture)
    {
        if (waitResult.buttonKind.FirstOrDefault() == ButtonKind.Ok)
        {
            EventQueue.AddEvent($"XmlSigning | button {waitResult.buttonKind.FirstOrDefault()} clicked");
        }

        if (ShallContinue(waitResult.signStarted, waitResult.signFinished, waitResult.buttonKind))
        {
            // Capture is stopped before awaiting the finish task; the result of stopCapture is not
            // checked.
            stopCapture();
            var r = await getFinishTask().NoSync();
            return r.Match(
                Right: ok => ok ? Returnstatus.success : Returnstatus.fail,
                Left: _ => Returnstatus.Repeat);
        }
        else
        {
            if (ShallRepeat(waitResult.buttonKind))
            {
                return Returnstatus.Repeat;
            }

            if (ShallNext(waitResult.buttonKind))
            {
                return Returnstatus.next;
            }

            if (ShallPrev(waitResult.buttonKind))
            {
                return Returnstatus.prev;
            }

            return Returnstatus.fail;
        }
    }
}
