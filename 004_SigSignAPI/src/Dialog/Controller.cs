/*
 * An abstract dialog controller whose virtual members each default to logging a "Not implemented."
 * warning and returning a fallback value, so a subclass overrides only the operations it supports.
 * Callers get an instance from the static Of factory, which passes the device driver and PDF
 * client on to ControllerImpl. Dispose and the DialogEvents event have no default and must be
 * supplied by every subclass.
 */
using LanguageExt;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using static LanguageExt.Prelude;

namespace Sig.SignAPI.Dialog {
    public abstract class Controller : IDisposable {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Each read of this default builds a new PropertiesImpl and logs another warning, so two
        /// reads never return the same object.
        /// </summary>
        public virtual Properties Properties => WarnReturn(new PropertiesImpl());

        public static Controller Of(DeviceAPI.IDriver driver, PdfClient.IClient client) => ControllerImpl.Of(driver, client);

        public virtual bool Create(int StartPageNo = 0) => WarnReturn(false);

        public virtual bool MessageBox(string Heading, string Message, NumberOfMessageBoxButtons NoOfButtons,string ButtonStrings) => WarnReturn(false);

        /// <summary>
        /// The fallback is the text "Not implemented." rather than null, so a caller that only
        /// checks for null cannot tell this default from a real result.
        /// </summary>
        public virtual string Save(string PathFileName = null) => WarnReturn("Not implemented.");

        public virtual bool DisableFormFields() => WarnReturn(false);

        /// <summary>
        /// Turns the dialog to signing: the entries go into the PDF, the ordinary fields become
        /// read-only and the signature fields can be signed on the pad.
        /// </summary>
        public virtual bool StartSignature(string PathFileName, bool ScrollTosignature = false) => WarnReturn(false);

        public virtual bool AddCustomButton(string ButtonName, string ImageFile, string ImagePressedFile, string DisabledImage, CustomButtonNo ButtonNo) => WarnReturn(false);

        public virtual bool DeleteCustomButton(CustomButtonNo ButtonNo) => WarnReturn(false);

        public virtual bool AddKeyboard(string KeyboardName, string Row1strings, string Row2strings, string Row3strings, string Row4strings) => WarnReturn(false);

        public virtual bool DeleteKeyboard(string KeyboardName) => WarnReturn(false);

        public abstract void Dispose();

        public abstract event EventHandler<DialogArgs> DialogEvents;

        /// <summary>
        /// Logs the warning on every call and returns its argument unchanged, which lets each
        /// default stay a one-line expression.
        /// </summary>
        private static T WarnReturn<T>(T x) { logger.Warn("Not implemented."); return x; }
    }
}
