/*
 * Declares the managed entry points into one native signing library through P/Invoke, with no
 * managed logic of its own, so each call goes straight to native code. Native objects such as
 * behaviours, rectangles, text builders and the event queue come back as untyped IntPtr handles
 * that the caller keeps and hands to later calls. For example, a handle from GetBehaviourDefault
 * matches the behaviour argument of the SetBehaviour functions and of SignSignatureField. Every
 * string argument is marshalled as UTF-8. Each int result is handed back unchanged, and nothing
 * here checks it or turns it into an exception.
 */
using System;
using System.Runtime.InteropServices;
using Sig.Wrapper.Common;
using LanguageExt;
using System.Dynamic;
using static LanguageExt.Prelude;
using NLog;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Sig.SignAPI.Wrapper
{
    /// <summary>
    /// Shares its simple name with Sig.Wrapper.Common.Imports. Inside this namespace the
    /// unqualified name Imports binds to this class, because types in the enclosing namespace are
    /// found before those brought in by using directives, so the Common members need a qualified
    /// name.
    /// </summary>
    public static class Imports
    {
        /// <summary>
        /// Both Imports classes use this same library name, so their entry points bind to one
        /// native module; changing it in only one place would point the two classes at different
        /// libraries.
        /// </summary>
        public const string path = "SigSignAPI.WrapperNE.dll";

        /// <summary>
        /// Takes three untyped handles, so nothing in the signature stops a handle being passed in
        /// the wrong position; the order signatureField, signatureInfo, behaviour is kept only by
        /// the caller.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "SignSignatureField")]
        public static extern int SignSignatureField(IntPtr signatureField, IntPtr signatureInfo, IntPtr behaviour);

        /// <summary>
        /// Takes no arguments and returns a handle of the kind the SetBehaviour calls below and
        /// SignSignatureField accept as their behaviour argument.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "GetBehaviourDefault")]
        public static extern IntPtr GetBehaviourDefault();

        /// <summary>
        /// The address is copied into a temporary null-terminated UTF-8 buffer for the duration of
        /// the call only, so the native side receives that copy rather than the managed string.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "SetBehaviourUseTsa")]
        public static extern int SetBehaviourUseTsa(IntPtr behaviour, [MarshalAs(UnmanagedType.LPUTF8Str)] string address);

        [DllImportAttribute(path, EntryPoint = "SCleanUp")]
        public static extern int SCleanUp();

        /// <summary>
        /// The two rectangle families below both return IntPtr, so a handle from either compiles
        /// here; which kind this call accepts is not checked on the managed side.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "SetBehaviourUseRectangle")]
        public static extern int SetBehaviourUseRectangle(IntPtr behaviour, IntPtr SignRectangle);

        [DllImportAttribute(path, EntryPoint = "SetBehaviourExternalSignatureImage")]
        public static extern int SetBehaviourExternalSignatureImage(IntPtr behaviour, IntPtr externalSignatureImage);

        [DllImportAttribute(path, EntryPoint = "SetBehaviourDoHardwareSign")]
        public static extern int SetBehaviourDoHardwareSign(IntPtr behaviour);

        /// <summary>
        /// The four flags are declared as int rather than bool, so values go to native code as
        /// plain 32-bit integers with no bool conversion.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "GetDefaultTextBuilderOf")]
        public static extern IntPtr GetDefaultTextBuilderOf(int useSigner, int useReason, int useLocation, int useTime);

        /// <summary>
        /// Unlike SetBehaviourUseRectangle, this takes a document rectangle handle plus an int crop
        /// value, both passed through unchanged.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "SetBehaviourSignInDocument")]
        public static extern int SetBehaviourSignInDocument(IntPtr behaviour, IntPtr docSignRectangle, int crop);

        /// <summary>
        /// Each GetDocSignRectangle function builds from one named corner plus either a zoom level
        /// (these four) or a width and height (the next four). The corner decides which pair of
        /// position arguments is taken, for example top and left here versus bottom and right for
        /// the BottomRight variant.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "GetDocSignRectangleFromTopLeftAndZoomLevel")]
        public static extern IntPtr GetDocSignRectangleFromTopLeftAndZoomLevel(int top, int left, int zoomLevel);

        [DllImportAttribute(path, EntryPoint = "GetDocSignRectangleFromBottomLeftAndZoomLevel")]
        public static extern IntPtr GetDocSignRectangleFromBottomLeftAndZoomLevel(int bottom, int left, int zoomLevel);

        [DllImportAttribute(path, EntryPoint = "GetDocSignRectangleFromBottomRightAndZoomLevel")]
        public static extern IntPtr GetDocSignRectangleFromBottomRightAndZoomLevel(int bottom, int right, int zoomLevel);

        [DllImportAttribute(path, EntryPoint = "GetDocSignRectangleFromTopRightAndZoomLevel")]
        public static extern IntPtr GetDocSignRectangleFromTopRightAndZoomLevel(int top, int right, int zoomLevel);

        [DllImportAttribute(path, EntryPoint = "GetDocSignRectangleFromTopLeftAndWidthHeight")]
        public static extern IntPtr GetDocSignRectangleFromTopLeftAndWidthHeight(int top, int left, int width, int height);

        [DllImportAttribute(path, EntryPoint = "GetDocSignRectangleFromBottomLeftAndWidthHeight")]
        public static extern IntPtr GetDocSignRectangleFromBottomLeftAndWidthHeight(int bottom, int left, int width, int height);

        [DllImportAttribute(path, EntryPoint = "GetDocSignRectangleFromBottomRightAndWidthHeight")]
        public static extern IntPtr GetDocSignRectangleFromBottomRightAndWidthHeight(int bottom, int right, int width, int height);

        [DllImportAttribute(path, EntryPoint = "GetDocSignRectangleFromTopRightAndWidthHeight")]
        public static extern IntPtr GetDocSignRectangleFromTopRightAndWidthHeight(int top, int right, int width, int height);

        /// <summary>
        /// All four GetRectangleFrom functions share the parameter list x, y, width, height, and
        /// only the entry point differs, so the corner meaning of x and y rests on which function
        /// is called.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute(path, EntryPoint = "GetRectangleFromTopLeft")]
        public static extern IntPtr GetRectangleFromTopLeft(int x, int y, int width, int height);

        [System.Runtime.InteropServices.DllImportAttribute(path, EntryPoint = "GetRectangleFromBottomLeft")]
        public static extern IntPtr GetRectangleFromBottomLeft(int x, int y, int width, int height);

        [System.Runtime.InteropServices.DllImportAttribute(path, EntryPoint = "GetRectangleFromTopRight")]
        public static extern IntPtr GetRectangleFromTopRight(int x, int y, int width, int height);

        [System.Runtime.InteropServices.DllImportAttribute(path, EntryPoint = "GetRectangleFromBottomRight")]
        public static extern IntPtr GetRectangleFromBottomRight(int x, int y, int width, int height);

        /// <summary>
        /// Takes no arguments, so whatever rectangle it returns is fixed by the native library
        /// rather than by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImportAttribute(path, EntryPoint = "GetRectangleStandard")]
        public static extern IntPtr GetRectangleStandard();


        /// <summary>
        /// An IntPtr return value is not marshalled, so the runtime neither reads nor releases what
        /// this pointer refers to.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "GetEventQueue")]
        public static extern IntPtr GetEventQueue();

        /// <summary>
        /// Colours are passed as a 32-bit unsigned value exactly as given; no channel order is
        /// applied on the managed side, so the caller must pack the value the way the native code
        /// reads it.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "SetDocSignRectangleColor")]
        public static extern int SetDocSignRectangleColor(IntPtr docSignRectangle, uint color);

        [DllImportAttribute(path, EntryPoint = "SetDocSignRectangleBorderColor")]
        public static extern int SetDocSignRectangleBorderColor(IntPtr docSignRectangle, uint color);

        [DllImportAttribute(path, EntryPoint = "SetDocSignRectangleBorderWidth")]
        public static extern int SetDocSignRectangleBorderWidth(IntPtr docSignRectangle, int width);

        /// <summary>
        /// startSignatureButtonEnabled is a plain int, in the same style as the other int flags in
        /// this class.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "ViewDocument")]
        public static extern int ViewDocument(int pageNumber, int zoomLevel, int startSignatureButtonEnabled);

        /// <summary>
        /// The whole XML document is copied to a temporary UTF-8 buffer for this one call.
        /// GetSignedXml and GetPdfFromSignedXml take no arguments, so their results can only come
        /// from state the native library keeps between calls.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "StartXmlSigning")]
        public static extern int StartXmlSigning([MarshalAs(UnmanagedType.LPUTF8Str)] string xmlDocument);

        /// <summary>
        /// The result is a raw pointer, not a string; turning it into text needs an explicit
        /// conversion such as Marshal.PtrToStringUTF8, and the runtime does not convert or release
        /// it.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "GetSignedXml")]
        public static extern IntPtr GetSignedXml();

        [DllImportAttribute(path, EntryPoint = "GetPdfFromSignedXml")]
        public static extern IntPtr GetPdfFromSignedXml();

        [DllImportAttribute(path, EntryPoint = "SetLicense")]
        public static extern int SetLicense([MarshalAs(UnmanagedType.LPUTF8Str)] string verifiedString);

        /// <summary>
        /// isNextGenDevice is an int while the three strings are each marshalled to UTF-8; argument
        /// order must match the native export exactly, because DllImport binds by position, not by
        /// parameter name.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "CheckLicenseOfParentSoftware")]
        public static extern int CheckLicenseOfParentSoftware([MarshalAs(UnmanagedType.LPUTF8Str)] string SoftwareName, [MarshalAs(UnmanagedType.LPUTF8Str)] string LicExtn, int isNextGenDevice, [MarshalAs(UnmanagedType.LPUTF8Str)] string CustomLicensePath);

        /// <summary>
        /// Each of the five strings is marshalled to its own UTF-8 buffer; DialogDeleteKeyboard
        /// takes a single name string of the same kind.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "DialogAddKeyboard")]
        public static extern int DialogAddKeyboard([MarshalAs(UnmanagedType.LPUTF8Str)] string KeyboardName, [MarshalAs(UnmanagedType.LPUTF8Str)] string Row1strings, [MarshalAs(UnmanagedType.LPUTF8Str)] string Row2strings, [MarshalAs(UnmanagedType.LPUTF8Str)] string Row3strings, [MarshalAs(UnmanagedType.LPUTF8Str)] string Row4strings);

        /// <summary>
        /// DialogCreate takes only a page number, and the Dialog functions that follow carry no
        /// dialog handle, so they can only act on dialog state held inside the native library.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "DialogCreate")]
        public static extern int DialogCreate(int pageNumber);

        /// <summary>
        /// buttonNumber is the only value shared between this call and DialogDeleteCustomButton,
        /// which takes the same int.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "DialogAddCustomButton")]
        public static extern int DialogAddCustomButton([MarshalAs(UnmanagedType.LPUTF8Str)] string buttonName, [MarshalAs(UnmanagedType.LPUTF8Str)] string imagePath, [MarshalAs(UnmanagedType.LPUTF8Str)] string pressedImagePath, [MarshalAs(UnmanagedType.LPUTF8Str)] string disabledImagePath, int buttonNumber);

        [DllImportAttribute(path, EntryPoint = "DialogDeleteCustomButton")]
        public static extern int DialogDeleteCustomButton(int buttonNumber);

        [DllImportAttribute(path, EntryPoint = "DialogDeleteKeyboard")]
        public static extern int DialogDeleteKeyboard([MarshalAs(UnmanagedType.LPUTF8Str)] string KeyboardName);

        [DllImportAttribute(path, EntryPoint = "DialogDisableFormFields")]
        public static extern int DialogDisableFormFields();

        /// <summary>
        /// buttonLabels is a single string, so however many labels it holds travel in one UTF-8
        /// buffer.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "DialogMessageBox")]
        public static extern int DialogMessageBox([MarshalAs(UnmanagedType.LPUTF8Str)] string heading, [MarshalAs(UnmanagedType.LPUTF8Str)] string message, [MarshalAs(UnmanagedType.LPUTF8Str)] string buttonLabels);

        /// <summary>
        /// Unlike the other Dialog calls, this returns an IntPtr rather than an int, so its result
        /// is an unconverted pointer.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "DialogSave")]
        public static extern IntPtr DialogSave([MarshalAs(UnmanagedType.LPUTF8Str)] string path);

        [DllImportAttribute(path, EntryPoint = "DialogStartSignature")]
        public static extern int DialogStartSignature([MarshalAs(UnmanagedType.LPUTF8Str)] string path, int scrollToSignature);

        /// <summary>
        /// Returns a raw pointer. The default-keyboard getters below also return IntPtr while their
        /// setters take managed strings, so writing a keyboard name and reading it back go through
        /// different marshalling paths.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "DialogGetAvailableDefaultKeyboards")]
        public static extern IntPtr DialogGetAvailableDefaultKeyboards();

        /// <summary>
        /// The Dialog settings come in Set and Get pairs: setters take the value and return Int32,
        /// getters take nothing and return the value itself, and Int32 is the same type as int.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "DialogSetBottomMargin")]
        public static extern Int32 DialogSetBottomMargin(int bottomMargin);

        [DllImportAttribute(path, EntryPoint = "DialogGetBottomMargin")]
        public static extern Int32 DialogGetBottomMargin();

        /// <summary>
        /// Colour getters return uint to match the uint their setters take, so a value read back
        /// can be passed straight to a setter without a cast.
        /// </summary>
        [DllImportAttribute(path, EntryPoint = "DialogSetCheckBoxColor")]
        public static extern Int32 DialogSetCheckBoxColor(uint color);

        [DllImportAttribute(path, EntryPoint = "DialogGetCheckBoxColor")]
        public static extern uint DialogGetCheckBoxColor();

        [DllImportAttribute(path, EntryPoint = "DialogSetDefaultCapsKeyboard")]
        public static extern Int32 DialogSetDefaultCapsKeyboard([MarshalAs(UnmanagedType.LPUTF8Str)] string keyboard);

        [DllImportAttribute(path, EntryPoint = "DialogGetDefaultCapsKeyboard")]
        public static extern IntPtr DialogGetDefaultCapsKeyboard();

        [DllImportAttribute(path, EntryPoint = "DialogSetDefaultKeyboard")]
        public static extern Int32 DialogSetDefaultKeyboard([MarshalAs(UnmanagedType.LPUTF8Str)] string keyboard);

        [DllImportAttribute(path, EntryPoint = "DialogGetDefaultKeyboard")]
        public static extern IntPtr DialogGetDefaultKeyboard();

        [DllImportAttribute(path, EntryPoint = "DialogSetDefaultSymbolsAndNumbersKeyboard")]
        public static extern Int32 DialogSetDefaultSymbolsAndNumbersKeyboard([MarshalAs(UnmanagedType.LPUTF8Str)] string keyboard);

        [DllImportAttribute(path, EntryPoint = "DialogGetDefaultSymbolsAndNumbersKeyboard")]
        public static extern IntPtr DialogGetDefaultSymbolsAndNumbersKeyboard();

        [DllImportAttribute(path, EntryPoint = "DialogSetDefaultTextCapture")]
        public static extern Int32 DialogSetDefaultTextCapture(int textCapture);

        [DllImportAttribute(path, EntryPoint = "DialogGetDefaultTextCapture")]
        public static extern Int32 DialogGetDefaultTextCapture();

        [DllImportAttribute(path, EntryPoint = "DialogSetEnableSaveButton")]
        public static extern Int32 DialogSetEnableSaveButton(int enable);

        [DllImportAttribute(path, EntryPoint = "DialogGetEnableSaveButton")]
        public static extern Int32 DialogGetEnableSaveButton();

        [DllImportAttribute(path, EntryPoint = "DialogSetEnableStartSignButton")]
        public static extern Int32 DialogSetEnableStartSignButton(int enable);

        [DllImportAttribute(path, EntryPoint = "DialogGetEnableStartSignButton")]
        public static extern Int32 DialogGetEnableStartSignButton();

        [DllImportAttribute(path, EntryPoint = "DialogSetLeftMargin")]
        public static extern Int32 DialogSetLeftMargin(int margin);

        [DllImportAttribute(path, EntryPoint = "DialogGetLeftMargin")]
        public static extern Int32 DialogGetLeftMargin();

        [DllImportAttribute(path, EntryPoint = "DialogSetRadioButtonColor")]
        public static extern Int32 DialogSetRadioButtonColor(uint color);

        [DllImportAttribute(path, EntryPoint = "DialogGetRadioButtonColor")]
        public static extern uint DialogGetRadioButtonColor();

        [DllImportAttribute(path, EntryPoint = "DialogSetRightMargin")]
        public static extern Int32 DialogSetRightMargin(int margin);

        [DllImportAttribute(path, EntryPoint = "DialogGetRightMargin")]
        public static extern Int32 DialogGetRightMargin();

        [DllImportAttribute(path, EntryPoint = "DialogSetScrollButtonBackgroundColor")]
        public static extern Int32 DialogSetScrollButtonBackgroundColor(uint color);

        [DllImportAttribute(path, EntryPoint = "DialogGetScrollButtonBackgroundColor")]
        public static extern uint DialogGetScrollButtonBackgroundColor();

        [DllImportAttribute(path, EntryPoint = "DialogSetScrollButtonBackgroundPressedColor")]
        public static extern Int32 DialogSetScrollButtonBackgroundPressedColor(uint color);

        [DllImportAttribute(path, EntryPoint = "DialogGetScrollButtonBackgroundPressedColor")]
        public static extern uint DialogGetScrollButtonBackgroundPressedColor();

        [DllImportAttribute(path, EntryPoint = "DialogSetScrollButtonIconColor")]
        public static extern Int32 DialogSetScrollButtonIconColor(uint color);

        [DllImportAttribute(path, EntryPoint = "DialogGetScrollButtonIconColor")]
        public static extern uint DialogGetScrollButtonIconColor();

        [DllImportAttribute(path, EntryPoint = "DialogSetScrollValue")]
        public static extern Int32 DialogSetScrollValue(int scrollValue);

        [DllImportAttribute(path, EntryPoint = "DialogGetScrollValue")]
        public static extern Int32 DialogGetScrollValue();

        [DllImportAttribute(path, EntryPoint = "DialogSetSignatureFieldColor")]
        public static extern Int32 DialogSetSignatureFieldColor(uint color);

        [DllImportAttribute(path, EntryPoint = "DialogGetSignatureFieldColor")]
        public static extern uint DialogGetSignatureFieldColor();

        [DllImportAttribute(path, EntryPoint = "DialogSetTextFieldColor")]
        public static extern Int32 DialogSetTextFieldColor(uint color);

        [DllImportAttribute(path, EntryPoint = "DialogGetTextFieldColor")]
        public static extern uint DialogGetTextFieldColor();

        [DllImportAttribute(path, EntryPoint = "DialogSetTopMargin")]
        public static extern Int32 DialogSetTopMargin(int margin);

        [DllImportAttribute(path, EntryPoint = "DialogGetTopMargin")]
        public static extern Int32 DialogGetTopMargin();
    }
}
