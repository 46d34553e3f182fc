/*
 * Picks a page zoom factor from the display size and the rendered page size for a given zoom
 * Level.
 */
namespace Sig.SignAPI.Zoom
{
    internal class Fitter
    {
        private const double max = 1.5;

        private static double CalculateFitHeightFactor((int, int) display, (double, double) renderedPage)
        {
            var (_, displayHeight) = display;
            var (_, pageHeight) = renderedPage;

            // The int is divided by a double, so a zero page height gives infinity or NaN rather
            // than an exception.
            return displayHeight/pageHeight;
        }

        private static double CalculateFitWidthFactor((int, int) display, (double, double) renderedPage)
        {
            var (displayWidth, _) = display;
            var (renderedPageWidth, _) = renderedPage;

            return displayWidth/renderedPageWidth;
        }

        internal static double CalculateFactor((int, int) display,
                                               (double, double) page,
                                               Level level = Level.FitWidth)
        {
            // FitWidth is the default, and any Level not listed falls back to 1.0, meaning no
            // scaling.
            return level switch
            {
                Level.FitPage => CalcFactorForFitPage(),
                Level.FitHeight => CalcFactorForFitHeight(),
                Level.FitWidth => CalcFactorForFitWidth(),
                Level.Maximum => CalcFactorForMaximum(),
                _ => 1.0
            };

            double CalcFactorForFitHeight()
            {
                return CalculateFitHeightFactor(display, page);
            }

            double CalcFactorForFitWidth()
            {
                return CalculateFitWidthFactor(display, page);
            }

            double CalcFactorForMaximum()
            {
                // Returns 1.5 times the larger fit factor. Example: a display of 800 by 600 and a
                // page of 400 by 600 give a fit width of 2.0 and a fit height of 1.0, so Maximum
                // is 3.0 and FitPage is 1.0.
                var fitHeightBeat = max*display.Item2/page.Item2;
                var fitWidthBeat = max*display.Item1/page.Item1;
                return System.Math.Max(fitHeightBeat, fitWidthBeat);
            }

            double CalcFactorForFitPage()
            {
                return System.Math.Min(CalcFactorForFitHeight(), CalcFactorForFitWidth());
            }
        }
    }
}
