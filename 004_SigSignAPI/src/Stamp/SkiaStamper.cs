using HtmlAgilityPack;
using LanguageExt;
using SkiaSharp;
using static LanguageExt.Prelude;

namespace Sig.SignAPI.Stamp
{
    /// <summary>
    /// Draws an HTML-like stamp text (b, i, u/ul, br) with a signature image, in Skia.
    /// </summary>
    internal static class SkiaStamper
    {
        /// <summary>
        /// Each tag replaces the style rather than adding to it, so nested &lt;b&gt;&lt;i&gt;
        /// renders italic only. Other tags keep the parent style.
        /// </summary>
        private static (SKFont font, bool underline) GetChildFont(SKFont font, string nodeName) => nodeName switch
        {
            "b" => (new SKFont(SKTypeface.FromFamilyName(font.Typeface.FamilyName, SKFontStyle.Bold), font.Size), false),
            "i" => (new SKFont(SKTypeface.FromFamilyName(font.Typeface.FamilyName, SKFontStyle.Italic), font.Size), false),
            "u" or "ul" => (font, true),
            _ => (font, false)
        };

        /// <summary>
        /// Depth-first walk that threads the pen position through the nodes. Children use the
        /// element's style, siblings go back to the parent's; a line break goes to the left edge.
        /// </summary>
        private static SKPoint WalkNodes(HtmlNode node, SKFont font, bool underline, SKPoint position, float left,
                                         Func<SKFont, bool, string, SKPoint, SKPoint> textFunc)
        {
            for (; node != null; node = node.NextSibling)
            {
                switch (node.NodeType)
                {
                    case HtmlNodeType.Document:
                        position = WalkNodes(node.FirstChild, font, underline, position, left, textFunc);
                        break;
                    case HtmlNodeType.Element when "br" == node.Name:
                        position = new SKPoint(left, position.Y + font.Spacing);
                        break;
                    case HtmlNodeType.Element:
                        var (childFont, childUnderline) = GetChildFont(font, node.Name);
                        position = WalkNodes(node.FirstChild, childFont, underline || childUnderline, position, left, textFunc);
                        break;
                    case HtmlNodeType.Text:
                        position = textFunc(font, underline, HtmlEntity.DeEntitize(node.InnerText), position);
                        break;
                }
            }
            return position;
        }

        /// <summary>
        /// Dry run of the walk that measures the text's bounding box.
        /// </summary>
        private static SKSize CalcSize(SKFont font, HtmlDocument htmlDocument)
        {
            var max = new SKPoint(0, 0);
            WalkNodes(htmlDocument.DocumentNode, font, false, new SKPoint(0, 0), 0,
                (measureFont, _, text, position) =>
                {
                    position.X += measureFont.MeasureText(text);
                    max = new SKPoint(Math.Max(max.X, position.X), Math.Max(max.Y, position.Y + measureFont.Spacing));
                    return position;
                });
            return new SKSize(max.X, max.Y);
        }

        /// <summary>
        /// Shrinks the font one unit at a time until the text fits; it stops at size 6 or below
        /// even if the text still overflows.
        /// </summary>
        private static SKFont FittingFont(SKFont font, HtmlDocument htmlDocument, SKSize maxSize)
        {
            var size = CalcSize(font, htmlDocument);
            if (font.Size <= 6 || (size.Width <= maxSize.Width && size.Height <= maxSize.Height))
            {
                return font;
            }
            return FittingFont(new SKFont(font.Typeface, font.Size - 1), htmlDocument, maxSize);
        }

        /// <summary>
        /// Paints the background colour, the optional background image, then the text fitted into
        /// the text area and anchored to its bottom edge. The signature goes on top of the text
        /// when signatureOnTop, else beneath it. None when no surface can be made.
        /// </summary>
        internal static Option<SKImage> StampText(SKRect signatureRect, SKRect textArea, string htmlText, SKPaint paint,
            SKColor backgroundColor, Option<SKImage> background, SKImage signature, bool signatureOnTop)
        {
            var htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(htmlText);

            using var surface = SKSurface.Create(new SKImageInfo((int)signatureRect.Width, (int)signatureRect.Height));
            if (surface == null) return None;
            var canvas = surface.Canvas;
            canvas.Clear(backgroundColor);
            background.IfSome(image => canvas.DrawImage(image, signatureRect));
            if (!signatureOnTop) canvas.DrawImage(signature, signatureRect);

            var font = FittingFont(new SKFont(paint.Typeface ?? SKTypeface.Default, paint.TextSize), htmlDocument, textArea.Size);
            var start = new SKPoint(textArea.Left, textArea.Bottom - CalcSize(font, htmlDocument).Height);
            using var textPaint = new SKPaint { Color = paint.Color, IsAntialias = true };
            WalkNodes(htmlDocument.DocumentNode, font, false, start, textArea.Left,
                (textFont, underline, text, position) =>
                {
                    var baseline = position.Y - textFont.Metrics.Ascent;
                    canvas.DrawText(text, position.X, baseline, textFont, textPaint);
                    var width = textFont.MeasureText(text);
                    if (underline) canvas.DrawLine(position.X, baseline + 1, position.X + width, baseline + 1, textPaint);
                    position.X += width;
                    return position;
                });

            if (signatureOnTop) canvas.DrawImage(signature, signatureRect);
            return surface.Snapshot();
        }
    }
}
