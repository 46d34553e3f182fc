/*
 * Shows a document one page at a time on a device display. Pages are rendered through Client,
 * scaled, and pushed to the display through Driver. ViewDocumentAsync drops any earlier button
 * subscription, sets up the DocView buttons, clamps the start page, subscribes ButtonHandler and
 * renders the first page. Each render recomputes ZoomFactors for the rendered page, settles
 * LastZoom, refreshes the zoom buttons and scales the bitmap. Device presses then change
 * pageNumber or LastZoom and go back through the same render path. ZoomFactors must be calculated
 * before any zoom query or step reads it.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NLog;
using Sig.DeviceAPI;
using Sig.PdfClient;
using Sig.SignAPI.Translation;

namespace Sig.SignAPI
{
    internal abstract class DocViewing
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// There will be (n + 1) zoom levels (predefined plus user-defined).
        /// </summary>
        private const int NumberOfIntermediateLevels = 2;
        
        public abstract IDriver Driver { get; internal set; }
        public abstract IClient Client { get; internal set; }

        /// <summary>
        /// Zero-based index of the page on screen. ButtonHandler moves it before clamping, so for a
        /// moment it can sit outside the valid range.
        /// </summary>
        int pageNumber;

        /// <summary>
        /// Unsubscribes the ButtonHandler added by the last ViewDocumentAsync call, so a repeated
        /// call does not leave two handlers attached.
        /// </summary>
        protected Action cancelAction;
        
        /// <summary>
        /// Calculation of these zoom factors happens when a page is viewed.
        /// </summary>
        IEnumerable<(Zoom.Level level, double zoom)> ZoomFactors;

        /// <summary>
        /// Level and scale factor in use. Item2 scales the bitmap and is the reference for zoom
        /// stepping. It stays null until the first SetLastZoomLevel or SetLastZoomFactor call.
        /// </summary>
        protected (Zoom.Level, double)? LastZoom;
        
        /// <summary>
        /// Clamps into 0..numberOfPages-1. With 5 pages, -1 gives 0, 7 gives 4 and 2 stays 2. With
        /// 0 pages, any non-negative input returns -1.
        /// </summary>
        static int LimitPageNumber(int numberOfPages, int pageNumber)
        {
            if (pageNumber < 0)
            {
                return 0;
            }
            else if (numberOfPages <= pageNumber)
            {
                return numberOfPages - 1;
            }

            return pageNumber;
        }

        /// <summary>
        /// Both sizes are truncated by the int casts. For example, factor 0.5 on a width of 1275
        /// gives 637 pixels.
        /// </summary>
        protected static Bitmap ResizeRenderedPage(
            Bitmap renderedPage, double factor)
        {
            return new Bitmap(
                renderedPage,
                (int)(factor * renderedPage.Width),
                (int)(factor * renderedPage.Height));
        }

        /// <summary>
        /// Returns the input bitmap itself when no zoom is set. Otherwise it scales by the stored
        /// factor, whatever level it is tagged with.
        /// </summary>
        Bitmap ResizeRenderedPage(Bitmap renderedPage)
        {
            var result = renderedPage;

            if (LastZoom.HasValue)
            {
                result = ResizeRenderedPage(renderedPage, LastZoom.Value.Item2);
            }
            
            return result;
        }
        
        internal (int width, int height) GetDisplaySizeSansBar() =>
            /*NOTE: We need to know the size available for us to paint the
             document. Since we don't have a 'side menu' we need to think if we
             can paint the full width of the display. This will have an effect
             on how 'FitWidth' works and might also have some effect
             on PDF outputs.*/
            DeviceAPI.Helper.DisplayHelper.GetDisplaySizeSansBar(Driver);

        /// <summary>
        /// Replaces the whole sequence, so the factors always fit the most recently rendered page
        /// and the current display area.
        /// </summary>
        protected void RecalculateZoomFactors(int pageWidth, int pageHeight)
        {
            var displaySizeSansBar = GetDisplaySizeSansBar();
            
            ZoomFactors = Zoom.Factors.Calculate(
                displaySizeSansBar,
                (pageWidth, pageHeight),
                NumberOfIntermediateLevels);
        }

        /// <summary>
        /// Stores a free factor tagged Intermediate, outside the calculated list. Later CanZoomIn
        /// and CanZoomOut compare against this value.
        /// </summary>
        protected void SetLastZoomFactor(double factor)
        {
            LastZoom = (Zoom.Level.Intermediate, factor);
        }
        
        /// <summary>
        /// A requested level is used if ZoomFactors has it; otherwise FitPage is used. A null
        /// request keeps the earlier tuple, factor included, even after ZoomFactors was
        /// recalculated. Only when nothing was ever set does it fall back to FitWidth. First throws
        /// if the chosen level is absent from ZoomFactors.
        /// </summary>
        protected void SetLastZoomLevel(Zoom.Level? zoomLevel)
        {
            if (zoomLevel is not null)
            {
                if (ZoomFactors.Any(x => zoomLevel == x.level))
                {
                    LastZoom = ZoomFactors
                        .Where(x => zoomLevel == x.level)
                        .First();
                }
                else
                {
                    LastZoom = ZoomFactors
                        .Where(x => x.level == Zoom.Level.FitPage)
                        .First();
                }
            }

            if (LastZoom is null)
            {
                LastZoom = ZoomFactors
                    .Where(x => Zoom.Level.FitWidth == x.level)
                    .First();
            }
        }

        /// <summary>
        /// An Error value of 0 means success.
        /// </summary>
        static bool IsSucessful(Error error) => error == 0;

        /// <summary>
        /// The buttons might differ from device to device.
        /// </summary>
        void UpdateDocViewButtons()
        {
            bool HasZoomButtons(ButtonBar bar)
            {
                return bar.Configs.ContainsKey(ButtonKind.ZoomIn) &&
                       bar.Configs.ContainsKey(ButtonKind.ZoomOut);
            }

            var errorGet = Driver.GetButtonConfig(
                out var buttonBar, ButtonBarMode.DocView);

            if (errorGet != 0 || buttonBar is null)
            {
                logger.Error("Could not get the DocView button configuration.");
                
                return;
            }

            if (!HasZoomButtons(buttonBar))
            {
                logger.Warn("This device seems to have no zoom buttons.");
                
                return;
            }
            
            // The entries are read before Clear so they survive it and can be re-added with the
            // new Enabled flags.
            var zoomInButtonConfig = buttonBar.Configs[ButtonKind.ZoomIn];
            var zoomOutButtonConfig = buttonBar.Configs[ButtonKind.ZoomOut];

            zoomInButtonConfig.Enabled = CanZoomIn();
            zoomOutButtonConfig.Enabled = CanZoomOut();
            
            // After this, the configuration sent back holds only the two zoom entries.
            buttonBar.Configs.Clear();
                        
            buttonBar.Configs.Add(
                ButtonKind.ZoomIn,
                zoomInButtonConfig);
            buttonBar.Configs.Add(
                ButtonKind.ZoomOut,
                zoomOutButtonConfig);
            
            var errorSet = Driver.SetButtonConfig(
                buttonBar, false);

            if (errorSet != 0)
            {
                logger.Error("Could not update the DocView buttons.");
            }
        }

        /// <summary>
        /// Back, Forward and the zoom buttons are enabled and shown. Start changes only when an
        /// argument is given. Enabled and Visible get the same flag, so false also hides the
        /// button. Buttons missing from the bar are skipped.
        /// </summary>
        void SetDocViewDeviceButtons(bool? startSignatureButtonEnabled = null)
        {
            void EnableOrDisable(ButtonBar bar, ButtonKind buttonKind, bool enableDisable)
            {
                if (bar.Configs.ContainsKey(buttonKind))
                {
                    bar.Configs[buttonKind].Enabled = enableDisable;
                    bar.Configs[buttonKind].Visible = enableDisable;
                }
            }

            var errorGet = Driver.GetButtonConfig(
                out var buttonBar, ButtonBarMode.DocView);

            if (errorGet != 0 || buttonBar is null)
            {
                logger.Error("Could not get the button configuration.");
                
                return;
            }

            EnableOrDisable(buttonBar, ButtonKind.Back, true);
            EnableOrDisable(buttonBar, ButtonKind.Forward, true);
            EnableOrDisable(buttonBar, ButtonKind.ZoomIn, true);
            EnableOrDisable(buttonBar, ButtonKind.ZoomOut, true);
            
            if (startSignatureButtonEnabled is not null)
            {
                EnableOrDisable(
                    buttonBar,
                    ButtonKind.Start,
                    startSignatureButtonEnabled.Value);
            }
            
            var errorSet = Driver.SetButtonConfig(buttonBar, false);

            if (errorSet != 0)
            {
                logger.Error("Could not set the button configuration.");
            }
        }
        
        /// <summary>
        /// The comparison is strict, so at the largest factor this is false. With factors 0.5, 0.8
        /// and 1.0 and the current value 0.8, it is true.
        /// </summary>
        bool CanZoomIn()
        {
            return LastZoom is not null &&
                ZoomFactors.Any(x => LastZoom.Value.Item2 < x.zoom);
        }

        bool CanZoomOut()
        {
            return LastZoom is not null &&
                ZoomFactors.Any(x => x.zoom < LastZoom.Value.Item2);
        }

        /// <summary>
        /// Takes the first factor above the current one: in the 0.5, 0.8, 1.0 example, 0.8 becomes
        /// 1.0. The caller checks CanZoomIn first, because First throws on an empty match.
        /// </summary>
        void ZoomIn()
        {
            if (LastZoom is not null)
            {
                LastZoom = ZoomFactors
                    .Where(x => LastZoom.Value.Item2 < x.zoom)
                    .First();
            }
        }

        /// <summary>
        /// Takes the last factor below the current one: 0.8 becomes 0.5 in the same example. It is
        /// guarded by CanZoomOut, since Last throws on an empty match.
        /// </summary>
        void ZoomOut()
        {
            if (LastZoom is not null)
            {
                LastZoom = ZoomFactors
                    .Where(x => x.zoom < LastZoom.Value.Item2)
                    .Last();
            }
        }

        /// <summary>
        /// Asks the client for the page count and clamps the requested page against it.
        /// </summary>
        async Task<(int numberOfPages, int limitedPageNumber)>
            GetNumberOfPagesAndLimit(int pageNumber)
        {
            var numberOfPages = await Client.GetNumberOfPagesAsync().NoSync();
            var result = LimitPageNumber(numberOfPages, pageNumber);
            
            return (numberOfPages, result);
        }

        /// <summary>
        /// Order matters here. Factors come from the rendered page, then LastZoom is chosen from
        /// them, then the zoom buttons read both, and only then is the bitmap scaled. A null render
        /// result stops everything before any state changes.
        /// </summary>
        async Task<bool> RenderAndViewPage(
            int numberOfPages,
            int pageNumber,
            Zoom.Level? zoomLevel)
        {
            var renderedPage = await Client.RenderPageAsync(pageNumber, 96).NoSync();

            if (renderedPage is null)
            {
                logger.Error("Could not render a page. Is a document loaded?");
                
                return false;
            }

            RecalculateZoomFactors(renderedPage.Width, renderedPage.Height);

            /* NOTE: The zoomLevel argument must overwrite the LastZoom
             but LastZoom must be set anyhow. */
            SetLastZoomLevel(zoomLevel);
            UpdateDocViewButtons();
            
            var toBeViewed = ResizeRenderedPage(renderedPage);
            
            // The page index and count go to the driver along with the bitmap.
            var s = Driver.SetDocumentViewing(toBeViewed, pageNumber, numberOfPages);
            
            return IsSucessful(s);
        }

        /// <summary>
        /// Forward and Back move the field first and clamping follows. Forward on the last page
        /// clamps back and re-renders that same page. Zoom presses re-render only when a step
        /// exists. Refresh always re-renders, and other buttons are ignored. Passing null as the
        /// level keeps the zoom chosen by ZoomIn or ZoomOut.
        /// </summary>
        async void ButtonHandler(object sender, ButtonEventArgs e)
        {
            var viewPage = false;

            switch (e.ButtonKind)
            {
                case ButtonKind.Forward:
                    ++pageNumber;
                    viewPage = true;
                   break;
                case ButtonKind.Back:
                    --pageNumber;
                    viewPage = true;
                   break;
                case ButtonKind.ZoomIn:

                   if (CanZoomIn())
                   {
                       ZoomIn();
                       viewPage = true;
                   }
                   break;
                case ButtonKind.ZoomOut:

                   if (CanZoomOut())
                   {
                       ZoomOut();
                       viewPage = true;
                   }
                   break;
                case ButtonKind.Refresh:
                    viewPage = true;
                   break;
            }

            if (viewPage)
            {
                // The local pageNumber shadows the field, and the clamped value is written back to
                // the field below.
                var (numberOfPages, pageNumber) =
                    await GetNumberOfPagesAndLimit(this.pageNumber).NoSync();

                this.pageNumber = pageNumber;
                
                if (!(await RenderAndViewPage(
                          numberOfPages, pageNumber, null).NoSync()))
                {
                    logger.Error("Viewing a page failed: {info}",
                    new
                    {
                        pageNumber = pageNumber,
                        numberOfPages = numberOfPages
                    });
                }
            }
        }

        /// <summary>
        /// Any earlier button subscription is removed first. The handler is attached before the
        /// first render, so it stays attached even if that render fails. With no level given, the
        /// first page opens at FitPage.
        /// </summary>
        public async Task<bool> ViewDocumentAsync(
            int startPageNumber,
            Zoom.Level? zoomLevel = null,
            bool? startSignatureButtonEnabled = null)
        {
            if (cancelAction is not null)
            {
                cancelAction.Invoke();
            }
            
            SetDocViewDeviceButtons(
                startSignatureButtonEnabled);

            var (numberOfPages, pageNumber) =
                await GetNumberOfPagesAndLimit(startPageNumber).NoSync();

            this.pageNumber = pageNumber;
            
            Driver.ButtonEvent += ButtonHandler;
            // Replacing cancelAction lets the next call detach exactly this subscription.
            cancelAction = () => { Driver.ButtonEvent -= ButtonHandler; };

            return await RenderAndViewPage(
                       /* Needed to correctly disable the Back and Forward
                        buttons. */
                       numberOfPages,
                       pageNumber,
                       zoomLevel ?? Zoom.Level.FitPage).NoSync();
        }
    }
}
