namespace Sig.SignAPI;

using System;
using System.Threading.Tasks;
using LanguageExt;
using PdfClient;
using DeviceAPI;
using Helper;
using SkiaSharp;
using static LanguageExt.Prelude;
using static DeviceAPI.Helper.DisplayHelper;
using Error = DeviceAPI.Error;

internal partial class XmlSigning
{
    /// <summary>
    /// Signs one field where the XML places it: computes the field's rectangle on the pad, shows
    /// the page with the field drawn on it as the sign background, captures, then continues,
    /// repeats, goes to the next or previous field, or cancels.
    /// </summary>
    new async Task<Returnstatus> SignAsync(SignArgs signArgs)
    {
        var signFieldPosition = signArgs.signFieldPosition.IfNoneUnsafe(() => null);
        var docSignRectangle = signArgs.behaviour.Bind(b => Optional(b.docSignRectangle)).IfNoneUnsafe(() => null);
        if (signFieldPosition == null || docSignRectangle == null)
        {
            return Returnstatus.fail;
        }

        var displaySizeSansBar = GetDisplaySizeSansBar(Driver);
        var calculated = await CalcSignatureRectangle(signFieldPosition, docSignRectangle, displaySizeSansBar).NoSync();
        if (calculated.IsNone)
        {
            EventQueue.AddEvent("XmlSigning | SignAsync | no rectangle for the field");
            return Returnstatus.fail;
        }
        var (rectangle, scrollX, scrollY) = calculated.IfNoneUnsafe(default((SKRect, int, int)));

        using var page = await OptionalAsync(IClientEx.RenderPageToOctets(Client, signFieldPosition.PageNumber, renderDpi))
            .Bind(octets => Optional(SKImage.FromEncodedData(octets)).ToAsync())
            .Bind(rendered =>
            {
                var resized = ImageHelper.ResizeKeepingAspectRatio(rendered, GetFactor()).ToAsync();
                rendered.Dispose();
                return resized;
            })
            .IfNoneUnsafe(() => null as SKImage)
            .NoSync();
        if (page == null)
        {
            EventQueue.AddEvent("XmlSigning | SignAsync | rendering the page failed");
            return Returnstatus.fail;
        }

        // The page is moved so that the field lands at its place on the display, and the rest of
        // the display shows the background colour.
        using var surface = SKSurface.Create(new SKImageInfo(displaySizeSansBar.Item1, displaySizeSansBar.Item2));
        surface.Canvas.Clear(DocSigning.GetBackgroundColorSkia());
        using (var withField = DocSigning.DrawRectangleSkia(page, rectangle, docSignRectangle.appearance))
        {
            surface.Canvas.DrawImage(withField, scrollX - rectangle.Left, scrollY - rectangle.Height - rectangle.Top);
        }
        using var background = surface.FlushSnapshot();

        // The pad captures only inside the field as it is shown.
        var error = SetScrolledSignatureRectangle(rectangle, scrollX, scrollY, docSignRectangle);
        if (error == Error.SUCCESS)
        {
            error = GetDriver()
                .Map(d => d.SetSignBackground(background.Encode().ToArray(), signFieldPosition.PageNumber + 1, Client.GetNumberOfPages()))
                .IfNone(Error.IO_ERROR);
        }
        if (error == Error.SUCCESS)
        {
            error = Driver.StartSignatureMode(SignMode.StandardSign);
        }
        EventQueue.AddEvent("XmlSigning | SignAsync | StartSignatureMode | " + error);
        if (error != Error.SUCCESS && error != Error.IO_ERROR_SIGNATURE_ALREADY_CAPTURED)
        {
            return Returnstatus.fail;
        }

        var waitResult = await Task.Run(() => WaitFor(None, Some(Driver), signArgs.behaviour)).NoSync();
        return await ContinueRepeatNextOrCancel(waitResult, GetFinishTask(signArgs), () => DriverAdapter.StopCapture(Driver)).NoSync();
    }
}
