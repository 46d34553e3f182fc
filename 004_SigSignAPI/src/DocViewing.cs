using LanguageExt;
using Sig.DeviceAPI;
using Sig.PdfClient;
using Sig.SignAPI.Helper;
using Sig.SignAPI.Zoom;
using SkiaSharp;
using static LanguageExt.Prelude;
using static Sig.DeviceAPI.ButtonKind;
using Error = Sig.DeviceAPI.Error;
namespace Sig.SignAPI;

/// <summary>
/// Used to view documents.
/// </summary>
internal abstract class DocViewing
{
    /// <summary>
    /// Number of zoom steps placed between the computed levels, passed to Factors.Calculate.
    /// </summary>
    private const int NumberOfIntermediateLevels = 2;
    private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    private int pageNumber;
    protected Action? cancelAction;
    private IEnumerable<(Zoom.Level Level, double Factor)>? ZoomFactors;
    protected (Zoom.Level Level, double Factor)? lastZoom;
    /// <summary>
    /// The device driver.
    /// </summary>
    public abstract IDriver Driver { get; internal set; }

    /// <summary>
    /// The PDF client.
    /// </summary>
    public abstract IClient Client { get; internal set; }

    /// <summary>
    /// Decides whether the <see cref="IDriver"/> is actually a <see cref="DeviceAPI.Driver"/>.
    /// </summary>
    /// <param name="Driver">A <see cref="IDriver"/>.</param>
    /// <returns>None, if <see cref="Driver"/> is <em>not</em> an instance of <see cref="DeviceAPI.Driver"/>.</returns>
    private protected static Option<DeviceAPI.Driver> AsDriver(IDriver Driver) =>
        (Driver is DeviceAPI.Driver Driver_)
        ? Some(Driver_)
        : None;

    /// <summary>
    /// Gets the <see cref="IDriver"/> as a <see cref="DeviceAPI.Driver"/> when possible.
    /// </summary>
    private protected Option<DeviceAPI.Driver> GetDriver() => AsDriver(Driver);

    // ---------------------------------
    // Limiting and normalizing page number.

    /// <summary>
    /// Ensure that <paramref name="pageNumber"/> is within the range of 0 and the index of the last page.
    /// </summary>
    /// <param name="numberOfPages">The number of pages in the document.</param>
    /// <param name="pageNumber">A page number.</param>
    /// <remarks>Usecase: Modifying the page number.</remarks>
    private static int LimitPageNumber(int numberOfPages, int pageNumber) =>
        (pageNumber < 0)
        ? 0
        : ((numberOfPages <= pageNumber)
           ? numberOfPages - 1
           : pageNumber);

    /// <summary>
    /// On documents page change and document load, recalculate
    /// the zoom factors.
    /// </summary>
    /// <param name="displaySize">WxH</param>
    /// <param name="pageSize">WxH</param>
    protected Unit RecalculateZoomFactors((int W, int H) displaySize, (int Width, int Height) pageSize)
    {
        var page = (W: (double)pageSize.Width,
                    H: (double)pageSize.Height);
        ZoomFactors = Factors.Calculate(displaySize, page, NumberOfIntermediateLevels);
        return unit;
    }

    protected void SetLastZoomFactor(double factor)
    {
        // Stored as Intermediate because a factor set directly does not have to match any computed
        // level; zooming then moves to the nearest computed factor above or below it.
        lastZoom = (Level: Zoom.Level.Intermediate, Factor: factor);
    }

    /// <summary>
    /// Compute via <see cref="ZoomFactors"/> the last zoom used by the user,
    /// that is, the <see cref="Zoom.Level"/> that users likely expect
    /// when they display a document.
    /// </summary>
    /// <param name="zoomLevel">Specific zoom level to prefer.</param>
    protected void SetLastZoomLevel(Zoom.Level? zoomLevel)
    {
       // When the user has chosen a zoom level via API,
       // this preferred zoom level should change to this very
       // zoom level.
        if(zoomLevel.HasValue)
        {
            // A requested level that is not among the computed factors falls back to FitPage, so a
            // level chosen through the API always picks some factor.
            if (ZoomFactors.Any(x => zoomLevel == x.Level))
            {
                // This stores the factor computed for the current page, so a named level such as
                // FitWidth is worked out again for each page size.
                lastZoom = ZoomFactors.Where(x => zoomLevel == x.Level).First();
            }
            else
            {
                lastZoom = ZoomFactors.Where(x => x.Level == Zoom.Level.FitPage).First();
            }

        }

        // When no zoom level has been set yet, the preferred
        // zoom level falls back to fit width.
        if (lastZoom is null)
        {
            // Runs only when no level was requested and none was kept from earlier, so a kept
            // choice survives page changes.
            lastZoom = ZoomFactors.Where(x => Zoom.Level.FitWidth == x.Level).First();
        }
    }

    // ---------------------------------
    // Queries related to the current page number.

    /// <summary>
    /// Decides whether the document has a successor page.
    /// </summary>
    /// <param name="pageNumber">the current page number</param>
    private async Task<bool> HasNext(int pageNumber) =>
        pageNumber + 1 is var succ
        && await Client.GetNumberOfPagesAsync().NoSync() is var numberOfPages
        && succ < numberOfPages;

    /// <summary>
    /// Decides whether the document has a precursor page.
    /// </summary>
    /// <param name="pageNumber">the current page number</param>
    private async Task<bool> HasPrev(int pageNumber) =>
        0 < pageNumber
        && await Client.GetNumberOfPagesAsync().NoSync() is var numberOfPages
        && 0 < numberOfPages;

    /// <summary>
    /// Gets the number of pages in the document and the limited provided page number, pageNumber.
    /// </summary>
    /// <param name="pageNumber">A page number.</param>
    /// <remarks>Usecase: Checking the number of pages in the document and limiting the page number for display.</remarks>
    private async Task<(int NumberOfPages, int LimitedPageNumber)> GetNumberOfPagesAndLimit(int pageNumber)
    {
        var numOP = await Client.GetNumberOfPagesAsync().NoSync();
        // With zero pages the clamp yields -1, which no later step treats as a valid page.
        return (numOP, LimitPageNumber(numOP, pageNumber));
    }

    // ---------------------------------
    // Rendering.

    /// <summary>
    /// Gets dimensions of the display and the rendered page, renders the page and displays it on the device.
    /// </summary>
    /// <param name="numberOfPages">The total number of pages in the document.</param>
    /// <param name="pageNumber">The index of the page to render and display on the device.</param>
    /// <param name="zoomLevel">Optional zoom level from Zoom.Level.
    /// Only not null at page viewing initialization. Later calls should take <see cref="lastZoom"/>.
    /// </param>
    private async Task<bool> GetSizesRenderAndViewPage(int numberOfPages, int pageNumber, Zoom.Level? zoomLevel)
    {
        var maybePage = await ClientAdapter.GetPageDimension(Client, pageNumber);
        var maybeDisplay = DriverAdapter.MayGetDisplaySizeSansBar(Driver);
        return await await maybePage.ToAsync()
                   .SelectMany(page => maybeDisplay.ToAsync(),
                               (page, display) => RenderAndViewPage(numberOfPages, pageNumber, zoomLevel, display, page))
                   .IfNone(Task.FromResult(false));
    }

    private protected double GetFactor()
    {
        if (lastZoom == null)
        {
            // Before any zoom is set the page is rendered at its native size, which is 72 dpi.
            return 1;
        }
        else
        {
            return lastZoom.Value.Factor;
        }
    }

    /// <summary>
    /// Renders the page, pageNumber, using the the specified zoom level and displays the rendered page on the buttonless screen.
    /// </summary>
    /// <param name="pageNumber">The index of the page to render and display on the device.</param>
    /// <param name="zoomLevel">The zoom level to use when rendering the page.</param>
    /// <param name="display">Width and height of the display.</param>
    /// <param name="page">The page to render.</param>
    /// <param name="numberOfPages">Total number of pages in the document. Used by the proprietary method <see cref="DeviceAPI.Driver.SetDocumentViewing(byte[], int, int)"/> of the driver.</param>
    /// <remarks>Use case: Rendering a page.</remarks>
    private async Task<bool> RenderAndViewPage(int numberOfPages, int pageNumber, Zoom.Level? zoomLevel, (int W, int H) display, IPageDimension page)
    {
        // The factors depend on both display and page size, so they are rebuilt for every page;
        // pages of different sizes get their own FitPage and FitWidth factors.
        RecalculateZoomFactors(display, ((int)page.Width, (int)page.Height));
        SetLastZoomLevel(zoomLevel);

        // The render resolution follows the factor, for example a factor of 1.5 gives 108 dpi and
        // 2 gives 144 dpi.
        var dpi = (int)(72 * GetFactor()); // 72 dpi, PDF default

        using (var renderedPage = await Client.RenderPageToOctets(pageNumber, dpi).NoSync() is var bytes
                            && bytes is not null
                             ? SKImage.FromEncodedData(bytes)
                             : null)
        {
            // A null or undecodable result from the client ends up here, and no buttons are
            // updated and nothing is sent to the device.
            if (renderedPage is null)
            {
                logger.Error("Could not render a page. Is a document loaded?");
                return false;
            }

            // Buttons are updated before the page is sent, so enabled states match the page number
            // and zoom about to be shown.
            await UpdateDocViewButtons();

            // When Driver is not a DeviceAPI.Driver there is no call that shows a document, and
            // the result is reported as Error.Unknown, which counts as failure.
            var error = GetDriver()
                       .Map(d => d.SetDocumentViewing(ImageHelper.ToPngOctets(renderedPage), ToOneBased(pageNumber), numberOfPages))
                       .IfNone(() => Error.Unknown);


            EventQueue.AddEvent("ViewDocumentAsync | SetDocumentViewing | " + error);
            return IsSucessful(error);
        }
    }

    private async Task UpdateDocViewButtons()
    {
        // Without a button bar the page is still shown; only the button states stay as they were.
        if (Driver.GetButtonConfig(out var bar, ButtonBarMode.DocView) != Error.Success || bar is null)
        {
            EventQueue.AddEvent("ViewDocumentAsync | GetButtonConfig | Error ");
            logger.Error("Could not get the DocView button configuration.");
            return;
        }

        // Only buttons whose state actually changed are written back, so after Clear the bar holds
        // just the changed entries and the rest are left out of it.
        var configs = await GetChanged(bar.Configs.Values.ToSeq()).NoSync();
        bar.Configs.Clear();
        configs.Do(c => bar.Configs.Add(c.Kind, c));

        var error = Driver.SetButtonConfig(bar, false);
        EventQueue.AddEvent("ViewDocumentAsync | SetButtonConfig | " + error);
    }

    private async Task<Seq<ButtonConfig>> GetChanged(Seq<ButtonConfig> cs)
    {
        var cs_updated = await Task.WhenAll(
          cs.Map(async c => ShouldBeSkipped(c.Kind)
                           ? None
                           : await MayGetChanged(c))
            .ToArray());

        // Flattens the options, dropping buttons that were skipped or unchanged.
        return cs_updated.ToSeq().Bind(x => x.ToSeq());
    }

    private LanguageExt.Option<bool> startSignatureButtonEnabled = None;

    private bool ShouldBeSkipped(ButtonKind kind) =>
        StartSignature == kind && startSignatureButtonEnabled.IsNone;

    private async Task<bool> ShouldBeEnabled(ButtonKind kind) =>
        kind switch
        {
            NextPageButton => await HasNext(pageNumber),
            PrevPageButton => await HasPrev(pageNumber),
            ButtonKind.ZoomIn => CanZoomIn(),
            ButtonKind.ZoomOut => CanZoomOut(),
            DocViewZoom => true,
            GoToPage => true,
            StartSignature => startSignatureButtonEnabled.IfNone(false),
            _ => false
        };

    private bool ShouldBeVisible(ButtonKind kind) =>
        kind switch
        {
            NextPageButton
            or PrevPageButton
            or ButtonKind.ZoomIn
            or ButtonKind.ZoomOut => true,
            StartSignature =>
                startSignatureButtonEnabled.IfNone(false),
            DocViewZoom => true,
            GoToPage => true,
            _ => false
        };

    private async Task<Option<ButtonConfig>> MayGetChanged(ButtonConfig c)
    {
        var visible = ShouldBeVisible(c.Kind);
        var enabled = await ShouldBeEnabled(c.Kind).NoSync();
        var changed = MayGetChanged(c, visible, enabled);
        return changed;
    }

    private static Option<ButtonConfig> MayGetChanged(ButtonConfig c, bool visible, bool enabled) =>
        c.Visible != visible || c.Enabled != enabled
                ? Some(Change(c, visible, enabled))
                : None;

    private static ButtonConfig Change(ButtonConfig c, bool visible, bool enabled)
    {
        // Changes the config in place, so the same object read from the bar is the one added back
        // to it.
        c.Visible = visible;
        c.Enabled = enabled;
        return c;
    }

    private bool CanZoomIn() => lastZoom.HasValue && ZoomFactors.Any(x => lastZoom.Value.Factor < x.Factor);

    private bool CanZoomOut() => lastZoom.HasValue && ZoomFactors.Any(x => x.Factor < lastZoom.Value.Factor);

    private void ZoomIn()
    {
        if (lastZoom.HasValue)
        {
            // First takes the nearest larger factor, and Last in ZoomOut the nearest smaller one;
            // both rely on Factors.Calculate returning factors in ascending order. Callers check
            // CanZoomIn and CanZoomOut first, so First and Last never run on an empty sequence.
            lastZoom = ZoomFactors.Where(x => lastZoom.Value.Factor < x.Factor).First();
        }
    }

    private void ZoomOut()
    {
        if (lastZoom.HasValue)
        {
            lastZoom = ZoomFactors.Where(x => x.Factor < lastZoom.Value.Factor).Last();
        }
    }

    /// <summary>
    /// Decides whether an error is a success.
    /// </summary>
    private static bool IsSucessful(Error error) => error == Error.Success;

    /// <summary>
    /// Convert zero-based to one-based.<br/>
    /// Page numbers are zero-based here, while the device
    /// expects one-based page numbers, so we need to
    /// convert.
    /// </summary>
    /// <param name="zeroBasedPageNumber">which page is to be displayed?</param>
    private static int ToOneBased(int zeroBasedPageNumber) =>
        1 + zeroBasedPageNumber;

    /// <summary>
    /// Handler of button events for if the user selects new pages and
    ///  zoom level. Gets the number of pages and the page number from
    /// the device,
    /// limits the page number, get the dimension of the page and
    /// displays the new page.
    /// </summary>
    /// <param name="sender">The driver.</param>
    /// <param name="e">The event arguments containing the kind of button event and the zoom level to use when viewing the new page.</param>
    async void ButtonHandler(object? sender, ButtonEventArgs e)
    {
        switch (e.ButtonKind)
        {
            case NextPageButton:
                pageNumber++;
                // Next and previous only move the counter here, so it can step past either end;
                // the GoToPage branch clamps it against the current page count before any
                // rendering.
                goto case GoToPage;
            case PrevPageButton:
                pageNumber--;
                goto case GoToPage;

            case ButtonKind.ZoomIn:
                if (CanZoomIn())
                {
                    ZoomIn();
                    goto case GoToPage;
                }
                break;

            case ButtonKind.ZoomOut:
                if (CanZoomOut())
                {
                    ZoomOut();
                    goto case GoToPage;
                }
                break;

            case GoToPage:
                // Reads the page count again on every button press, so a document that has changed
                // since viewing began is still clamped correctly.
                var (numberOfPages, limitedPageNumber) = await GetNumberOfPagesAndLimit(pageNumber).NoSync();
                pageNumber = limitedPageNumber;

                // Passing null keeps the factor in lastZoom, so paging and zooming keep the zoom the
                // user last picked instead of going back to the initial level.
                if (!await GetSizesRenderAndViewPage(numberOfPages, pageNumber, null).NoSync())
                    logger.Error("Viewing a page failed: {info}", new { page = pageNumber, of = numberOfPages });
                break;
        }
    }

    /// <summary>
    /// Views a document.
    /// </summary>
    /// <param name="startPageNumber">which page is to be displayed when the document is first displayed</param>
    /// <param name="zoomLevel">What zoom level should be initially used to display the page?</param>
    /// <param name="startSignatureButtonEnabled">Should the start signature button's Enabled be true.</param>
    public async Task<bool> ViewDocumentAsync(int startPageNumber, Zoom.Level? zoomLevel = null, bool? startSignatureButtonEnabled = null)
    {
        // Detaches the handler from any earlier viewing first, so repeated calls never subscribe
        // ButtonHandler twice and one press never moves two pages.
        cancelAction?.Invoke();

        EventQueue.ClearAllEvents();
        EventQueue.AddEvent("ViewDocumentAsync | Started");
        this.startSignatureButtonEnabled = Optional(startSignatureButtonEnabled);

        var (numberOfPages, limitedPageNumber) = await GetNumberOfPagesAndLimit(startPageNumber).NoSync();
        pageNumber = limitedPageNumber;
        // The handler is attached only after pageNumber is clamped, so the first button event
        // always starts from a valid page.
        Driver.ButtonEvent += ButtonHandler;
        cancelAction = () => Driver.ButtonEvent -= ButtonHandler;

        // Only this first render passes a zoom level, and with none given it asks for FitPage.
        return await GetSizesRenderAndViewPage(numberOfPages, pageNumber, zoomLevel ?? Level.FitPage).NoSync();
    }
}
