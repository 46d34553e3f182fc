/*
 * Computes a zoom factor as the larger of the width and height ratios between a rectangle and a
 * sub-rectangle; 800x600 over 200x300 gives max(4, 2) = 4.
 */
using System.Drawing;

namespace Sig.SignAPI.Zoom
{
	internal class FactorFinder
	{

		internal static double Find(System.Drawing.Rectangle rectangle, System.Drawing.Rectangle subRectangle) => Find((double)rectangle.Width, (double)rectangle.Height, (double)subRectangle.Width, (double)subRectangle.Height);
		internal static double Find(double width, double height, double subWidth, double subHeight) => System.Math.Max(width / (double)subWidth, height / (double)subHeight);
	}
}
