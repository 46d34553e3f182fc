/*
 * Declares the managed entry points into one native library, with one extern static method per
 * exported function and no managed logic of its own. Strings that cross as C# strings are marked
 * for UTF-8 marshalling. Every other handle, buffer and result crosses as IntPtr or a plain int,
 * long or double. Callers therefore convert results themselves with Marshal helpers and keep track
 * of which pointers belong together.
 */
using System;
using System.Runtime.InteropServices;
using static LanguageExt.Prelude;

namespace Sig.PdfClient.Wrapper
{
    /// <summary>
    /// No method sets CallingConvention or EntryPoint, so each one uses the platform default
    /// calling convention and binds to an export with exactly its own name. Renaming a method
    /// changes the symbol that is looked up, and a missing symbol raises
    /// EntryPointNotFoundException when that method is first called.
    /// </summary>
    public static class Imports
    {
        /// <summary>
        /// This must stay a const because attribute arguments must be compile-time constants. The
        /// library is resolved when any of these methods is first called, so a missing file shows
        /// up as DllNotFoundException at that call, not at startup.
        /// </summary>
        public const string path = "SigSignAPI.WrapperNE.dll";

        /// <summary>
        /// The UTF-8 marshaller copies fieldName into a null-terminated buffer that lives only for
        /// the duration of the call, and a null string is passed as a null pointer. The four
        /// doubles and the page number go across unchanged, with no range check on this side.
        /// </summary>
        [DllImport(path)]
        public static extern int AddSignatureField([MarshalAs(UnmanagedType.LPUTF8Str)] string fieldName, double row0, double column0, double row1, double column1, int pageNumber);

        /// <summary>
        /// The marshaller neither converts nor releases the returned IntPtr. Whatever it addresses
        /// must be read with Marshal methods, and its lifetime is up to the native side.
        /// </summary>
        [DllImport(path)]
        public static extern IntPtr DownloadPdf();

        [DllImport(path)]
        public static extern int DrawImage(IntPtr fieldPosition, IntPtr image);

        [DllImport(path)]
        public static extern IntPtr FindText([MarshalAs(UnmanagedType.LPUTF8Str)] string text);

        [DllImport(path)]
        public static extern IntPtr ExtractText(IntPtr textArgs);

        [DllImport(path)]
        public static extern IntPtr GetTextAll(IntPtr text);

        [DllImport(path)]
        public static extern IntPtr GetTextArgsDefault();

        /// <summary>
        /// startPage, and endPage in the next declaration, are forwarded as given, so nothing here
        /// checks that they are in range or that start comes before end.
        /// </summary>
        [DllImport(path)]
        public static extern int SetTextArgsStart(IntPtr textArgs, int startPage);

        [DllImport(path)]
        public static extern int SetTextArgsEnd(IntPtr textArgs, int endPage);

        [DllImport(path)]
        public static extern int SetTextArgsSortByPosition(IntPtr textArgsHandle);

        [DllImport(path)]
        public static extern IntPtr GetTextPages(IntPtr textHandle);

        /// <summary>
        /// Flags like this come back as a raw int because no bool marshalling is declared, so
        /// callers must decide which values they treat as true.
        /// </summary>
        [DllImport(path)]
        public static extern int GetTextInvalid(IntPtr text);

        /// <summary>
        /// The parameter named path is an IntPtr, not a string, so the caller marshals the text
        /// into unmanaged memory and frees it after the call.
        /// </summary>
        [DllImport(path)]
        public static extern int Print(IntPtr path);

        [DllImport(path)]
        public static extern int PrintWithArgs(IntPtr printArgs);

        [DllImport(path)]
        public static extern IntPtr GetPrintArgsDefault();

        [DllImport(path)]
        public static extern int SetPrintArgsWithoutDialog(IntPtr printArgsHandle);

        [DllImport(path)]
        public static extern int SetPrintArgsDocPath(IntPtr printArgsHandle, IntPtr path);

        [DllImport(path)]
        public static extern int SetPrintArgsPrintService(IntPtr printArgsHandle, IntPtr service);

        [DllImport(path)]
        public static extern IntPtr GetAcroFormFields();

        [DllImport(path)]
        public static extern int LoadPdf(IntPtr document);

        [DllImport(path)]
        public static extern int GetNumberOfPages();

        [DllImport(path)]
        public static extern IntPtr GetPageDimensions();

        [DllImport(path)]
        public static extern IntPtr RenderPageAsPNG(int page);

        [DllImport(path)]
        public static extern IntPtr RenderPageWithDPIAsPNG(int page, int dpi);

        /// <summary>
        /// None of these declarations set SetLastError, so Marshal.GetLastWin32Error after a call
        /// does not report errors from this library.
        /// </summary>
        [DllImport(path)]
        public static extern int TerminateService();

        [DllImport(path)]
        public static extern IntPtr GetFieldName(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern IntPtr GetFieldType(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetFieldIsReadOnly(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern IntPtr GetFieldPosition(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetFieldIsButtonField(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetFieldIsCheckBox(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetFieldIsPushButton(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetFieldIsRadioButton(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetFieldIsChoiceField(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetFieldIsComboBox(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetFieldIsListBox(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetFieldIsTextField(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetFieldIsSignatureField(IntPtr fieldHandle);

        /// <summary>
        /// readOnly is an int rather than a bool, so the caller's number is forwarded unchanged.
        /// </summary>
        [DllImport(path)]
        public static extern int SetFieldReadOnly(IntPtr fieldHandle, int readOnly);

        [DllImport(path)]
        public static extern int GetCheckBoxIsChecked(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int SetCheckBoxIsChecked(IntPtr fieldHandle, int isChecked);

        [DllImport(path)]
        public static extern IntPtr GetRadioButtonChoices(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern IntPtr GetRadioButtonSelection(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetRadioButtonIsOff(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int SetRadioButtonSelection(IntPtr fieldHandle, IntPtr selection);

        /// <summary>
        /// The pointer and count are forwarded independently. Nothing here ties count to the size
        /// of the buffer, so the caller must keep the two consistent.
        /// </summary>
        [DllImport(path)]
        public static extern int SetRadioButtonSelectionN(IntPtr fieldHandle, IntPtr selection, int count);

        [DllImport(path)]
        public static extern IntPtr GetRadioButtonPositions(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern IntPtr GetChoiceFieldChoices(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern IntPtr GetChoiceFieldSelection(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern IntPtr GetChoiceFieldDisplayValues(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int SetChoiceFieldSelection(IntPtr fieldHandle, IntPtr selection);

        [DllImport(path)]
        public static extern int SetChoiceFieldSelectionN(IntPtr fieldHandle, IntPtr selection, int count);

        [DllImport(path)]
        public static extern int GetChoiceFieldIsSort(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetChoiceFieldIsMultiSelect(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetChoiceFieldDoNotSpellCheck(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetChoiceFieldIsCommitOnSetChange(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern IntPtr GetChoiceFieldTextAppearance(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern IntPtr GetTextFieldTextAppearance(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern IntPtr GetTextFieldText(IntPtr fieldHandle);

        /// <summary>
        /// text is UTF-8 marshalled only for the call, so the native side receives a temporary
        /// buffer.
        /// </summary>
        [DllImport(path)]
        public static extern int SetTextFieldText(IntPtr fieldHandle, [MarshalAs(UnmanagedType.LPUTF8Str)] string text);

        [DllImport(path)]
        public static extern int GetTextFieldMaxLen(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetTextFieldDoNotScroll(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetTextFieldDoNotSpellCheck(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetTextFieldIsFileSelect(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetTextFieldIsMultiLine(IntPtr fieldHandle);

        [DllImport(path)]
        public static extern int GetTextFieldIsPassword(IntPtr fieldHandle);

        /// <summary>
        /// Each of the four strings becomes its own temporary UTF-8 buffer, and any null argument
        /// arrives as a null pointer.
        /// </summary>
        [DllImport(path)]
        public static extern IntPtr GetSignatureInfoOf([MarshalAs(UnmanagedType.LPUTF8Str)] string name, [MarshalAs(UnmanagedType.LPUTF8Str)] string reason, [MarshalAs(UnmanagedType.LPUTF8Str)] string location, [MarshalAs(UnmanagedType.LPUTF8Str)] string contactInfo);

        /// <summary>
        /// size is forwarded alongside the image pointer without validation, so it must match the
        /// buffer the caller passes.
        /// </summary>
        [DllImport(path)]
        public static extern int PrepareSignatureSha256(IntPtr signatureField, IntPtr signatureInfo, IntPtr signatureImage, int size);

        [DllImport(path)]
        public static extern IntPtr GetSignatureFieldContentDigest(IntPtr signatureField);

        /// <summary>
        /// signedCms is a raw pointer, so the caller allocates and later frees the memory it
        /// addresses.
        /// </summary>
        [DllImport(path)]
        public static extern int SetSignatureFieldSignedCms(IntPtr signatureField, IntPtr signedCms);

        [DllImport(path)]
        public static extern IntPtr GetSignatureFieldSignature(IntPtr signatureField);

        [DllImport(path)]
        public static extern IntPtr GetSignatureFieldSignatureInfo(IntPtr signatureField);

        [DllImport(path)]
        public static extern IntPtr GetSignatureInfoName(IntPtr signatureInfo);

        [DllImport(path)]
        public static extern IntPtr GetSignatureInfoReason(IntPtr signatureInfo);

        [DllImport(path)]
        public static extern IntPtr GetSignatureInfoLocation(IntPtr signatureInfo);

        [DllImport(path)]
        public static extern IntPtr GetSignatureInfoContactInfo(IntPtr signatureInfo);

        /// <summary>
        /// C# long is a 64-bit integer on every platform, so this matches a 64-bit native return;
        /// its unit and epoch are set by the native library.
        /// </summary>
        [DllImport(path)]
        public static extern long GetSignatureInfoTime(IntPtr signatureInfo);
    }
}
