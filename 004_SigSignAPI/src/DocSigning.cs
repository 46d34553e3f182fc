/*
 * Starts a signature on the pad for a named PDF field, either as a plain pad signature or over a
 * rendered image of the field's page. SignAsync finds the field position, picks the path, and
 * after capture starts hands the wait result to the shared continue, repeat or cancel flow from
 * the base class. On the document path, CalcSignatureRectangle sets the zoom factors and places
 * the field on the display. ShowDocumentAsync then renders the page at 300 dpi, scales it by the
 * same factor, draws the field, and uploads the image and capture rectangle to the driver. The
 * static helpers do the scroll, clamp and colour arithmetic.
 */
using LanguageExt;
using NLog;
using Sig.DeviceAPI;
using Sig.DeviceAPI.Helper;
using Sig.PdfClient;
using Sig.SignAPI.DocSign;
using Sig.SignAPI.Helper;
using Sig.SignAPI.Zoom;
using SkiaSharp;
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using static LanguageExt.Prelude;
using Error = Sig.DeviceAPI.Error;

namespace Sig.SignAPI
{
    internal class DocSigning : Signing
    {
        /// <summary>
        /// PDF page sizes and field positions are in points, 72 per inch, so they are scaled by
        /// renderFactor (300 / 72 ≈ 4.1667) to get pixels of the 300 dpi render.
        /// </summary>
        internal const int defaultDpi = 72;
        const int renderDpi = 300;
        const double renderFactor = (double)renderDpi / (double)defaultDpi;
        static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();

        static HashAlgorithmName hashAlgoSha256 => HashAlgorithmName.SHA256;

        internal DocSigning(IDriver driver, IClient client) : base(driver, client)
        {
        }

        public override async Task<bool> SignAsync(string signFieldName, FieldPosition signFieldPosition, SignatureInfo signatureInfo = null, Behaviour behaviour = null)
            => await SignArgs.Of(signFieldName, signFieldPosition, signatureInfo, behaviour).MapAsync(SignAsync);

        public override async Task<bool> SignAsync(SignArgs signArgs)
        {
            // A position given in the arguments is used as is; otherwise it is looked up on the
            // client by field name, and a lookup failure (Left) becomes null so the method returns
            // false.
            var signFieldPosition = (await OptionAsyncExtensions.MatchAsync(signArgs.signFieldPosition,
                                                                            x => (Either<Fail, FieldPosition>)x,
                                                                            () => ClientAdapter.GetSignatureFieldPosition(Client, signArgs.signFieldName)).NoSync())
                                    .IfLeft(_ => null as FieldPosition);

            if (signFieldPosition == null)
            {
                return false;
            }

            // The document viewer's button handler stops here, so buttons now belong to signing.
            cancelAction?.Invoke();

            var mayDocSignRectangle = signArgs.behaviour.Bind(b => Optional(b.docSignRectangle));
            Error error;
            bool started;

            // ForAll is also true when behaviour is None, so a missing behaviour, like a null
            // docSignRectangle, takes the standard path.
            if (signArgs.behaviour.ForAll(b => b.docSignRectangle == null))
            {
                started = await Task.Run(() =>
                {
                    //do Standard HCL-Signature
                    logger.Info("Performing Standard Sign");
                    signArgs.behaviour.Bind(b => b.rectangle).IfSome(SetRectangle);
                    error = Driver.StartSignatureMode(SignMode.StandardSign);
                    EventQueue.AddEvent("SignAsync | StartSignatureMode | " + error);
                    // A signature already captured on the pad still counts as started, so the wait
                    // below runs in both cases.
                    return error == Error.SUCCESS ||
                           error == Error.IO_ERROR_SIGNATURE_ALREADY_CAPTURED;
                }).NoSync();
            }
            else
            {
                // Never null here, because the else branch is only reached when behaviour holds a
                // docSignRectangle.
                var docSignRectangle = mayDocSignRectangle.IfNoneUnsafe(() => null as SignAPI.DocSign.Rectangle);
                var displaySizeSansBar = DisplayHelper.GetDisplaySizeSansBar(Driver);
                var crop = signArgs.behaviour.Exists(b => b.crop);

                var (rectangle, scrollX, scrollY) = (await CalcSignatureRectangle(signFieldPosition, docSignRectangle, displaySizeSansBar).NoSync())
                                                    .IfNone(() => default((SKRect, int, int)));
                // scrollY is the bottom edge of the field on the display, so the crop rectangle's
                // top is scrollY minus height; with scrollX 50, scrollY 300 and height 100 it
                // starts at (50, 200).
                var cropRectangle = SKRect.Create(scrollX, scrollY - rectangle.Height, rectangle.Width, rectangle.Height);

                async Task<bool> ShowDocumentAsync()
                {
                    // Preparing data for creation of a background image
                    Func<byte[], OptionAsync<SKImage>> createImage = x => Optional(SKImage.FromEncodedData(x)).ToAsync();

                    var pageImage = await OptionalAsync(IClientEx.RenderPageToOctets(Client, signFieldPosition.PageNumber, renderDpi))
                        //Converting bytes to Page image
                        .Bind(createImage)
                        //Resizing Page image
                        .Bind(prev =>
                        {
                            // The resize uses GetFactor(), which CalcSignatureRectangle set before
                            // this runs, so the page matches the pixel rectangle computed there;
                            // each step disposes its input so only the last image survives.
                            var resized = ImageHelper.ResizeKeepingAspectRatio(prev, factor: GetFactor()).ToAsync();
                            prev.Dispose();
                            return resized;
                        })
                        //Drawing the signature empty field on Page image
                        .Map(prev =>
                         {
                             var r = DrawRectangleSkia(prev, rectangle, docSignRectangle.appearance);
                             prev.Dispose();
                             return r;
                         })
                        .IfNoneUnsafe(() => null as SKImage)
                        .NoSync();

                    using (pageImage)
                    {
                        if (pageImage == null)
                        {
                            EventQueue.AddEvent("SignAsync | resizing Page image with Rect failed");
                            return false;
                        }

                        // The page count is sent with the background so the driver gets PageNumber
                        // + 1 together with the total.
                        int Pages = this.Client.GetNumberOfPages();
                        byte[] image = pageImage.Encode().ToArray();

                        if (crop)
                        {
                            // Negative offsets that shift the whole page so the field lands at the
                            // crop position; with the field at (400, 900) and the crop at (50,
                            // 200), the page is drawn at (-350, -700).
                            var x = (int)(cropRectangle.Left - rectangle.Left);
                            var y = (int)(cropRectangle.Top - rectangle.Top);

                            // The cropped image is exactly the display minus its bar, with the
                            // part of the surface outside the page filled with the background
                            // colour.
                            using (var surfaceCreate = SKSurface.Create(new SKImageInfo(displaySizeSansBar.Item1, displaySizeSansBar.Item2)))
                            {
                                surfaceCreate.Canvas.Clear(GetBackgroundColorSkia());
                                surfaceCreate.Canvas.DrawImage(pageImage, x, y);
                                var snapshot = ImageHelper.FlushSnapshot(surfaceCreate);
                                image = snapshot.Encode().ToArray();
                            }
                        }
                        // The pad captures only inside the field as it is shown.
                        error = crop
                            ? GetDriver()
                                .Map(d => d.SetSignatureRectangle((int)cropRectangle.Left, (int)cropRectangle.Top, (int)cropRectangle.Width, (int)cropRectangle.Height,
                                                                  scrollX, scrollY, SignRectOption.NoneStaySame, SignRectScrollCorrect.SignRectNoOption))
                                .IfNone(Error.IO_ERROR)
                            : SetScrolledSignatureRectangle(rectangle, scrollX, scrollY, docSignRectangle);
                        if (error != Error.SUCCESS)
                        {
                            EventQueue.AddEvent("SignAsync | SetSignatureRectangle | " + error);
                            return false;
                        }

                        // Only reached after the capture rectangle was set, so both the rectangle
                        // and the background are on the driver before signature mode starts.
                        error = GetDriver()
                                .Map(x => x.SetSignBackground(image, signFieldPosition.PageNumber + 1, Pages))
                                .IfNone(Error.IO_ERROR);

                        if (error != Error.SUCCESS)
                        {
                            EventQueue.AddEvent("SignAsync | SetSignatureRectangle | " + error);
                            return false;
                        }

                        logger.Info("Performing Document Sign");
                        error = Driver.StartSignatureMode(SignMode.StandardSign);
                        EventQueue.AddEvent("SignAsync | StartSignatureMode | " + error);
                        return error == Error.SUCCESS ||
                               error == Error.IO_ERROR_SIGNATURE_ALREADY_CAPTURED;
                    }
                }

                started = await ShowDocumentAsync().NoSync();
            }

            if (!started)
            {
                return false;
            }

            // Blocks on a worker thread with no timeout until the pad reports a result; behaviour
            // is passed on so WaitFor can apply its options.
            WaitResult waitResult = await Task.Run(() => WaitFor(
                timeout: None,
                driver: Some(Driver),
                behaviour: signArgs.behaviour)).NoSync();

            // The document as it was before this signature, for a repeat.
            var backup = await Client.DownloadPdfAsync().NoSync();
            // Built once and passed both as the sign step and to the repeat task, which restores
            // from the backup before signing again.
            var signTask = GetSignTask(signArgs);

            return await ContinueRepeatOrCancel(waitResult,
                    signTask,
                    GetFinishTask(signArgs),
                    GetRepeatFromBackupTask(backup, signTask),
                    () => DriverAdapter.StopCapture(Driver))
                .NoSync();
        }

        /// <summary>
        /// Gives the field's pixel rectangle in the scaled page image and the clamped scroll
        /// position of its bottom-left corner on the display, or None if page or display size is
        /// missing, the rectangle kind is not handled, or a scroll cannot be computed.
        /// </summary>
        async Task<Option<(SKRect rectangle, int scrollX, int scrollY)>> CalcSignatureRectangle(FieldPosition signFieldPosition, SignAPI.DocSign.Rectangle docSignRectangle, (int Width, int Height) displaySizeSansBar)
        {
            var (sansBarWidth, sansBarHeight) = displaySizeSansBar;
            var (dotWidth, dotHeight) = DisplayHelper.GetPixelSize(Driver);

            if (!await RecalculateZoomFactors(signFieldPosition.PageNumber).NoSync())
            {
                return None;
            }

            switch (docSignRectangle)
            {
                case DocSign.SizeRectangle sizeRectangle:
                    {
                        // A SizeRectangle asks for a target size, so a factor is found that maps
                        // the field's size at render resolution in display dots onto that size.
                        var factorX = FactorFinder.Find((double)sizeRectangle.Width, (double)sizeRectangle.Height, dotWidth * renderFactor * signFieldPosition.Width, dotHeight * renderFactor * signFieldPosition.Height);
                        SetLastZoomFactor(factorX);
                        break;
                    }
                case ZoomRectangle zoomRectangle:
                    {
                        SetLastZoomLevel(zoomRectangle.ZoomLevel);
                        break;
                    }
                default: return None;
            }
            var factor = GetFactor() * renderFactor;
            var (width, height) = DocSign.RectangleHelper.Rescale(signFieldPosition.Width, signFieldPosition.Height, factor);
            // The zoomed field is then scaled again by FindFitScale so it fits inside the display
            // minus the bar; width and height are recomputed at that combined scale.
            var initialScale = factor * DocSign.RectangleHelper.FindFitScale(sansBarWidth, sansBarHeight, width, height);
            (width, height) = DocSign.RectangleHelper.Rescale(signFieldPosition.Width, signFieldPosition.Height, initialScale);
            // Storing the combined scale divided by renderFactor makes GetFactor() below, and the
            // page resize in ShowDocumentAsync, use the fitted scale.
            SetLastZoomFactor(initialScale / renderFactor);

            var mayScrollY = CalcScrollY(sansBarHeight, dotHeight, docSignRectangle, height);
            var mayScrollX = CalcScrollX(sansBarWidth, dotWidth, docSignRectangle, width);

            // Both scroll values must be Some, otherwise the result is None; the field origin is
            // the PDF row and column times GetFactor() times renderFactor.
            return mayScrollX.SelectMany(_ => mayScrollY, (scrollX, scrollY) => new { scrollX, scrollY })
                            .Select(_ => new { _, restrictedScrollY = RestrictScrollY(sansBarHeight, height, _.scrollY) })
                            .Select(_ => new { _, restrictedScrollX = RestrictScrollX(sansBarWidth, width, _._.scrollX) })
                            .Select(_ => new { _, row0 = CalcRow0(signFieldPosition, GetFactor()) })
                            .Select(_ => new { _, column0 = CalcColumn0(signFieldPosition, GetFactor()) })
                            .Select(_ => (SKRect.Create((float)_.column0, (float)_._.row0, width, height), _._._.restrictedScrollX, _._._._.restrictedScrollY));
        }

        /// <summary>
        /// Converts a horizontal distance to pixels by dividing by the dot width; for example
        /// FromLeft 10 with dot width 0.2 gives 50, and FromRight 10 gives displayWidth minus 50
        /// minus width. A dot width of zero or less gives None, and a shape matching both cases
        /// uses FromLeft.
        /// </summary>
        internal static Option<int> CalcScrollX(int displayWidth, double displayDotWidth, SignAPI.DocSign.Rectangle docSignRectangle, int width)
        {
            if (displayDotWidth <= 0)
            {
                return None;
            }
            switch (docSignRectangle)
            {
                case DocSign.IFromLeft fromLeft:
                    {
                        return (int)(fromLeft.FromLeft / displayDotWidth);
                    }
                case DocSign.IFromRight fromRight:
                    {
                        return displayWidth - (int)(fromRight.FromRight / displayDotWidth) - width;
                    }
                default: return None;
            }
        }

        /// <summary>
        /// The result is the field's bottom edge: FromTop adds the height to the converted offset,
        /// FromBottom subtracts the converted offset from the display height. A dot height of zero
        /// or less, or any other shape, gives None.
        /// </summary>
        internal static Option<int> CalcScrollY(int displayHeight, double displayDotHeight, SignAPI.DocSign.Rectangle docSignRectangle, int height)
        {
            if (displayDotHeight <= 0)
            {
                return None;
            }

            switch (docSignRectangle)
            {
                case DocSign.IFromTop fromTop:
                    {
                        return (int)(fromTop.FromTop / displayDotHeight + height);
                    }
                case DocSign.IFromBottom fromBottom:
                    {
                        return displayHeight - (int)(fromBottom.FromBottom / displayDotHeight);
                    }
                default: return None;
            }
        }

        /// <summary>
        /// Keeps the bottom edge between height and displayHeight so the field is not pushed off
        /// the top or bottom; with height 100 and display 480, 50 becomes 100 and 600 becomes 480.
        /// </summary>
        internal static int RestrictScrollY(int displayHeight, int height, int scrollY) => Math.Max(height, Math.Min(scrollY, displayHeight));

        /// <summary>
        /// Keeps the left edge between 0 and displayWidth minus width; a field wider than the
        /// display is placed at 0.
        /// </summary>
        internal static int RestrictScrollX(int displayWidth, int width, int scrollX) => Math.Max(0, Math.Min(scrollX, displayWidth - width));

        internal static int CalcRow0(FieldPosition signFieldPosition, double factor) => (int)(factor * renderFactor * signFieldPosition.Row0);

        internal static int CalcColumn0(FieldPosition signFieldPosition, double factor) => (int)(factor * renderFactor * signFieldPosition.Column0);

        /// <summary>
        /// Page size in points is scaled by renderFactor to pixels; the result is true when both
        /// page and display size are available and false if either is missing.
        /// </summary>
        async Task<bool> RecalculateZoomFactors(int pageNumber)
        {
            var mayPage = await ClientAdapter.GetPageDimension(Client, pageNumber).NoSync();
            var maybeDisplay = DriverAdapter.MayGetDisplaySizeSansBar(Driver);
            return mayPage.SelectMany(_ => maybeDisplay, (page, display) => RecalculateZoomFactors(display, ((int)(renderFactor * page.Width), (int)(renderFactor * page.Height))))
                          .Match(_ => true, false);
        }

        /// <summary>
        /// Copies the page onto a new surface of the same size, then draws the field on it; the
        /// caller disposes the input page.
        /// </summary>
        internal static SKImage DrawRectangleSkia(SKImage page, SKRect rect, SignAPI.DocSign.Appearance appearance)
        {
            var surfaceCreate = SKSurface.Create(page.Info);
            surfaceCreate.Canvas.DrawImage(page, 0, 0);
            if (SKColors.Transparent != appearance.color)
            {
                // The fill is drawn over the page, and the border over the fill.
                surfaceCreate.Canvas.DrawRect(rect, new SKPaint { Color = appearance.color, Style = SKPaintStyle.Fill });
            }
            surfaceCreate.Canvas.DrawRect(rect, new SKPaint { Color = appearance.borderColor, StrokeWidth = (float)appearance.borderWidth, Style = SKPaintStyle.Stroke });
            return ImageHelper.FlushSnapshot(surfaceCreate);
        }

        internal static SKColor GetBackgroundColorSkia()
        {
            // Moves the top 5 bits into the low byte, the middle 6 bits into bits 10 to 15 and the
            // low 5 bits into bits 19 to 23, each shifted up so it fills the top of its 8-bit
            // channel, and sets alpha to 0xFF.
            int BGR565ToARGB(ushort backgroundColor) => ((backgroundColor >> 11) << 3) | ((((backgroundColor >> 5) & 0x3F) << 8) << 2) | (((backgroundColor & 0x1F) << 16) << 3) | unchecked((int)0xFF000000);

            return new SKColor((uint)BGR565ToARGB(0x85_55));
        }
    }
}
