using System.Collections.Generic;
using System.Linq;

namespace Sig.SignAPI.Zoom
{
	internal class Factors
	{
		/// <summary>
		/// A stack returns items last pushed first, so enumeration starts with Maximum; callers
		/// sort by factor afterwards.
		/// </summary>
		private static Stack<(Level, double)> CalcSpecials((int width, int height) display, (double Width, double Height) renderedPage)
		{
			Stack<(Level, double)> stack = new();
			stack.Push((Level.FitPage, Fitter.CalculateFactor(display, renderedPage, Level.FitPage)));
			stack.Push((Level.FitHeight, Fitter.CalculateFactor(display, renderedPage, Level.FitHeight)));
			stack.Push((Level.FitWidth, Fitter.CalculateFactor(display, renderedPage, Level.FitWidth)));
			stack.Push((Level.Maximum, Fitter.CalculateFactor(display, renderedPage, Level.Maximum)));
			return stack;
		}
		/// <summary>
		/// Drops every entry of the level that has the smallest factor, leaving three special
		/// factors.
		/// </summary>
		private static IEnumerable<(Level level, double Factor)> Prune(Stack<(Level, double)> stack)
		{
			var toBePruned = stack
				.OrderBy(x => x.Item2)
				.First()
				.Item1;
			return stack
				.Where(x => toBePruned != x.Item1);
		}
		/// <summary>
		/// All Factors are calculated from the screen size and the size of the PDF page for all the zoom levels
		/// available in the application (actually, it even lets the user put in a number as a Factor which brings
		/// him/her to any zoom level in between).
		/// </summary>
		internal static IEnumerable<(Level level, double Factor)> Calculate((int width, int height) display, (double Width, double Height) page, int numberOfIntermediateLevels = 0)
		{
			IEnumerable<(Level level, double Factor )> specialFactors =
				Prune(CalcSpecials(display, page))
				.OrderBy(x => x.Factor);
			// The lowest remaining factor is the minimum, the middle one the fit point, the
			// highest the maximum.
			double minFactor = specialFactors.First().Factor, fitFactor = specialFactors.ElementAt(1).Factor, maxFactor = specialFactors.Last().Factor;
			double totalRange = maxFactor - minFactor;
			// Intermediate levels are split in proportion to the span on each side of the fit
			// point; e.g. min 1, fit 2, max 5 with 8 levels gives 2 below and 6 above.
			int lowZoomLevels = (int)(((fitFactor - minFactor) / totalRange) * numberOfIntermediateLevels);
			int highZoomLevels = numberOfIntermediateLevels - lowZoomLevels;
			// Dividing by count plus one keeps steps strictly between the ends, e.g. 2 levels
			// between 1 and 2 give 1.333 and 1.667.
			double lowStep = (fitFactor - minFactor) / (lowZoomLevels + 1);
			double highStep = (maxFactor - fitFactor) / (highZoomLevels + 1);
			var lowIntermediateRange = Enumerable.Range(1, lowZoomLevels).Select(k => minFactor + k * lowStep).Select(i => (Level.Intermediate, i));
			var highIntermediateRange = Enumerable.Range(1, highZoomLevels).Select(k => fitFactor + k * highStep).Select(i => (Level.Intermediate, i));
			// Union removes duplicate pairs, and the result is sorted by factor ascending.
			return specialFactors.Union(lowIntermediateRange).Union(highIntermediateRange).OrderBy(x => x.Item2);
		}
	}
}
