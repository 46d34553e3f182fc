/*
 * Draws a small HTML fragment as text onto a new bitmap, then draws a given foreground image on
 * top of it. The text is shrunk until it fits the image width and three quarters of its height,
 * and it is anchored to the bottom-left corner. WalkNodes walks the HtmlAgilityPack tree
 * depth-first and carries a pen position through two callbacks, one for line breaks and one for
 * text. CalcSize uses that walk to measure and RenderText uses it to draw, and both share the same
 * break function so they lay out alike. DemoStamp separately writes a fixed red label at the
 * top-left of an existing image.
 */
using System;
using System.Drawing;
using HtmlAgilityPack;

namespace Sig.SignAPI.Stamp
{
    internal class Stamper
    {
        private const string demoText = "demo version";

        /// <summary>
        /// Only b, i, u and ul change the font, and any other name passes the parent font through.
        /// Each one replaces the whole style rather than adding to it, so b nested inside i comes
        /// out bold but not italic.
        /// </summary>
        private static Font GetChildFont(Font font, string nodeName)
        {
            var childFont = font;
            if ("b" == nodeName)
            {
                childFont = new Font(font, FontStyle.Bold);
            }
            else if ("i" == nodeName)
            {
                childFont = new Font(font, FontStyle.Italic);
            }
            else if ("ul" == nodeName || "u" == nodeName)
            {
                childFont = new Font(font, FontStyle.Underline);
            }

            return childFont;
        }

        /// <summary>
        /// Visits the first child, then the next sibling, and returns the position after the last
        /// node it reached, so each sibling continues where the previous subtree ended. A null node
        /// ends a chain and returns the position unchanged.
        /// </summary>
        private static PointF WalkNodes(HtmlNode node, Font font, PointF position,
                                        Func<Font, PointF, PointF> breakFunc,
                                        Func<Font, string, PointF, PointF> textFunc)
        {
            if (null == node)
            {
                return position;
            }

            switch (node.NodeType)
            {
                case HtmlNodeType.Document:
                {
                    var positionAfterChildren = WalkNodes(node.FirstChild, font, position, breakFunc, textFunc);
                    return WalkNodes(node.NextSibling, font, positionAfterChildren, breakFunc, textFunc);
                }
                // Children get the child font, but the sibling call gets the parent font, so a
                // style applies only inside its own element.
                case HtmlNodeType.Element:
                {
                    if ("br" == node.Name)
                    {
                        position = breakFunc(font, position);
                        var positionAfterChildren = WalkNodes(node.FirstChild, font, position, breakFunc, textFunc);
                        return WalkNodes(node.NextSibling, font, positionAfterChildren, breakFunc, textFunc);
                    }

                    var childFont = GetChildFont(font, node.Name);
                    var childPositionAfterChildren = WalkNodes(node.FirstChild, childFont, position, breakFunc, textFunc);
                    return WalkNodes(node.NextSibling, font, childPositionAfterChildren, breakFunc, textFunc);
                }
                case HtmlNodeType.Text:
                {
                    position = textFunc(font, node.InnerText, position);
                    var positionAfterChildren = WalkNodes(node.FirstChild, font, position, breakFunc, textFunc);
                    return WalkNodes(node.NextSibling, font, positionAfterChildren, breakFunc, textFunc);
                }
                // Comment nodes and unlisted node types return at once, so the walk of that
                // sibling chain stops there.
                case HtmlNodeType.Comment:
                    return position;
                default:
                    return position;
            }
        }

        /// <summary>
        /// A break resets X to 0 whatever the starting X was, and moves Y down by the current
        /// font's line height.
        /// </summary>
        private static Func<Font, PointF, PointF> GetBreakFunction()
        {
            return (font, position) =>
            {
                position.X = 0f;
                position.Y += font.GetHeight();
                return position;
            };
        }

        /// <summary>
        /// Measures the text by keeping the rightmost X reached and the lowest bottom edge of any
        /// text run. For example, a 50-wide, 15-high line, then a break of 15, then a 30-wide line
        /// gives 50 by 30.
        /// </summary>
        private static SizeF CalcSize(Graphics g, Font font, HtmlDocument htmlDocument)
        {
            var startPos = new PointF(0, 0);
            var maxPos = startPos;
            WalkNodes(htmlDocument.DocumentNode,
                font,
                startPos,
                GetBreakFunction(),
                (measureFont, text, position) =>
                {
                    var stringSize = g.MeasureString(text, measureFont);
                    position.X += stringSize.Width;
                    maxPos.X = Math.Max(maxPos.X, position.X);
                    maxPos.Y = Math.Max(maxPos.Y, position.Y + stringSize.Height);
                    return position;
                });
            // startPos is the origin, so these differences equal maxPos itself.
            return new SizeF((float)Math.Abs(maxPos.X - startPos.X), (float)Math.Abs(maxPos.Y - startPos.Y));
        }

        private static void RenderText(Graphics g, Font font, Brush brush, HtmlDocument htmlDocument, PointF startPos)
        {
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            WalkNodes(htmlDocument.DocumentNode,
                font,
                startPos,
                GetBreakFunction(),
                (e, text, position) =>
                {
                    g.DrawString(text, e, brush, position);
                    var stringSize = g.MeasureString(text, e); //measure rendered text
                    position.X += stringSize.Width;
                    return position;
                });
        }

        /// <summary>
        /// Recursively lowers the size by one unit until the measured text fits maxSize or the size
        /// is 6 or less. For example, if the text is too large at 10 and 9 but fits at 8, it
        /// returns 8. A font at 6 or below is returned even if the text overflows.
        /// </summary>
        private static Font FittingFontSize(Graphics g, Font font, HtmlDocument htmlDocument, SizeF maxSize)
        {
            if (font.Size <= 6)
            {
                return font;
            }

            var actualSize = CalcSize(g, font, htmlDocument);

            if (actualSize.Width <= maxSize.Width && actualSize.Height <= maxSize.Height)
            {
                return font;
            }

            var newFont = new Font(font.FontFamily, (float)(font.Size - 1), font.Style, font.Unit);

            return FittingFontSize(g, newFont, htmlDocument, maxSize);
        }

        private static SizeF GetLowerThreeQuarters(int width, int height)
        {
            // Integer division truncates, so a height of 101 gives 303/4 = 75.
            return new SizeF(width, (height * 3)/4);
        }

        internal static Bitmap StampText(Bitmap foreground,
                                         string htmlText, Font font, Brush brush, Color backgroundColor)
        {
            var htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(htmlText);

            var background = new Bitmap(foreground.Width, foreground.Height);

            var g = Graphics.FromImage(background);
            g.Clear(backgroundColor);

            var size = GetLowerThreeQuarters(foreground.Width, foreground.Height);
            var coolFont = FittingFontSize(g, font, htmlDocument, size);
            var stamptextSize = CalcSize(g, coolFont, htmlDocument);
            // Setting Y to the image height minus the text height puts the last line flush with
            // the bottom edge.
            var startPos = new PointF(0, foreground.Height - stamptextSize.Height);

            RenderText(g, coolFont, brush, htmlDocument, startPos);
            // The foreground is drawn after the text, so it lies over the text.
            g.DrawImage(foreground, new Rectangle(0, 0, foreground.Width, foreground.Height));

            return background;
        }

        /// <summary>
        /// Draws directly onto the passed bitmap, and disposes its Graphics when done.
        /// </summary>
        internal static void DemoStamp(Bitmap signatureImage)
        {
            using (var g = Graphics.FromImage(signatureImage))
            {
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                var myBrush = Brushes.Red;

                g.DrawString(demoText, SystemFonts.DefaultFont, myBrush, new Point(0, 0));
            }
        }
    }
}
