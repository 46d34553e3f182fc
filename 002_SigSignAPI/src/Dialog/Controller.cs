/*
 * Public entry point for running a form dialog. The static Of returns an implementation built from
 * a device driver and a PDF client, and callers then use the virtual members to create pages, show
 * message boxes, save, sign, and manage custom buttons and keyboards. Every virtual member here is
 * a default that logs a warning and returns a placeholder value, so a subclass must override each
 * one it supports. DialogEvents and Dispose are abstract and must be supplied.
 */
using System;
using NLog;
using Sig.DeviceAPI;
using Sig.PdfClient;

namespace Sig.SignAPI.Dialog
{
    public abstract class Controller : IDisposable
    {
        static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public virtual Properties Properties
        {
            // Builds a new PropertiesImpl on every read.
            get { return WarnReturn(new PropertiesImpl()); }
        }

        public static Controller Of(IDriver driver, IClient client)
        {
            return ControllerImpl.Of(driver, client);
        }

        // Functions used by an end user to work with a dialog
        public virtual bool Create(int StartPageNo = 0)
        {
            return WarnReturn(false);
        }

        public abstract event EventHandler<DialogArgs> DialogEvents;

        public virtual bool MessageBox(String Heading, String Message, NumberOfMessageBoxButtons NoOfButtons, string ButtonStrings)
        {
            return WarnReturn(false);
        }

        // return error string if not saved
        public virtual String Save( String PathFileName = null)
        {
            // The base version returns this text, so a caller that checks for an error string sees
            // a failed save.
            return WarnReturn(@"Not implemented.");
        }

        public virtual bool DisableFormFields()
        {
            return WarnReturn(false);
        }

        public virtual bool StartSignature(String PathFileName, bool ScrollTosignature = false)
        {
            return WarnReturn(false);
        }

        public abstract void Dispose();
        public virtual bool AddCustomButton(String ButtonName, String ImageFile, String ImagePressedFile,
            String DisabledImage, CustomButtonNo ButtonNo)
        {
            return WarnReturn(false);
        }

        public virtual bool DeleteCustomButton(CustomButtonNo ButtonNo)
        {
            return WarnReturn(false);
        }

        public virtual bool AddKeyboard(String KeyboardName, String Row1strings, String Row2strings, String Row3strings,
            String Row4strings)
        {
            return WarnReturn(false);
        }

        public virtual bool DeleteKeyboard(String KeyboardName)
        {
            return WarnReturn(false);
        }

        /// <summary>
        /// Logs the same warning for every stub and passes the value through unchanged, so each
        /// default is a single return.
        /// </summary>
        static T WarnReturn<T>(T x)
        {
            logger.Warn(@"Not implemented.");
            return x;
        }
    }
}
