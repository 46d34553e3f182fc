/*
 * Renders a dialog scene and its controls to SkiaSharp images. DrawScene sizes a raster surface
 * from the scene, paints the background, then walks the component list in order, so later
 * components paint over earlier ones. Each component goes by its runtime type to a private Draw
 * method. That method either paints straight onto the scene canvas or builds the control on its
 * own surface with one of the internal *Image builders and copies the snapshot in at the control's
 * position. Text goes through DrawText, which measures the string first so each caller can place
 * it relative to its ink bounds. LanguageExt Option values decide whether an image or text is
 * drawn at all.
 */
using LanguageExt;
using Microsoft.Win32.SafeHandles;
using SimpledialogFrameWork;
using SimpledialogFrameWork.Properties;
using SkiaSharp;
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using static LanguageExt.Prelude;

namespace SimpledialogFrameWork.Graphics.Skia
{
    internal static class DrawSkia
    {
        /// <summary>
        /// Returns a snapshot of the finished surface. The surface itself is disposed when the
        /// method exits, after Snapshot has already been taken.
        /// </summary>
        internal static SKImage DrawScene(SimpleDialogFWScene scene)
        {
            // The scene size becomes the pixel size of the output; anything drawn outside it is
            // clipped.
            var info = new SKImageInfo(scene.SizeTup.Item1, scene.SizeTup.Item2);
            using var surface = SKSurface.Create(info);
            var canvas = surface.Canvas;
            DrawBackground(info, canvas, scene);
            // The switch tests the cases from top to bottom, so a component matching more than one
            // pattern is drawn only by the first. A component matching none of them is skipped
            // without error.
            scene.Componentlist.Iter(c =>
            {
                switch(c)
                {
                    case SimpleDialogFWRectangle r:
                        DrawRectangle(info, canvas, r);
                        break;
                    case SimpleDialogFWImage i:
                        DrawImage(info, canvas, i);
                        break;
                    case SimpleDialogFWButton b:
                        DrawButton(info, canvas, b);
                        break;
                    case SimpleDialogFWCheckBox cb:
                        DrawCheckBox(info, canvas, cb);
                        break;
                    case SimpleDialogFWRadioButton rb:
                        DrawRadioButton(info, canvas, rb);
                        break;
                    case SimpleDialogFWTextField tf:
                        DrawTextField(info, canvas, tf);
                        break;
                    case SimpleDialogFWLabel l:
                        DrawLabel(info, canvas, l);
                        break;
                    case SimpleDialogFWRichText r:
                        DrawRichText(info, canvas, r);
                        break;
                    case SimpleDialogFWComboBox cm:
                        DrawComboBox(info, canvas, cm);
                        break;
                    case SimpleDialogFWListBox l:
                        DrawListBox(info, canvas, l);
                        break;
                    case SimpleDialogFWLabelBox lb:
                        DrawLabelBox(info, canvas, lb);
                        break;
                    case SimpleDialogFWBox b:
                        DrawBox(canvas, b);
                        break;
                }
            });
            return surface.Snapshot();
        }

        private static void DrawBackground(SKImageInfo info, SKCanvas canvas, SimpleDialogFWScene scene)
        {
            // When the path names an existing file, the decoded image is drawn unscaled at the
            // origin: a smaller image leaves the rest of the canvas untouched and a larger one is
            // clipped. Otherwise the whole canvas is filled with the background color.
            if (File.Exists(scene.backgroundImagePath))
            {
                using var image = SKImage.FromEncodedData(scene.backgroundImagePath);
                canvas.DrawImage(image, 0, 0);
            }
            else
            {
                canvas.DrawRect(info.Rect, new SKPaint()
                {
                    Color = scene.backgroundColor,
                    Style = SKPaintStyle.Fill
                });
            }
        }

        private static void DrawRectangle(SKImageInfo info, SKCanvas canvas,SimpleDialogFWRectangle r)
        {
            canvas.DrawRect(r.Rect(), new SKPaint()
            {
                Color = r.ColorArgb32,
                Style = SKPaintStyle.Fill
            });
        }

        private static void DrawImage(SKImageInfo info, SKCanvas canvas, SimpleDialogFWImage image)
        {
            // Do runs only when Image() yields a value. The whole source (x.Info.Rect) is scaled
            // into the component rectangle, and the image is disposed right after drawing because
            // this method owns it.
            image.Image().Do(x =>
            {
                canvas.DrawImage(x, x.Info.Rect, image.Rect());
                x.Dispose();
            });
        }

        private static void DrawButton(SKImageInfo info, SKCanvas canvas, SimpleDialogFWButton button)
        {
            // The button is drawn from the image returned for false, stretched to the button
            // rectangle, then disposed.
            button.Image(false).Do(x =>
            {
                canvas.DrawImage(x, button.Rect());
                x.Dispose();
            });
        }

        /// <summary>
        /// The surface is at least 50x50 whatever the button size, so a 30x80 button gets a 50x80
        /// image, which DrawButton later scales into the button rectangle.
        /// </summary>
        internal static SKImage DrawButtonImage(SimpleDialogFWButton button, bool pressed)
        {
            int width = Math.Max(50, button.size.Width);
            int height = Math.Max(50, button.size.Height);
            var info = new SKImageInfo(width, height);
            using var surface = SKSurface.Create(info);
            var canvas = surface.Canvas;
            var paint = new SKPaint()
            {
                Color = button.ActiveColor(pressed),
                Style = SKPaintStyle.Fill
            };
            canvas.DrawRect(0, 0, width, height, paint);
            // Text is centered on its ink bounds. Skia bounds are relative to the baseline, so Top
            // is negative. With height 50, bounds height 12 and Top -10, the baseline lands at
            // (50-12)/2 + 10 = 29 and the glyphs span 19 to 31.
            Optional(button.Text)
                .Do(DrawText(canvas, button.Font.ToSKPaint(),
                b => new SKPoint((info.Width - b.Width) / 2, (info.Height - b.Height) / 2 - b.Top)));
            return surface.FlushSnapshot();
        }

        /// <summary>
        /// Returns a closure instead of drawing, so it can be handed straight to Option.IfSome or
        /// Do. The measured advance width is discarded; only the bounds reach the dest callback,
        /// which turns them into the baseline origin.
        /// </summary>
        private static Action<string> DrawText(SKCanvas canvas, SKPaint paint, Func<SKRect,SKPoint> dest)
        {
            return text =>
            {
                var (width, bounds) = MeasureText(paint, text);
                canvas.DrawText(text, dest.Invoke(bounds), paint);
            };
        }

        /// <summary>
        /// Returns the advance width that SKPaint.MeasureText reports, together with the tight ink
        /// bounds it fills in. The bounds are relative to the baseline origin.
        /// </summary>
        internal static (float width,SKRect bounds) MeasureText(SKPaint paint, string text)
        {
            var bounds=new SKRect();
            return (paint.MeasureText(text, ref bounds), bounds);
        }

        internal static SKImage DrawCheckBoxImage((int,int) size, SKColor color, SKColor backgroundColor, bool isChecked)
        {
            var info = new SKImageInfo(size.Item1, size.Item2);
            using var surface=SKSurface.Create(info);
            var canvas = surface.Canvas;
            var paint = new SKPaint()
            {
                Color = backgroundColor,
                Style = SKPaintStyle.Fill
            };
            // The order is background fill, then the optional check square, then the border, so
            // the border always sits on top.
            canvas.DrawRect(info.Rect, paint);
            if (isChecked)
            {
                // The check square runs from the 10 to the 90 percentage points of each axis, as
                // computed by FloorPercentage.Percentage, which leaves a margin inside the border.
                var checkRect = new SKRect(
                    FloorPercentage.Percentage(info.Width,10), FloorPercentage.Percentage(info.Height,10),
                    FloorPercentage.Percentage(info.Width, 90), FloorPercentage.Percentage(info.Height, 90));
                var checkPaint = new SKPaint()
                {
                    Color = color,
                    Style = SKPaintStyle.Fill
                };
                canvas.DrawRect(checkRect, checkPaint);
            }
            var borderPaint = new SKPaint()
            {
                Color = color,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 2
            };
            // A 2-pixel stroke on info.Rect is centered on the image edge, so only its inner pixel
            // falls inside the surface.
            canvas.DrawRect(info.Rect, borderPaint);
            return surface.FlushSnapshot();
        }

        private static void DrawCheckBox(SKImageInfo info, SKCanvas canvas, SimpleDialogFWCheckBox checkBox)
        {
            // Nothing is drawn, label text included, unless Image() yields a value.
            checkBox.Image()
                .IfSome(image =>
                {
                    canvas.DrawImage(image, checkBox.Rect());
                    // The label starts at the right edge of the box, with its baseline a quarter
                    // of the text height below the box's vertical middle. A 12-pixel-high text
                    // next to a box with MidY 10 gets baseline 13.
                    checkBox.TextNotEmpty
                    .IfSome(DrawText(canvas, checkBox.Font.ToSKPaint(), b => new SKPoint(
                        checkBox.Rect().Right, checkBox.Rect().MidY + b.Height / 4)));
                });
        }

        private static void DrawRadioButton(SKImageInfo info, SKCanvas canvas, SimpleDialogFWRadioButton radioButton)
        {
            radioButton.Image()
                .IfSome(image =>
                {
                    canvas.DrawImage(image, radioButton.Rect());
                    // Labels are placed exactly as for check boxes: just right of the image,
                    // baseline at MidY plus a quarter of the text height.
                    radioButton.TextNotEmpty.IfSome(DrawText(canvas, radioButton.Font.ToSKPaint(), b => new SKPoint(
                        radioButton.Rect().Right, radioButton.Rect().MidY + b.Height / 4)));
                });
        }

        internal static SKImage DrawRadioButtonImage((int, int) size, SKColor color, SKColor backgroundColor, bool isChecked)
        {
            var info = new SKImageInfo(size.Item1, size.Item2);
            using var surface = SKSurface.Create(info);
            var canvas = surface.Canvas;
            var paint = new SKPaint()
            {
                Color = backgroundColor,
                Style = SKPaintStyle.Fill
            };
            canvas.DrawRect(info.Rect, paint);
            var centerPoint = new SKPoint(info.Rect.MidX, info.Rect.MidY);
            // Only the width sets the radius, so a non-square size gives a circle fitted to the
            // width.
            var outerRadius = info.Rect.Width / 2d;
            var outerCirclePaint = new SKPaint()
            {
                Color = color,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 2
            };
            // The radius is reduced by half the stroke width so the whole stroke stays inside the
            // image. For a 20-pixel width the circle is drawn at radius 9 and its stroke covers 8
            // to 10.
            canvas.DrawCircle(centerPoint, (float)outerRadius - outerCirclePaint.StrokeWidth / 2, outerCirclePaint);
            if (isChecked)
            {
                // The filled dot is 70% of the outer radius, so 7 for a 20-pixel image, which
                // leaves a gap inside the ring.
                var innerRadius = 0.7*outerRadius;
                var innerCirclePaint = new SKPaint() { Color = color, Style = SKPaintStyle.Fill };
                canvas.DrawCircle(centerPoint, (float)innerRadius, innerCirclePaint);
            }
            return surface.FlushSnapshot();
        }

        internal static SKImage DrawTextFieldImage(SimpleDialogFWTextField textField)
        {
            (int width, int height) = textField.SizeTup;
            var info = new SKImageInfo(width, height);
            using var surface = SKSurface.Create(info);
            var canvas=surface.Canvas;
            // A disabled field ignores its configured colors and uses fixed grays.
            var (boxColor, backgroundColor) = textField.Enabled
                ? (textField.BoxColorArgb32,textField.BackgroundColorArgb32)
                : (SKColors.LightGray, SKColors.Gray);
            var backgroundPaint = new SKPaint() { Color = backgroundColor, Style = SKPaintStyle.Fill };
            canvas.DrawRect(info.Rect, backgroundPaint);
            // SKRect is a struct, so shrinking the copy's right and bottom edges by 1 leaves
            // info.Rect unchanged. The 2-pixel stroke then sits just inside the right and bottom
            // edges.
            var borderRect = info.Rect;
            borderRect.Right -= 1;
            borderRect.Bottom -= 1;
            var paint = new SKPaint()
            {
                Color = boxColor,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 2
            };
            canvas.DrawRect(borderRect, paint);
            // The text starts at x 0 with its baseline on the vertical middle, so the glyphs sit
            // mostly in the upper half of the field.
            textField.TextNotEmpty
                .IfSome(DrawText(canvas, textField.Font.ToSKPaint(), b => new SKPoint(0, info.Rect.MidY)));
            return surface.FlushSnapshot();
        }


        private static void DrawTextField(SKImageInfo info,SKCanvas canvas,SimpleDialogFWTextField textField)
        {
            // The image from Image() is disposed at the end of this method, after it has been
            // drawn into the field rectangle.
            using var image = textField.Image();
            canvas.DrawImage(image, textField.Rect());
        }
        private static void DrawLabel(SKImageInfo info, SKCanvas canvas, SimpleDialogFWLabel label)
        {
            // Subtracting the negative bounds Top from the rectangle Top puts the top of the
            // glyphs on the rectangle's top edge. Top 40 with bounds Top -11 gives baseline 51.
            label.TextNotEmpty
                .IfSome(DrawText(canvas, label.Font.ToSKPaint(),
                    b => new SKPoint(label.Rect().Left, label.Rect().Top - b.Top)));
        }

        /// <summary>
        /// Background and border are drawn the same way as in DrawTextFieldImage. The text is split
        /// on '\n'. Any line wider than the field is repeatedly split by
        /// SDFrameWork.SplitRichTextBoxLine, whose first part is kept as a line and whose remainder
        /// is split again while it is still too wide. A final remainder that is empty or a single
        /// space is dropped.
        /// </summary>
        internal static SKImage DrawRichTextImage(SimpleDialogFWRichText richText)
        {
            var size = richText.SizeTup;
            var info = new SKImageInfo(size.Item1, size.Item2);
            using var surface = SKSurface.Create(info);
            var canvas = surface.Canvas;
            var (boxColor, backgroundColor) = richText.Enabled
                ? (richText.BoxColorArgb32, richText.BackgroundColorArgb32)
                : (SKColors.LightGray, SKColors.Gray);
            var backgroundPaint = new SKPaint() { Color = backgroundColor, Style = SKPaintStyle.Fill };
            canvas.DrawRect(info.Rect, backgroundPaint);
            var borderRect = info.Rect;
            borderRect.Right -= 1;
            borderRect.Bottom -= 1;
            var paint = new SKPaint()
            {
                Color = boxColor,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 2
            };
            canvas.DrawRect(borderRect, paint);
            richText.TextNotEmpty.IfSome(text =>
            {
                // Lines are wrapped before anything is drawn. availableLines is an immutable list,
                // so each Add result is assigned back.
                var lines = text.Split('\n');
                using var textPaint = richText.Font.ToSKPaint();
                var availableLines = LanguageExt.List.empty<string>();
                foreach (var line in lines)
                {
                    var (textWidth, _) = MeasureText(textPaint, line);
                    // Lines whose measured width is at most the field width are kept whole.
                    if (textWidth <= size.Item1)
                        availableLines = availableLines.Add(line);
                    else
                    {
                        // The array starts as {"", line} so the first pass splits the whole line.
                        // The code indexes the split result at 0 and 1, so SplitRichTextBoxLine
                        // has to return at least two entries.
                        var texts = new[] { "", line };
                        float width;
                        do
                        {
                            texts = SDFrameWork.SplitRichTextBoxLine(richText, texts[1]);
                            availableLines =availableLines.Add(texts[0]);
                            width = MeasureText(textPaint, texts[1]).width;
                        } while (width >= richText.size.Width);
                        if(texts[1] != " " && texts[1] != "" && texts[1] != null)
                            availableLines = availableLines.Add(texts[1]);
                    }
                }

                // The height of the first line is used for every line, or the font spacing when
                // that line has no height. With no lines, an empty string is measured.
                var (_, firstLineBounds) = MeasureText(textPaint,availableLines.HeadOrNone().IfNone(""));
                var lineHeight = firstLineBounds.Height > 0 ? firstLineBounds.Height : textPaint.FontSpacing;
                // With a height of 100 and a lineHeight of 14, floor gives 7 lines and any further
                // wrapped lines are not drawn.
                var maxLines = (int)System.Math.Floor(size.Item2 / lineHeight);
                // Zip pairs the line numbers 1 to maxLines with the wrapped lines and stops at the
                // shorter sequence. Line k has its baseline at k times lineHeight, so the first
                // baseline is one line height down and the text starts at x 0.
                ListExtensions.Zip(Prelude.Range(1, maxLines), availableLines.Take(maxLines)).ToSeq().Do(next =>
                {
                    canvas.DrawText(next.Item2, new SKPoint(0, next.Item1 * lineHeight), textPaint);
                });
            });
            return surface.FlushSnapshot();
        }

        private static void DrawRichText(SKImageInfo info,SKCanvas canvas, SimpleDialogFWRichText richText)
        {
            // The field is rebuilt from its current text on every scene draw and copied unscaled
            // at its location, then disposed.
            using var image = DrawRichTextImage(richText);
            canvas.DrawImage(image, richText.LocationTup.Item1, richText.LocationTup.Item2);
        }

        internal static SKImage DrawComboBoxImage(SimpleDialogFWComboBox comboBox)
        {
            (int width, int height) = comboBox.SizeTup;
            var info = new SKImageInfo(width, height);
            using var surface = SKSurface.Create(info);
            var canvas = surface.Canvas;
            // A disabled combo box draws its arrow strip in gray instead of dark blue.
            var (boxColor, backgroundColor, arrowColor) = comboBox.Enabled
                ? (comboBox.BoxColorArgb32, comboBox.BackgroundColorArgb32, (SKColor)Colors.DarkBlue)
                : (SKColors.Gray, SKColors.LightGray, SKColors.Gray);
            var backgroundPaint = new SKPaint()
            {
                Color = backgroundColor,
                Style = SKPaintStyle.Fill
            };
            canvas.DrawRect(info.Rect, backgroundPaint);
            // The arrow strip runs from the 90 percentage point of the width to the right edge,
            // over the full height.
            var arrowRect = new SKRect(FloorPercentage.Percentage(width,90), 0, width, height);
            var arrowBackgroundPaint = new SKPaint()
            {
                Color = arrowColor,
                Style = SKPaintStyle.Fill
            };
            canvas.DrawRect(arrowRect, arrowBackgroundPaint);
            // SKImage.FromEncodedData returns null for data it cannot decode, and Optional turns
            // that into None, so the icon is skipped without failing.
            Optional(SkiaSharp.SKImage.FromEncodedData(Resources.ScrollDown))
                .IfSome(ic =>
            {
                // The icon is stretched across the strip horizontally and centered vertically at
                // its natural height. Integer halving with height 30 and icon height 16 gives 7 to
                // 23.
                var icRect = new SKRect(
                    FloorPercentage.Percentage(width, 90),(height-ic.Height)/2,
                    width, (height + ic.Height) / 2);
                canvas.DrawImage(ic, icRect);
                ic.Dispose();
            });
            // This stroke has no width set, so it is Skia's hairline. The rectangle is pulled in
            // by one pixel on the right and bottom so that edge stays visible.
            var borderRect = new SKRect(0, 0, width - 1, height - 1);
            var paint = new SKPaint()
            {
                Color = boxColor,
                Style = SKPaintStyle.Stroke
            };
            canvas.DrawRect(borderRect, paint);
            // Only the first selected entry is shown, vertically centered on its ink bounds and
            // starting at x 0. Nothing is drawn when there is no selection.
            comboBox.SelectedText.ToSeq().HeadOrNone()
                .IfSome(DrawText(canvas, comboBox.Font.ToSKPaint(), bounds => new SKPoint(0, (height - bounds.Height) / 2 - bounds.Top)));
            return surface.FlushSnapshot();
        }

        private static void DrawComboBox(SKImageInfo info, SKCanvas canvas, SimpleDialogFWComboBox comboBox)
        {
            // The combo box is redrawn on every scene draw, placed unscaled at the rectangle's
            // top-left and then disposed.
            using var image = DrawComboBoxImage(comboBox);
            canvas.DrawImage(image, comboBox.Rect().Location);         
        }
        private static void DrawLabelBox(SKImageInfo info, SKCanvas canvas, SimpleDialogFWLabelBox labelBox)
        {
            var labelBoxPaint = new SKPaint()
            {
                Color = labelBox.color,
                Style = SKPaintStyle.Fill
            };
            canvas.DrawRect(labelBox.Rect(), labelBoxPaint);
            // The text baseline sits on the box's bottom edge, so descenders fall below the filled
            // area.
            labelBox.TextNotEmpty
               .IfSome(DrawText(canvas, labelBox.Font.ToSKPaint(), 
               bounds => new SKPoint(labelBox.Rect().Left, labelBox.Rect().Bottom)));
        }
        internal static SKImage DrawListBoxImage(SimpleDialogFWListBox listBox)
        {
            (int width, int height) = listBox.SizeTup;
            var info = new SKImageInfo(width, height);
            using var surface = SKSurface.Create(info);
            var canvas = surface.Canvas;
            var (boxColor, backgroundColor, firstTextColor) = listBox.Enabled
                ? (listBox.BoxColorArgb32, listBox.BackgroundColorArgb32, (SKColor)Colors.DarkBlue)
                : (SKColors.Gray, SKColors.LightGray, SKColors.Gray);
            // All row heights come from the first entry, so with an empty TextArray no rows are
            // drawn and only the strip and border remain.
            listBox.TextArray.HeadOrNone()
            .IfSome(firstLine =>
            {
                var textPaint = listBox.Font.ToSKPaint();
                var firstLineBounds=MeasureText(textPaint, firstLine).bounds;
                // Rows are 1.2 times the first entry's ink height, cut to an integer, so a
                // 15-pixel-high entry gives 18-pixel rows. Row k starts at y = k times 18.
                var boxHeight = (int)(1.2 * firstLineBounds.Height);
                var boxList = listBox.TextArray
                    .Select((text,k) => new SimpleDialogFWLabelBox(text, (0, k*boxHeight), (FloorPercentage.Percentage(width, 90), boxHeight)) 
                    { Text = text ,color = listBox.SelectedText.Contains(text) ? Colors.Orange : (uint)backgroundColor})
                    .ToList();
                boxList.ForEach(b =>
                {
                    var backPaint = new SKPaint()
                    {
                        Color = b.color,
                        Style = SKPaintStyle.Fill
                    };
                    canvas.DrawRect(b.Rect(), backPaint);
                    // Text baselines sit on the row's bottom edge. Rows past the image height are
                    // clipped by the surface.
                    canvas.DrawText(b.Text, b.Rect().Left, b.Rect().Bottom, textPaint);
                });
            });
            // The strip covers the right part of the image and is drawn after the rows, so it
            // paints over them in that part.
            var arrowRect = new SKRect(FloorPercentage.Percentage(width, 90), 0, width, height);
            var arrowBackgroundPaint = new SKPaint()
            {
                Color = firstTextColor,
                Style = SKPaintStyle.Fill
            };
            canvas.DrawRect(arrowRect, arrowBackgroundPaint); 
            var borderRect = new SKRect(0, 0, width - 1, height - 1);
            var borderPaint = new SKPaint()
            {
                Color = boxColor,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 2
            };
            
            canvas.DrawRect(borderRect, borderPaint);
            return surface.FlushSnapshot();
        }
        private static void DrawListBox(SKImageInfo info, SKCanvas canvas, SimpleDialogFWListBox listBox)
        {
            using var image = DrawListBoxImage(listBox);
            canvas.DrawImage(image, listBox.Rect().Location);           
        }
        internal static SKImage DrawKeyboard(SimpleDialogFWKeyBoard keyboard)
        {
            (int width, int height) = keyboard.SizeTup;
            var info = new SKImageInfo(width, height);
            using var surface= SKSurface.Create(info);
            using var canvas = surface.Canvas;
            using var backgroundPaint = new SKPaint()
            {
                Color = keyboard.ButtonColorArgb32,
                Style = SKPaintStyle.Fill
            };          
            using var borderPaint = new SKPaint()
            {
                Color = keyboard.BackgroundColorArgb32,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 2
            };
            using var textPaint = keyboard.ToSKPaint();
            // The background and border actions are the same; only the paint passed in differs.
            var drawBackground = new Action<SKPaint,SKCanvas,Key>((p,c,k) => c.DrawRect(k.Rect(), p));
            var drawBorder = new Action<SKPaint,SKCanvas,Key>((p,c,k) => c.DrawRect(k.Rect(), p));
            var drawText = new Action<SKPaint, SKPaint, SKCanvas, Key>((tp, p, c, k) => {
                // A backspace key gets a drawn arrow in the text color instead of its text.
                if (k.IsBackspace())
                    DrawBackspace(c, k.Rect(), tp.Color);
                else
                    c.DrawText(k.Text, new SKPoint(k.Rect().MidX, k.Rect().MidY), tp);
            });
            // loop visits every key row by row. It runs three times so that all backgrounds come
            // before all borders and all borders before all text, which stops a later key's fill
            // from covering a neighbor's border.
            var loop = new Action<Action<Key>> (a => {
                foreach (var row in keyboard.RowColumnList)
                {
                    foreach (var column in row)
                    {
                        a(column);
                    }
                }
            });
            loop(key => drawBackground(backgroundPaint, canvas, key));
            loop(key => drawBorder(borderPaint, canvas, key));
            loop(key => drawText(textPaint, borderPaint, canvas, key));
            return surface.FlushSnapshot();
        }

        internal static void DrawBackspace(SKCanvas canvas,SKRect rect,SKColor color)
        {
            // Inflating by minus 30% of each side shrinks the rectangle to the middle 40%. A 50x40
            // key gives a 20x16 box and a 1.6-pixel stroke. The rect parameter is a copy, so the
            // caller's rectangle is not changed.
            rect.Inflate(-0.3f * rect.Width, -0.3f * rect.Height);
            var leftPoint = new SKPoint(rect.Left, rect.MidY);
            var topPoint = new SKPoint(rect.MidX, rect.Top);
            var bottomPoint = new SKPoint(rect.MidX, rect.Bottom);
            var rightPoint = new SKPoint(rect.Right, rect.MidY);
            var paint = new SKPaint()
            {
                Color=color,
                StrokeCap = SKStrokeCap.Round,
                StrokeJoin = SKStrokeJoin.Round,
                StrokeWidth = 0.1f*Math.Min(rect.Height,rect.Width)
            };
            // The three lines all start at the left middle point, giving a left-pointing arrowhead
            // with a horizontal shaft.
            canvas.DrawLine(leftPoint,topPoint,paint);
            canvas.DrawLine(leftPoint, bottomPoint,paint);
            canvas.DrawLine(leftPoint, rightPoint,paint);
        }

        /// <summary>
        /// The surface is sized from the rectangle's width and height, truncated to integers, while
        /// background, border and content are drawn at the rectangle's own coordinates.
        /// </summary>
        internal static SKImage DrawKey(SKPaint backgroundPaint,SKPaint borderPaint,SKPaint textPaint,SKRect rect,string text)
        {
            using var surface = SKSurface.Create(new SKImageInfo((int)rect.Width, (int)rect.Height));
            using var canvas = surface.Canvas;
            canvas.DrawRect(rect,backgroundPaint);
            canvas.DrawRect(rect,borderPaint);
            if (Key.IsBackspace(text))
            {
                DrawBackspace(canvas,rect, textPaint.Color);
            }
            else
            {
                canvas.DrawText(text, new SKPoint(rect.MidX, rect.MidY), textPaint);
            }
            return surface.FlushSnapshot();
        }

        internal static SKImage DrawBoxImage(SimpleDialogFWBox box)
        {
            // The surface takes its size from Rect(), truncated to integers, and fill and border
            // are drawn in SizeRect().
            using var surface = SKSurface.Create(new SKImageInfo((int)box.Rect().Width,(int)box.Rect().Height));
            using var canvas = surface.Canvas;
            // Disabled boxes use fixed light gray and gray instead of their configured fill and
            // border colors.
            var (fillColor, borderColor) = box.Enabled
                ? (box.BackgroundColorArgb32, box.ColorArgb32)
                : (SKColors.LightGray, SKColors.Gray);
            var fillPaint = new SKPaint() { Color = fillColor, Style = SKPaintStyle.Fill };
            canvas.DrawRect(box.SizeRect(), fillPaint);
            var borderPaint = new SKPaint()
            {
                Color = borderColor,
                Style = SKPaintStyle.Stroke,
                StrokeWidth = 2
            };
            canvas.DrawRect(box.SizeRect(), borderPaint);
            return surface.FlushSnapshot();
        }

        private static void DrawBox(SKCanvas canvas,SimpleDialogFWBox box)
        {
            // The image is drawn unscaled at the box's top-left and disposed right after.
            box.Image().IfSome(image =>
            {
                canvas.DrawImage(image, box.Rect().Location);
                image.Dispose();
            });
            if(box.IsDrawLine)
                canvas .DrawLine(new(box.Rect().Left,box.Rect().Top+0.9f*box.size.Height), new (box.Rect().Right,box.Rect().Top+0.9f*box.size.Height), new SKPaint() { Color = box.LineColorArgb32,StrokeWidth=3,PathEffect=SKPathEffect.CreateDash(new float[] { 4,2},0) });
        }
    }
}
