/*
 * Signs a document field directly on the pad's display. When the behaviour carries a document
 * rectangle, it works out a zoom and where the field lands on screen, then configures the pad's
 * signature rectangle. It renders the page as the background, starts capture and waits for a
 * button; without a document rectangle it defers to the base signing run. CalcSignatureRectangle
 * stores the fitted zoom, and GetFactor reads it back, so the page resize and the field
 * coordinates depend on that call running first.
 */
namespace Sig.SignAPI
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Threading.Tasks;
    using DeviceAPI;
    using DeviceAPI.Helper;
    using DocSign;
    using LanguageExt;
    using NLog;
    using PdfClient;
    using Stamp;
    using static LanguageExt.Prelude;
    using Rectangle = System.Drawing.Rectangle;

    internal class DocSigning : Signing, IDisposable
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private const int defaultDpi = 72;

        private const int renderDpi = 150;

        /// <summary>
        /// Converts PDF points (72 per inch) to pixels of a page rendered at 150 dpi, about 2.083.
        /// </summary>
        private const double renderFactor = (double)renderDpi / defaultDpi;

        internal DocSigning(IDriver driver, IClient client) : base(driver, client)
        {
        }

        public override async Task<bool> SignAsync(string signFieldName, FieldPosition signFieldPosition, SignatureInfo signatureInfo = null, Behaviour behaviour = null)
        {
            if (behaviour == null || behaviour.docSignRectangle == null)
            {
                return await base.SignAsync(signFieldName, signFieldPosition, signatureInfo, behaviour);
            }

            // Runs the base class's cancelAction, if one is set, before the pad is reconfigured.
            cancelAction?.Invoke();

            DocSign.Rectangle docSignRectangle = behaviour.docSignRectangle;
            bool crop = behaviour.crop;

            (int Width, int Height) displaySizeSansBar = DisplayHelper.GetDisplaySizeSansBar(Driver);
            (Rectangle rectangle, int scrollX, int scrollY)? signRectInfo =
                await CalcSignatureRectangle(signFieldPosition, docSignRectangle, displaySizeSansBar);
            // Null when the page dimensions are missing, the rectangle kind is unknown, or no
            // anchor edge is given.
            if (!signRectInfo.HasValue)
            {
                return false;
            }

            // These flags only reach the pad in the non-crop branch below.
            SignRectScrollCorrect scrollCorrect = 0;
            if (docSignRectangle is IFromRight)
            {
                scrollCorrect |= SignRectScrollCorrect.SCRECT_SCROLL_CORRECT_HOR;
            }

            if (docSignRectangle is IFromTop)
            {
                scrollCorrect |= SignRectScrollCorrect.SCRECT_SCROLL_CORRECT_VER;
            }

            (Rectangle rectangle, int scrollX, int scrollY) = signRectInfo.Value;
            // scrollY marks the bottom edge of the field on the display, so the top is scrollY
            // minus the height: scrollX 100, scrollY 300, height 80 gives a box at (100, 220).
            var cropRectangle = new Rectangle(scrollX, scrollY - rectangle.Height, rectangle.Width, rectangle.Height);

            Error error;
            if (crop)
            {
                // Crop mode hands the pad display coordinates and no zoom option or scroll
                // correction.
                error = base.Driver.SetSignatureRectangle(
                    cropRectangle.Left, cropRectangle.Top, cropRectangle.Width, cropRectangle.Height,
                    scrollX, scrollY, 0, 0);
            }
            else
            {
                // Without cropping, the rectangle stays in rendered-page coordinates and the pad
                // positions it from the scroll values and correction flags.
                error = base.Driver.SetSignatureRectangle(
                    rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height,
                    scrollX, scrollY, SignRectOption.SCRECT_ADVANTUREZOOMED, scrollCorrect);
            }

            if (error != Error.NONE)
            {
                return false;
            }

            Bitmap page = await Client.RenderPageAsync(signFieldPosition.PageNumber, renderDpi).NoSync();
            if (page == null)
            {
                return false;
            }

            // Scaling by the stored zoom makes the page match the coordinates that
            // CalcSignatureRectangle computed with the same factor.
            Bitmap renderedPage = DocViewing.ResizeRenderedPage(page, GetFactor());
            DrawRectangle(renderedPage, rectangle, docSignRectangle.appearance);

            if (crop)
            {
                Bitmap background = new Bitmap(displaySizeSansBar.Width, displaySizeSansBar.Height);
                using (Graphics gfx = Graphics.FromImage(background))
                {
                    gfx.Clear(GetBackgroundColor());
                    // The offsets move the page so the field lands on the crop box: field left 500
                    // and crop left 100 give deltaX -400.
                    int deltaX = cropRectangle.Left - rectangle.Left;
                    int deltaY = cropRectangle.Top - rectangle.Top;
                    gfx.DrawImage(renderedPage, deltaX, deltaY);

                    error = Driver.SetSignBackground(background);
                }
            }
            else
            {
                error = Driver.SetSignBackground(renderedPage);
            }

            if (error != Error.NONE)
            {
                return false;
            }

            if (Driver.StartSignatureMode(SignMode.SIG_SGN_CAPT_DOC) != Error.NONE)
            {
                return false;
            }

            if (error != Error.NONE && Error.WARN_BACKGROUND_NOT_SET != error)
            {
                return false;
            }

            (bool isComplete, ButtonKind? kind) = await this.WaitFor().NoSync();
            if (isComplete)
            {
                Driver.StopSignatureCapture();
            }
            else
            {
                return kind == ButtonKind.KEY_GLOBAL_CANCEL && await SignAsync(signFieldName, signFieldPosition, signatureInfo, behaviour).NoSync();
            }

            // A null signatureInfo becomes None.
            return await this.FinishSigningAsync(signFieldName, signFieldPosition, Optional(signatureInfo), behaviour).NoSync();
        }

        /// <summary>
        /// Returns the field rectangle in rendered-page pixels plus the display position of its
        /// left and bottom edges, or null on any failure.
        /// </summary>
        private async Task<(Rectangle Rectangle, int ScrollX, int ScrollY)?>
            CalcSignatureRectangle(FieldPosition signFieldPosition, DocSign.Rectangle docSignRectangle, (int sansBarWidth, int sansBarHeight) displaySizeSansBar)
        {
            (int sansBarWidth, int sansBarHeight) = displaySizeSansBar;
            (double dotWidth, double dotHeight) = Sig.DeviceAPI.Helper.DisplayHelper.GetPixelSize(Driver);

            // The page size must be set before a zoom factor or level is stored.
            if (!await RecalculateZoomFactors(signFieldPosition.PageNumber).NoSync())
            {
                return null;
            }

            switch (docSignRectangle)
            {
                case SizeRectangle sz:
                {
                    // The field size in rendered pixels is multiplied by the display's pixel size
                    // before the zoom is fitted to the requested size.
                    double zoomFactor = Zoom.FactorFinder.Find(sz.Width, sz.Height, dotWidth * renderFactor * signFieldPosition.Width, dotHeight * renderFactor * signFieldPosition.Height);
                    SetLastZoomFactor(zoomFactor);

                    break;
                }
                case ZoomRectangle zr:
                    SetLastZoomLevel(zr.ZoomLevel);
                    break;
                default:
                    return null;
            }

            // Points to display pixels: zoom 1.0 turns a 144-point-wide field into about 300
            // pixels.
            double factor = GetFactor() * renderFactor;
            (int rescaleRow, int rescaleColumn) =
                RectangleHelper.Rescale(signFieldPosition.Width, signFieldPosition.Height, factor);

            // Shrinks the scale as needed so the field fits the display without its bar.
            double fitScale = factor * RectangleHelper.FindFitScale(sansBarWidth, sansBarHeight, rescaleRow, rescaleColumn);

            (int fitRow, int fitColumn) =
                RectangleHelper.Rescale(signFieldPosition.Width, signFieldPosition.Height, fitScale);
            // Storing the fitted scale, divided back to a zoom, makes every later GetFactor call
            // use it.
            SetLastZoomFactor(fitScale / renderFactor);

            int? scrollY = CalcScrollY(sansBarHeight, dotHeight, docSignRectangle, fitColumn);
            int? scrollX = CalcScrollX(sansBarWidth, dotWidth, docSignRectangle, fitRow);
            if (scrollX == null || scrollY == null)
            {
                return null;
            }

            scrollY = RestrictScrollY(sansBarHeight, fitColumn, scrollY.Value);
            scrollX = RestrictScrollX(sansBarWidth, fitRow, scrollX.Value);

            int row0 = CalcRow0(signFieldPosition, GetFactor());
            int column0 = CalcColumn0(signFieldPosition, GetFactor());

            return (new Rectangle(column0, row0, fitRow, fitColumn), scrollX.Value, scrollY.Value);
        }

        /// <summary>
        /// Item2 of LastZoom holds the factor; 1.0 when no zoom has been stored.
        /// </summary>
        private double GetFactor()
        {
            if (!LastZoom.HasValue)
            {
                return 1.0;
            }

            return LastZoom.Value.Item2;
        }

        /// <summary>
        /// Distances are divided by the pixel size to give display pixels; FromRight yields the
        /// left edge, e.g. width 800, offset 20 px, field 300 gives 480.
        /// </summary>
        private static int? CalcScrollX(int displayWidth, double displayDotWidth, DocSign.Rectangle docSignRectangle, int width)
        {
            if (docSignRectangle is IFromLeft fromLeft)
            {
                return (int)(fromLeft.FromLeft / displayDotWidth);
            }

            if (docSignRectangle is IFromRight fromRight)
            {
                return displayWidth - (int)(fromRight.FromRight / displayDotWidth) - width;
            }

            return null;
        }

        /// <summary>
        /// Returns the bottom edge: FromTop 10 at pixel size 0.5 with height 150 gives 170.
        /// </summary>
        private static int? CalcScrollY(int displayHeight, double displayDotHeight, DocSign.Rectangle docSignRectangle, int height)
        {
            if (docSignRectangle is IFromTop fromTop)
            {
                return (int)(fromTop.FromTop / displayDotHeight + height);
            }

            if (docSignRectangle is IFromBottom fromBottom)
            {
                return displayHeight - (int)(fromBottom.FromBottom / displayDotHeight);
            }

            return null;
        }

        /// <summary>
        /// Keeps the box inside the display: the top (scrollY minus height) stays at or below 0's
        /// edge and the bottom at most displayHeight; a box taller than the display gets height.
        /// </summary>
        private static int RestrictScrollY(int displayHeight, int height, int scrollY)
        {
            return Math.Max(height, Math.Min(scrollY, displayHeight));
        }

        /// <summary>
        /// A field wider than the display ends at 0.
        /// </summary>
        private static int RestrictScrollX(int displayWidth, int width, int scrollX)
        {
            return Math.Max(0, Math.Min(scrollX, displayWidth - width));
        }

        /// <summary>
        /// Field origin scaled like the page, truncated toward zero.
        /// </summary>
        private static int CalcRow0(FieldPosition signFieldPosition, double factor)
        {
            return (int)(factor * renderFactor * signFieldPosition.Row0);
        }

        private static int CalcColumn0(FieldPosition signFieldPosition, double factor)
        {
            return (int)(factor * renderFactor * signFieldPosition.Column0);
        }
        private async Task<bool> RecalculateZoomFactors(int pageNumber)
        {
            // pageNumber is used as a zero-based index; a missing list or index out of range gives
            // false.
            IPageDimension page = (await Client.GetPagesAsync().NoSync())?.ElementAtOrDefault(pageNumber);
            if (page == null)
            {
                return false;
            }

            RecalculateZoomFactors((int)(renderFactor * page.Width), (int)(renderFactor * page.Height));

            return true;
        }
        private static void DrawRectangle(Bitmap page, Rectangle rect, Appearance appearance)
        {
            using (var graphics = Graphics.FromImage(page))
            {
                if (Color.Transparent != appearance.color)
                {
                    graphics.FillRectangle(new SolidBrush(appearance.color), rect);
                }

                var pen = new Pen(appearance.borderColor, appearance.borderWidth) { Width = appearance.borderWidth };
                graphics.DrawRectangle(pen, rect);
            }
        }

        /// <summary>
        /// Unpacks a 16-bit value: its top 5 bits go to the low byte, the middle 6 to the second
        /// byte and the low 5 to the third, each shifted to the high end; 0xFFFF gives 0xFFF8FCF8.
        /// </summary>
        private static Color GetBackgroundColor()
        {
            int BGR565ToARGB(ushort backgroundColor)
            {
                return
                    (backgroundColor >> 11 << 3) |
                    (((backgroundColor >> 5) & 63) << 8 << 2) |
                    ((backgroundColor & 31) << 16 << 3) |
                    unchecked((int)0xff000000);
            }

            return Color.FromArgb(BGR565ToARGB(34133));
        }
    }
}
