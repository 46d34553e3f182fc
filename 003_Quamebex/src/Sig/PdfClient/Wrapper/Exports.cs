/*
 * Exposes a PDF client to native callers through UnmanagedCallersOnly entry points that load,
 * render, search, print and sign documents and read or change AcroForm fields. Each entry point
 * forwards to a managed helper that chains Option steps: get the shared client or resolve an
 * object handle, block on an async call, then copy the result into unmanaged memory or pin it
 * behind a GCHandle. Returned allocations are registered with MemoryTree. Objects handed out as
 * handles, such as fields, signature info, extracted text and the text and print argument boxes,
 * come back in later calls and are resolved with GetInstance. A missing handle, missing client or
 * failed task becomes an error code or a LastError helper result instead of an exception. One
 * cached client sits in a static field, and many paths serialise on one lock around it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Sig.Crypto;
using SkiaSharp.Views.Desktop;
using Sig.Wrapper.Common;
using LanguageExt;
using static LanguageExt.Prelude;
using static Sig.Wrapper.Common.AddressableToFreeMarshal;
using TextArgs = Sig.PdfClient.TextArgs;
using SKImage = SkiaSharp.SKImage;
using StringBuilder = System.Text.StringBuilder;

namespace Sig.PdfClient.Wrapper
{
    public static class Exports
    {
        /// <summary>
        /// The cached client shared by all exports. It starts as None, is filled by BuildDefault
        /// and is reset to None by TerminateService. GetClient also ignores it once MemoryTree no
        /// longer holds it.
        /// </summary>
        private static Option<IClient> client = None;

        /// <summary>
        /// Monitor used by Lock. C# lock is reentrant on the same thread, so nested Lock calls (as
        /// in LoadPdf) do not deadlock.
        /// </summary>
        private static readonly object lockExports = new object();

        private static Logger logger => LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Returns the cached client while the memory tree still holds it. Otherwise (first call,
        /// or after Free/FreeAll released it) it builds the default client, caches it and returns
        /// that result, which may be None.
        /// </summary>
        public static Option<IClient> GetClient() =>
            client.Filter(c => MemoryTree.HasDisposable(c)).BiBind(Some, BuildDefault);

        /// <summary>
        /// Blocks on the async factory and stores the outcome, even None, so a failed build is
        /// retried on the next GetClient call. A built client is wrapped as DisposableToFree and
        /// added to MemoryTree. Freeing it there makes GetClient's HasDisposable filter drop the
        /// stale instance.
        /// </summary>
        private static Option<IClient> BuildDefault()
        {
            client = WaitForOptResult(ClientFactory.BuildDefaultAsync());
            client
                .Map(DisposableToFree.Of)
                .IfSome(MemoryTree.Add);
            return client;
        }

        /// <summary>
        /// Runs func while holding lockExports and returns its result, so calls that touch the
        /// shared client do not interleave.
        /// </summary>
        private static R Lock<R>(Func<R> func)
        {
            lock (lockExports)
                return func();
        }

        /// <summary>
        /// Blocks the calling native thread until the task completes. A faulted task gives the
        /// default result, null or false, so its exception does not cross the native boundary.
        /// </summary>
        private static R WaitForResult<R>(Task<R> task) => Wait.WaitForResult(task);

        /// <summary>
        /// Turns a null task result, or a faulted task, into None, so later steps treat it the
        /// same way as a missing handle or client.
        /// </summary>
        private static Option<R> WaitForOptResult<R>(Task<R> task) =>
            Optional(WaitForResult(task)).Filter(_ => task.IsCompletedSuccessfully);

        /// <summary>
        /// UnmanagedCallersOnly methods can only be called from native code through function
        /// pointers, not from managed code. That is why each export forwards to a separate managed
        /// *Net helper that other helpers can call. An exception escaping such a method ends the
        /// process, which is why the helpers route failures through Option.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int LoadPdf(nint document) => Lock(() => LoadPdfNet(document));

        /// <summary>
        /// Returns the client's load result as an int through F.ToResult. It returns -2 when the
        /// client is missing, the document pointer can't be read as a length-prefixed byte array,
        /// or the load task fails. The inner Lock nests inside the outer one, which the reentrant
        /// lock allows.
        /// </summary>
        private static int LoadPdfNet(IntPtr document) =>
            Lock(() => LoadLengthPrefixed(document)
                .Match(F.ToResult, -2));

        /// <summary>
        /// Query syntax over Option: each from step runs only if the previous one gave Some, so the
        /// first missing piece short-circuits to None.
        /// </summary>
        private static Option<bool> LoadLengthPrefixed(IntPtr document) =>
            from client in GetClient()
            from managedDocument in ByteMarshal.FromLengthPrefixedHArray(document)
            from result in WaitForOptResult(client.LoadPdfAsync(managedDocument))
            select result;

        /// <summary>
        /// Downloads the current PDF bytes from the client and copies them into a length-prefixed
        /// unmanaged array.
        /// </summary>
        private static nint DownloadPdfNet()
        {
            return Lock(() =>
            {
                var mayClient = GetClient();
                var task = mayClient.Map(client => client.DownloadPdfAsync());
                var byteArray = task.Bind(WaitForOptResult);
                var ptr = byteArray.Map(ByteMarshal.ToLengthPrefixedHArray);
                // The array is registered with MemoryTree as an HGlobalToFree, while the raw
                // pointer itself is what the caller receives.
                ptr = ptr.Do(ptr => MemoryTree.Add(HGlobalToFree.Of(ptr)));
                return ptr.Match(identity, LastError.SetReturnZero(-1));
            });
        }

        [UnmanagedCallersOnly]
        public static nint DownloadPdf() => DownloadPdfNet();

        [UnmanagedCallersOnly]
        public static int TerminateService() => TerminateServiceNet();

        private static int TerminateServiceNet()
        {
            return Lock(() =>
            {
                // A missing client skips termination and the reset, and ends in
                // LastError.SetReturn(-1).
                var client = GetClient();
                return client
                    .Map(client => client.TerminateService())
                    // The service is gone: the next call builds a new client, which starts it again.
                    .Do(_ => Exports.client = None)
                    .Map(F.ResultToInt)
                    .Match(identity, LastError.SetReturn(-1));
            });
        }

        /// <summary>
        /// Uses 72 dpi. For example, RenderPageAsPng(3) is the same as RenderPageWithDpiAsPng(3,
        /// 72).
        /// </summary>
        [UnmanagedCallersOnly]
        public static nint RenderPageAsPng(int page) => RenderPageNet(page, 72);

        [UnmanagedCallersOnly]
        public static nint RenderPageWithDpiAsPng(int page, int dpi) => RenderPageNet(page, dpi);

        /// <summary>
        /// Pipeline: the client renders the page to a bitmap, which becomes an SKImage, is
        /// PNG-encoded into a memory stream and copied to a byte array. The array is then placed in
        /// a length-prefixed unmanaged buffer. None at any step (no client, failed render, failed
        /// encode) falls through to the error return.
        /// </summary>
        private static nint RenderPageNet(int page, int dpi) => Lock(() =>
        {
            var optClient = GetClient();
            var task = optClient.Map(client => client.RenderPageAsync(page, dpi));
            var mayBitMap = task.Bind(WaitForOptResult);
            var mayImage = mayBitMap.Map(x => x.ToSKImage());
            // Encoding returns an Option, so Bind is used and an encode failure stops the chain
            // instead of producing an empty stream.
            var mayMemoryStream = mayImage.Bind(BitmapMarshal.ToMemoryStreamPng);
            var mayArray = mayMemoryStream.Map(stream => stream.ToArray());
            var mayNint = mayArray.Map(ByteMarshal.ToLengthPrefixedHArray);
            var mayPtr = mayNint.Map(HGlobalToFree.Of);
            mayPtr = mayPtr.Do(AddToMemoryTree);
            // Match<nint>(x => x) relies on HGlobalToFree converting implicitly to its pointer.
            return mayPtr.Match<nint>(x => x, LastError.SetReturnZero(-1));
        });

        [UnmanagedCallersOnly]
        public static int GetNumberOfPages() => GetNumberOfPagesNet();

        /// <summary>
        /// A missing client gives the -2 path. Otherwise the page count comes straight from the
        /// client with no task to wait on.
        /// </summary>
        private static int GetNumberOfPagesNet()
            => Lock(() =>
                {
                    var mayClient = GetClient();
                    return mayClient.Map(client => client.GetNumberOfPages()).Match(identity, LastError.SetReturn(-2));
                }
            );

        [UnmanagedCallersOnly]
        public static nint FindText(nint text) => FindTextNet(text);

        /// <summary>
        /// Converts the native search string first, so an unreadable string fails with -1 before
        /// the lock or the client are touched.
        /// </summary>
        private static nint FindTextNet(nint text)
        {
            var mayText = StringMarshal.ToManagedString(text);
            var mayPointer = mayText.Map(FindTextNet);
            return mayPointer.Match(x => x, LastError.SetReturnZero(-1));
        }

        private static nint FindTextNet(string text) => Lock(() =>
            {
                var client = GetClient();
                var task = client.Map(client => client.FindTextAsync(text));
                // Waits for the search results. The first Traverse copies each result into
                // unmanaged memory, and the second Traverse with identity turns the nesting back
                // into one Option around the sequence.
                var moptIEnumAdressablesToFree =
                    task
                        .Bind(WaitForOptResult)
                        .Traverse(ToHGlobalToFree)
                        .Traverse(identity);
                // AdressablesToHArray packs the addressables' pointers into one unmanaged array,
                // which is then registered like any other returned allocation.
                var mayHarray = moptIEnumAdressablesToFree.Bind(AdressablesToHArray);
                mayHarray = mayHarray.Do(AddToMemoryTree);
                return mayHarray.Match<nint>(x => x, LastError.SetReturnZero(-1));
            }
        );

        [UnmanagedCallersOnly]
        public static nint GetAcroFormFields() => GetAcroFormFieldsNet();

        /// <summary>
        /// Each form field is pinned with a GCHandle through ToAddressable rather than copied into
        /// a struct. Those handles are what the GetField*, SetField* and type-specific functions
        /// below resolve through GetInstance.
        /// </summary>
        private static nint GetAcroFormFieldsNet() => Lock(() =>
        {
            var mayClient = GetClient();
            var task = mayClient.Map(client => client.GetAcroFormAsync());
            var mayAcroForm = task.Bind(WaitForOptResult);
            var seqFields = mayAcroForm.Map(acroForm => acroForm.Fields);
            var maySeqAddressablesToFree = seqFields.Traverse(ToAddressable).Traverse(identity);
            var mayHgToFree = maySeqAddressablesToFree.Bind(AdressablesToHArray);
            mayHgToFree = mayHgToFree.Do(AddToMemoryTree);
            return mayHgToFree.Match<nint>(x => x, LastError.SetReturnZero(-1));
        });

        [UnmanagedCallersOnly]
        public static nint GetPageDimensions() => GetPageDimensionsNet();

        /// <summary>
        /// Same shape as FindText, but each page dimension becomes a StructuredFieldPosition copied
        /// to unmanaged memory.
        /// </summary>
        private static nint GetPageDimensionsNet() => Lock(() =>
        {
            var mayClient = GetClient();
            var task = mayClient.Map(client => client.GetPagesAsync());
            var moptSeqPageDimensions = task.Bind(WaitForOptResult);
            var seqAddressablesToFree = moptSeqPageDimensions.Traverse(ToHGlobalToFree).Traverse(identity);
            var mayHarray = seqAddressablesToFree.Bind(AdressablesToHArray);
            mayHarray = mayHarray.Do(AddToMemoryTree);
            return mayHarray.Match<nint>(x => x, LastError.SetReturnZero(-1));
        });

        [UnmanagedCallersOnly]
        public static nint GetFieldName(nint fieldHandle) => GetFieldNameNet(fieldHandle);

        [UnmanagedCallersOnly]
        public static nint GetFieldType(nint fieldHandle) => GetFieldTypeNet(fieldHandle);

        [UnmanagedCallersOnly]
        public static int GetFieldIsReadOnly(nint fieldHandle) => GetFieldIsReadOnlyNet(fieldHandle);

        [UnmanagedCallersOnly]
        public static nint GetFieldPosition(nint fieldHandle) => GetFieldPositionNet(fieldHandle);

        /// <summary>
        /// Reads the field name through the generic IField accessor. ReturnNewString copies it into
        /// unmanaged memory and registers it.
        /// </summary>
        private static nint GetFieldNameNet(nint fieldHandle) => GetFieldMember(fieldHandle, field => field.Name)
            .Match(ReturnNewString, LastError.SetReturnZero(-1));

        private static nint GetFieldTypeNet(nint fieldHandle) => GetFieldMember(fieldHandle, field => field.FieldType)
            .Match(ReturnNewString, LastError.SetReturnZero(-1));

        /// <summary>
        /// This path returns a literal -1 for an unresolvable handle without going through
        /// LastError.
        /// </summary>
        private static int GetFieldIsReadOnlyNet(nint fieldHandle)
        {
            var mayIsReadOnly = GetFieldMember(fieldHandle, field => field.IsReadOnly);
            return mayIsReadOnly.Match(isReadOnly => isReadOnly.ToInt(), -1);
        }

        /// <summary>
        /// The field's position is copied into a StructuredFieldPosition in unmanaged memory and
        /// registered before its pointer is returned.
        /// </summary>
        private static nint GetFieldPositionNet(nint fieldHandle) =>
            GetFieldMember(fieldHandle, field => field.Position)
                .Map(ToHGlobalToFree)
                .Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));

        [UnmanagedCallersOnly]
        public static int SetFieldReadOnly(nint fieldHandle, int readOnly) => SetFieldReadOnlyNet(fieldHandle, readOnly);

        /// <summary>
        /// A readOnly value is turned into a bool with F.ToBool before SetReadOnlyAsync is awaited.
        /// An unresolvable handle or a failed task leads to LastError.SetReturn(-2).
        /// </summary>
        private static int SetFieldReadOnlyNet(nint fieldHandle, int readOnly) => Lock(() =>
        {
            var mayField = fieldHandle.GetInstance<IField>();
            return mayField
                .Map(field => field.SetReadOnlyAsync(F.ToBool(readOnly)))
                .Bind(WaitForOptResult)
                .Map(F.ResultToInt)
                .Match(LastError.SetReturn(), LastError.SetReturn(-2));
        });

        /// <summary>
        /// Each GetFieldIs* export runs a type test on the resolved IField, so a valid field of
        /// another kind yields the false result, not an error.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int GetFieldIsButtonField(nint fieldHandle) => GetFieldIs<ButtonField>(fieldHandle);

        [UnmanagedCallersOnly]
        public static int GetFieldIsCheckBox(nint fieldHandle) => GetFieldIs<CheckBox>(fieldHandle);

        [UnmanagedCallersOnly]
        public static int GetFieldIsPushButton(nint fieldHandle) => GetFieldIs<PushButton>(fieldHandle);

        [UnmanagedCallersOnly]
        public static int GetFieldIsRadioButton(nint fieldHandle) => GetFieldIs<RadioButton>(fieldHandle);

        [UnmanagedCallersOnly]
        public static int GetFieldIsChoiceField(nint fieldHandle) => GetFieldIs<ChoiceField>(fieldHandle);

        [UnmanagedCallersOnly]
        public static int GetFieldIsComboBox(nint fieldHandle) => GetFieldIs<ComboBox>(fieldHandle);

        [UnmanagedCallersOnly]
        public static int GetFieldIsListBox(nint fieldHandle) => GetFieldIs<ListBox>(fieldHandle);

        [UnmanagedCallersOnly]
        public static int GetFieldIsTextField(nint fieldHandle) => GetFieldIs<TextField>(fieldHandle);

        [UnmanagedCallersOnly]
        public static int GetFieldIsSignatureField(nint fieldHandle) => GetFieldIs<SignatureField>(fieldHandle);

        [UnmanagedCallersOnly]
        public static int GetCheckBoxIsChecked(nint fieldHandle) => GetCheckBoxIsCheckedNet(fieldHandle);

        /// <summary>
        /// The property pattern is false both for an unchecked CheckBox and for any field that
        /// isn't a CheckBox. Only an unresolvable handle takes the -2 path.
        /// </summary>
        private static int GetCheckBoxIsCheckedNet(nint fieldHandle) => GetFieldMember(fieldHandle,
            field => field is CheckBox {IsChecked: true})
            .Map(F.BoolToInt)
            .Match(LastError.SetReturn(), LastError.SetReturn(-2));

        [UnmanagedCallersOnly]
        public static int SetCheckBoxIsChecked(nint fieldHandle, int isChecked)
            => SetCheckBoxIsCheckedNet(fieldHandle, isChecked);

        /// <summary>
        /// Chooses CheckAsync or UnCheckAsync from the int flag. CallField rejects a handle whose
        /// field isn't a CheckBox.
        /// </summary>
        private static int SetCheckBoxIsCheckedNet(nint fieldHandle, int isChecked) => CallField(fieldHandle,
            (CheckBox checkBox) => isChecked.ToBool() ? checkBox.CheckAsync() : checkBox.UnCheckAsync());

        /// <summary>
        /// A null Choices list becomes an empty list, so the caller gets an empty array instead of
        /// a failure.
        /// </summary>
        [UnmanagedCallersOnly]
        public static nint GetRadioButtonChoices(nint fieldHandle) =>
            GetFieldStrings<RadioButton>(fieldHandle, radioButton => radioButton.Choices ?? List<string>());

        [UnmanagedCallersOnly]
        public static nint GetRadioButtonSelection(nint fieldHandle) =>
            GetFieldStrings<RadioButton>(fieldHandle, radioButton => radioButton.Selection);

        /// <summary>
        /// Radio button SetSelection with a length prefixed array of strings.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetRadioButtonSelection(nint fieldHandle, nint lengthPrefixedStringArray) =>
            SetRadioButtonSelectionNet(fieldHandle, lengthPrefixedStringArray);

        /// <summary>
        /// Radio button SetSelection with a non-length prefixed array of strings + count.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetRadioButtonSelectionN(nint fieldHandle, nint selection, int length) =>
            SetRadioButtonSelectionNet(fieldHandle, selection, length);

        /// <summary>
        /// The length-prefixed variant takes the element count from the array itself. The N variant
        /// below takes it from the caller.
        /// </summary>
        private static int SetRadioButtonSelectionNet(nint fieldHandle, nint lengthPrefixedArray) =>
            CallField(fieldHandle,
                (RadioButton radioButton) => radioButton.SetSelectionAsync(GetStringsFrom(lengthPrefixedArray)));

        private static int SetRadioButtonSelectionNet(nint fieldHandle, nint stringArray, int count) =>
            CallField(fieldHandle,
                (RadioButton radioButton) => radioButton.SetSelectionAsync(GetStringsFrom(stringArray, count)));

        /// <summary>
        /// Reads count string pointers. Traverse makes the whole sequence None if any entry can't
        /// be converted, and Flatten then yields no strings rather than a partial list.
        /// </summary>
        private static IEnumerable<string> GetStringsFrom(nint stringArray, int count) =>
            PtrArrayMarshal.GetPointers(stringArray, count)
                .Map(StringMarshal.ToManagedString)
                .Traverse(identity)
                .Flatten();

        private static IEnumerable<string> GetStringsFrom(nint lengthPrefixedStringArray) =>
            PtrArrayMarshal.GetPointers(lengthPrefixedStringArray)
                .Map(StringMarshal.ToManagedString)
                .Traverse(identity)
                .Flatten();

        [UnmanagedCallersOnly]
        public static int GetRadioButtonIsOff(nint fieldHandle) => GetRadioButtonIsOffNet(fieldHandle);

        /// <summary>
        /// Resolves the handle directly as a RadioButton, so a handle to any other field type fails
        /// with -1.
        /// </summary>
        private static int GetRadioButtonIsOffNet(nint fieldHandle) =>
            fieldHandle.GetInstance<RadioButton>()
                .Map(radioButton => radioButton.IsOff)
                .Match(F.BoolToInt, LastError.SetReturn(-1));

        [UnmanagedCallersOnly]
        public static nint GetRadioButtonPositions(nint fieldHandle) => GetRadioButtonPositionsNet(fieldHandle);

        /// <summary>
        /// Optional turns a null Positions list into None. Each position is then copied to
        /// unmanaged memory and collected into one pointer array.
        /// </summary>
        private static nint GetRadioButtonPositionsNet(nint fieldHandle) => fieldHandle
            .GetInstance<RadioButton>()
            .Bind(radioButton => Optional(radioButton.Positions))
            .Traverse(ToHGlobalToFree)
            .Traverse(identity)
            .Bind(AdressablesToHArray)
            .Do(AddToMemoryTree)
            .Match(x => x, LastError.SetReturnZero(-1));

        [UnmanagedCallersOnly]
        public static nint GetChoiceFieldChoices(nint fieldHandle) => GetChoiceFieldChoicesNet(fieldHandle);

        private static nint GetChoiceFieldChoicesNet(nint fieldHandle) =>
            GetFieldStrings<ChoiceField>(fieldHandle, choiceField => choiceField.Choices);

        [UnmanagedCallersOnly]
        public static nint GetChoiceFieldSelection(nint fieldHandle) => GetChoiceFieldSelectionNet(fieldHandle);

        private static nint GetChoiceFieldSelectionNet(nint fieldHandle) =>
            GetFieldStrings<ChoiceField>(fieldHandle, choiceField => choiceField.Selection);

        [UnmanagedCallersOnly]
        public static nint GetChoiceFieldDisplayValues(nint fieldHandle) => GetFieldStrings<ChoiceField>(fieldHandle,
            choiceField => choiceField.DisplayValues);

        [UnmanagedCallersOnly]
        public static int SetChoiceFieldSelection(nint fieldHandle, nint selection) =>
            SetChoiceFieldSelectionNet(fieldHandle, selection);

        [UnmanagedCallersOnly]
        public static int SetChoiceFieldSelectionN(nint fieldHandle, nint selection, int length) =>
            SetChoiceFieldSelectionNet(fieldHandle, selection, length);

        private static int SetChoiceFieldSelectionNet(nint fieldHandle, nint stringArray) => CallField(fieldHandle,
            (ChoiceField choiceField) => choiceField.SetSelectionAsync(GetStringsFrom(stringArray)));

        private static int SetChoiceFieldSelectionNet(nint fieldHandle, nint stringArray, int count) => CallField(
            fieldHandle,
            (ChoiceField choiceField) => choiceField.SetSelectionAsync(GetStringsFrom(stringArray, count)));

        [UnmanagedCallersOnly]
        public static int GetChoiceFieldIsSort(nint fieldHandle) => GetChoiceFieldBool(fieldHandle,
            choiceField => choiceField.IsSort);

        [UnmanagedCallersOnly]
        public static int GetChoiceFieldIsMultiSelect(nint fieldHandle) => GetChoiceFieldBool(fieldHandle,
            choiceField => choiceField.IsMultiSelect);

        [UnmanagedCallersOnly]
        public static int GetChoiceFieldDoNotSpellCheck(nint fieldHandle) => GetChoiceFieldBool(fieldHandle,
            choiceField => choiceField.DoNotSpellCheck);

        [UnmanagedCallersOnly]
        public static int GetChoiceFieldIsCommitOnSetChange(nint fieldHandle) => GetChoiceFieldBool(fieldHandle,
            choiceField => choiceField.IsCommitOnSetChange);

        /// <summary>
        /// Shared by the four ChoiceField flag exports: reads one bool through func and returns it
        /// as an int. A handle that doesn't resolve to a ChoiceField ends in
        /// LastError.SetReturn(-1).
        /// </summary>
        public static int GetChoiceFieldBool(nint fieldHandle, Func<ChoiceField, bool> func) => fieldHandle
            .GetInstance<ChoiceField>()
            .Map(func)
            .Map(F.BoolToInt)
            .Match(x => x, LastError.SetReturn(-1));

        [UnmanagedCallersOnly]
        public static nint GetChoiceFieldTextAppearance(nint fieldHandle) => GetChoiceFieldTextAppearanceNet(fieldHandle);

        /// <summary>
        /// Copies the text appearance into a StructuredTextAppearance in unmanaged memory and
        /// returns its registered pointer.
        /// </summary>
        private static nint GetChoiceFieldTextAppearanceNet(nint fieldHandle) => fieldHandle
            .GetInstance<ChoiceField>()
            .Map(choiceField => choiceField.TextAppearance)
            .Map(ToHGlobalToFree)
            .Do(AddToMemoryTree)
            .Match(x => x, LastError.SetReturnZero(-1));

        [UnmanagedCallersOnly]
        public static nint GetTextFieldTextAppearance(nint fieldHandle) => GetTextFieldTextAppearanceNet(fieldHandle);

        private static nint GetTextFieldTextAppearanceNet(nint fieldHandle) => fieldHandle
            .GetInstance<TextField>()
            .Map(textField => textField.TextAppearance)
            .Map(ToHGlobalToFree)
            .Do(AddToMemoryTree)
            .Match(x => x, LastError.SetReturnZero(-1));

        [UnmanagedCallersOnly]
        public static nint GetTextFieldText(nint fieldHandle) => GetTextFieldTextNet(fieldHandle);

        /// <summary>
        /// Map, not Bind, is used around ReturnNewString because that helper already resolves its
        /// own failure to a pointer value.
        /// </summary>
        private static nint GetTextFieldTextNet(nint fieldHandle) => fieldHandle
            .GetInstance<TextField>()
            .Map(textField => textField.Text)
            .Map(ReturnNewString)
            .Match(identity, LastError.SetReturnZero(-1));

        [UnmanagedCallersOnly]
        public static int SetTextFieldText(nint fieldHandle, nint text) =>
            SetTextFieldTextNet(fieldHandle, text);

        /// <summary>
        /// A text pointer that can't be converted returns a literal -1. Otherwise the result is
        /// CallField's, including its -2 path for a non-TextField handle.
        /// </summary>
        private static int SetTextFieldTextNet(nint fieldHandle, nint text) =>
            StringMarshal.ToManagedString(text)
                .Map(t => CallField(fieldHandle,
                    (TextField textField) => textField.SetTextAsync(t)))
                .Match(identity, -1);

        /// <summary>
        /// Uses the synchronous CallField overload, which neither takes the lock nor waits on a
        /// task.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int GetTextFieldMaxLen(nint fieldHandle) => CallField(fieldHandle,
            (TextField textField) => textField.MaxLen).Match(identity, LastError.SetReturn(-2));

        [UnmanagedCallersOnly]
        public static int GetTextFieldDoNotScroll(nint fieldHandle) => GetTextFieldBool(fieldHandle,
            textField => textField.DoNotScroll);

        [UnmanagedCallersOnly]
        public static int GetTextFieldDoNotSpellCheck(nint fieldHandle) => GetTextFieldBool(fieldHandle,
            textField => textField.DoNotSpellCheck);

        [UnmanagedCallersOnly]
        public static int GetTextFieldIsFileSelect(nint fieldHandle) => GetTextFieldBool(fieldHandle,
            textField => textField.IsFileSelect);

        [UnmanagedCallersOnly]
        public static int GetTextFieldIsMultiLine(nint fieldHandle) => GetTextFieldBool(fieldHandle,
            textField => textField.IsMultiLine);

        [UnmanagedCallersOnly]
        public static int GetTextFieldIsPassword(nint fieldHandle) => GetTextFieldBool(fieldHandle,
            textField => textField.IsPassword);

        /// <summary>
        /// Shared by the TextField flag exports. It returns a bool as an int, with the -2 path for
        /// a handle that isn't a TextField.
        /// </summary>
        private static int GetTextFieldBool(nint fieldHandle, Func<TextField, bool> func) => 
            CallField(fieldHandle, func)
                .Map(F.BoolToInt)
                .Match(identity, LastError.SetReturn(-2));

        [UnmanagedCallersOnly]
        public static int AddSignatureField(nint fieldName, double row0, double column0, double row1, double column1,
            int pageNumber)
            => AddSignatureFieldNet(fieldName, row0, column0, row1, column1, pageNumber);

        /// <summary>
        /// Converts the field name, then adds the field through the client synchronously under the
        /// lock. A bad name or missing client leads to the -2 path.
        /// </summary>
        private static int AddSignatureFieldNet(nint fieldName, double row0, double column0, double row1, double column1, int pageNumber) => Lock(()
                => StringMarshal
                    .ToManagedString(fieldName)
                    .Bind(fn => MayAddSignatureField(fn, row0, column0, row1, column1, pageNumber))
                    .Map(F.ResultToInt)
                    .Match(identity, LastError.SetReturn(-2))
            );

        private static Option<bool> MayAddSignatureField(string fieldName, double row0, double column0, double row1,
            double column1, int pageNumber) => GetClient()
            .Map(client => client.AddSignatureField(fieldName, FieldPositionOf(row0, column0, row1, column1, pageNumber)));

        /// <summary>
        /// The first corner is (row0, column0) and the opposite corner is (row1, column1).
        /// PageNumber is set through the initializer because the constructor takes only the four
        /// coordinates.
        /// </summary>
        private static FieldPosition FieldPositionOf(double row0, double column0, double row1, double column1 , int pageNumber) =>
            new FieldPosition(row0, column0, row1, column1){PageNumber = pageNumber};

        [UnmanagedCallersOnly]
        public static nint GetSignatureInfoOf(nint name, nint reason, nint location, nint contactInfo) =>
            SignatureInfoOfNet(name, reason, location, contactInfo);

        /// <summary>
        /// Builds a SignatureInfo from four optional native strings. An argument that doesn't
        /// convert leaves that property at its default instead of failing the call. The object is
        /// pinned, registered and returned as a handle for PrepareSignatureSha256 and the
        /// GetSignatureInfo* readers.
        /// </summary>
        private static nint SignatureInfoOfNet(nint name, nint reason, nint location, nint contactInfo)
        {
            var info = new SignatureInfo();
            StringMarshal.ToManagedString(name).Do(x => info.Name = x);
            StringMarshal.ToManagedString(reason).Do(x => info.Reason = x);
            StringMarshal.ToManagedString(location).Do(x => info.Location = x);
            StringMarshal.ToManagedString(contactInfo).Do(x => info.ContactInfo = x);
            var toFree = ToAddressable(info);
            AddToMemoryTree(toFree);
            return toFree.GetPointer();
        }

        [UnmanagedCallersOnly]
        public static int PrepareSignatureSha256(nint signatureField, nint signatureInfo, nint signatureImage,
            int size) =>
            PrepareSignatureSHA256Net(signatureField, signatureInfo, signatureImage, size);

        /// <summary>
        /// First step of external signing: prepares the field with SHA-256 and the caller's size.
        /// The digest can then be read with GetSignatureFieldContentDigest, and a SignedCms handle
        /// is passed back to SetSignatureFieldSignedCms.
        /// </summary>
        private static int PrepareSignatureSHA256Net(nint signatureField, nint signatureInfo, nint signatureImage,
            int size) =>
            TaskPrepareSignatureSHA256(signatureField, signatureInfo, signatureImage, size)
                .Bind(WaitForOptResult)
                .Map(F.ResultToInt)
                .Match(identity, LastError.SetReturn(-1));

        /// <summary>
        /// Needs a SignatureField handle, a SignatureInfo handle and a length-prefixed image that
        /// decodes to a bitmap. If any is missing, no task is started and the caller gets the -1
        /// path.
        /// </summary>
        private static Option<Task<bool>> TaskPrepareSignatureSHA256(nint signatureField, nint signatureInfo,
            nint signatureImage, int size) => from theField in signatureField.GetInstance<SignatureField>()
            from theInfo in signatureInfo.GetInstance<SignatureInfo>()
            from theImage in signatureImage.ToBitmapFromLengthPrefixedImage().Map(x => x.ToBitmap())
            select theField.PrepareSignatureAsync(theInfo, theImage, HashAlgorithmName.SHA256, size);

        [UnmanagedCallersOnly]
        public static nint GetSignatureFieldContentDigest(nint fieldHandle) =>
            GetSignatureFieldContentDigestNet(fieldHandle);

        /// <summary>
        /// Optional makes a null ContentDigest fail instead of producing an empty array. The digest
        /// is copied into a length-prefixed unmanaged byte array.
        /// </summary>
        private static nint GetSignatureFieldContentDigestNet(nint fieldHandle) => fieldHandle
            .GetInstance<SignatureField>()
            .Bind(signatureField => Optional(signatureField.ContentDigest))
            .Map(ByteMarshal.ToLengthPrefixedHArray)
            .Map(HGlobalToFree.Of)
            .Do(AddToMemoryTree)
            .Match(x => x, LastError.SetReturnZero(-1));

        [UnmanagedCallersOnly]
        public static int SetSignatureFieldSignedCms(nint signatureField, nint signedCms) =>
            SetSignatureFieldSignedCmsNet(signatureField, signedCms);

        private static int SetSignatureFieldSignedCmsNet(nint signatureField, nint signedCms) =>
            MaySetSignatureFieldSignedCms(signatureField, signedCms)
                .Match(F.ResultToInt, LastError.SetReturn(-1));

        /// <summary>
        /// Resolves both handles, waits for SignDetachedAsync and yields its bool. Any missing
        /// piece or a faulted task gives None and then -1.
        /// </summary>
        private static Option<bool> MaySetSignatureFieldSignedCms(nint signatureField, nint signedCms) =>
            from theSignatureField in signatureField.GetInstance<SignatureField>()
            from theSignedCMS in signedCms.GetInstance<System.Security.Cryptography.Pkcs.SignedCms>()
            from result in WaitForOptResult(theSignatureField.SignDetachedAsync(theSignedCMS))
            select result;

        [UnmanagedCallersOnly]
        public static nint GetSignatureFieldSignature(nint fieldHandle) => GetSignatureFieldSignatureNet(fieldHandle);

        /// <summary>
        /// The signature read from the field is pinned behind a GCHandle and returned as a handle
        /// rather than copied.
        /// </summary>
        private static nint GetSignatureFieldSignatureNet(nint fieldHandle) => fieldHandle.GetInstance<SignatureField>()
            .Map(signatureField => signatureField.GetSignatureAsync())
            .Bind(WaitForOptResult)
            .Map(ToAddressable)
            .Do(AddToMemoryTree)
            .Match(x => x, LastError.SetReturnZero(-1));

        [UnmanagedCallersOnly]
        public static nint GetSignatureFieldSignatureInfo(nint fieldHandle) =>
            GetSignatureFieldSignatureInfoNet(fieldHandle);

        /// <summary>
        /// Returns a new handle to the field's SignatureInfo, so the GetSignatureInfo* readers work
        /// on it just as on one built by GetSignatureInfoOf.
        /// </summary>
        private static nint GetSignatureFieldSignatureInfoNet(nint fieldHandle) =>
            fieldHandle.GetInstance<SignatureField>()
                .Map(theSignatureField => theSignatureField.SignatureInfo)
                .Map(ToAddressable)
                .Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));

        [UnmanagedCallersOnly]
        public static nint GetSignatureInfoName(nint signatureInfo) =>
            GetSignatureInfoString(signatureInfo, x => x.Name);

        [UnmanagedCallersOnly]
        public static nint GetSignatureInfoReason(nint signatureInfo) =>
            GetSignatureInfoString(signatureInfo, x => x.Reason);

        [UnmanagedCallersOnly]
        public static nint GetSignatureInfoLocation(nint signatureInfo) =>
            GetSignatureInfoString(signatureInfo, x => x.Location);

        [UnmanagedCallersOnly]
        public static nint GetSignatureInfoContactInfo(nint signatureInfo) =>
            GetSignatureInfoString(signatureInfo, x => x.ContactInfo);

        /// <summary>
        /// StringToFree.Of returns an Option, so Bind is used and a string that can't be copied
        /// fails the call.
        /// </summary>
        private static nint GetSignatureInfoString(nint signatureInfo, Func<SignatureInfo, string> getString) =>
            signatureInfo.GetInstance<SignatureInfo>()
                .Map(getString)
                .Bind(StringToFree.Of)
                .Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));

        [UnmanagedCallersOnly]
        public static long GetSignatureInfoTime(nint signatureInfo) => GetSignatureInfoTimeNet(signatureInfo);

        /// <summary>
        /// Optional drops a null time. The value is milliseconds since the Unix epoch, so a time
        /// 1.5 seconds after the epoch gives 1500. Failure returns -1L through the two-argument
        /// SetReturn.
        /// </summary>
        private static long GetSignatureInfoTimeNet(nint signatureInfo) =>
            signatureInfo.GetInstance<SignatureInfo>()
                .Bind(x => Optional(x.GetTime()))
                .Map(dateTimeOffset => dateTimeOffset.ToUnixTimeMilliseconds())
                .Match(identity, LastError.SetReturn(-1, -1L));

        [UnmanagedCallersOnly]
        public static int DrawImage(nint fieldPosition, nint image) =>
            DrawImageNet(fieldPosition, image).Match(x => x, LastError.SetReturn(-1));

        /// <summary>
        /// Reads the target position as a struct from native memory and decodes the length-prefixed
        /// image. It then waits for the client's DrawImageAsync, with Optional treating a null task
        /// as failure. The struct is cast to FieldPosition for the call.
        /// </summary>
        private static Option<int> DrawImageNet(nint fieldPosition, nint image) => from theFieldPosition in
                ToStructuredFieldPosition(fieldPosition)
            from theBitmap in image.ToBitmapFromLengthPrefixedImage().Map(x => x.ToBitmap())
            from theClient in GetClient()
            from theTask in Optional(theClient.DrawImageAsync((FieldPosition)theFieldPosition, theBitmap))
            from theResult in WaitForOptResult(theTask)
            select F.ResultToInt(theResult);

        private static Option<StructuredFieldPosition> ToStructuredFieldPosition(nint structuredFieldPosition) =>
            TryToStructuredFieldPosition(structuredFieldPosition).Match(Some, None);

        /// <summary>
        /// Try captures any exception from PtrToStructure, and the Match above turns that failure
        /// into None.
        /// </summary>
        private static Try<StructuredFieldPosition> TryToStructuredFieldPosition(nint structuredFieldPosition) =>
            () => Marshal.PtrToStructure<StructuredFieldPosition>(structuredFieldPosition);

        /// <summary>
        /// Resolves the handle as T and reads a string sequence. Each string is copied to unmanaged
        /// memory, and Traverse fails the call if any copy fails. The copies are packed into one
        /// registered pointer array.
        /// </summary>
        private static nint GetFieldStrings<T>(nint fieldHandle, Func<T, IEnumerable<string>> func) where T : Field =>
            fieldHandle
                .GetInstance<T>()
                .Bind(func)
                .Map(StringToFree.Of)
                .Traverse(identity)
                .Bind(AdressablesToHArray)
                .Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));

        /// <summary>
        /// Synchronous helper: resolves the handle as T and applies func without taking the lock or
        /// waiting.
        /// </summary>
        private static Option<R> CallField<T, R>(nint fieldHandle, Func<T, R> func) where T : Field =>
            fieldHandle.GetInstance<T>().Map(func);

        /// <summary>
        /// Async helper: resolves the handle as an IField and narrows it to T. It awaits func's
        /// Task&lt;bool&gt; under the lock. A wrong field type, unresolvable handle or faulted task
        /// ends in LastError.SetReturn(-2).
        /// </summary>
        private static int CallField<T>(nint fieldHandle, Func<T, Task<bool>> func) where T : Field =>
            Lock(()
                => GetFieldMember(fieldHandle, (IField field) => field.GetInstance<T>())
                    .Flatten()
                    .Map(func)
                    .Map(WaitForOptResult)
                    .Flatten()
                    .Map(F.ResultToInt)
                    .Match(LastError.SetReturn(), LastError.SetReturn(-2)));

        private static int GetFieldIs<T>(nint fieldHandle) where T : IField =>
            GetFieldMember(fieldHandle, field => field is T)
                .Map(F.BoolToInt)
                .Match(LastError.SetReturn(), LastError.SetReturn(-2));

        /// <summary>
        /// Overloads copy page dimensions, field positions and text appearances into blittable
        /// structs in unmanaged memory, wrapped as HGlobalToFree.
        /// </summary>
        private static HGlobalToFree ToHGlobalToFree(IPageDimension pageDimension) =>
            HGlobalToFree.Of(ToHeapFieldPosition(pageDimension));

        private static HGlobalToFree ToHGlobalToFree(FieldPosition fieldPos) =>
            HGlobalToFree.Of(ToHeapFieldPosition(fieldPos));

        private static HGlobalToFree ToHGlobalToFree(ITextAppearance textAppearance) =>
            HGlobalToFree.Of(ToHeapTextAppearance(textAppearance));

        private static nint ToHeapFieldPosition(FieldPosition fieldPos) =>
            StructuredFieldPosition.Of(fieldPos).ToHGlobal();

        private static nint ToHeapFieldPosition(IPageDimension pageDimension) =>
            StructuredFieldPosition.Of(pageDimension).ToHGlobal();

        private static nint ToHeapTextAppearance(ITextAppearance textAppearance) =>
            StructuredTextAppearance.Of(textAppearance).ToHGlobal();

        /// <summary>
        /// Allocates a normal GCHandle, which keeps t alive until the handle is freed. The
        /// wrapper's pointer is the handle value given to native code.
        /// </summary>
        private static GCHandleToFree ToAddressable<T>(T t) where T : class => GCHandleToFree.Of(GCHandle.Alloc(t));

        private static Action<MemoryToFree> AddToMemoryTree => x => MemoryTree.Add(x);

        /// <summary>
        /// Copies text to unmanaged memory and registers it. If the copy fails, the error result is
        /// returned instead.
        /// </summary>
        private static nint ReturnNewString(string text) => StringToFree.Of(text)
            .Do(AddToMemoryTree)
            .Match(x => x, LastError.SetReturnZero(-1));

        /// <summary>
        /// Resolves the handle as any IField and projects one member. An unresolvable handle gives
        /// None.
        /// </summary>
        private static Option<T> GetFieldMember<T>(nint fieldHandle, Func<IField, T> f) =>
            fieldHandle.GetInstance<IField>().Map(f);

        [UnmanagedCallersOnly]
        public static nint ExtractText(nint textArgs)
        {
            var client = GetClient();
            // A zero textArgs pointer means extraction with the client's defaults. Otherwise it
            // must be a BoxedTextArgs handle from GetTextArgsDefault.
            if (textArgs == IntPtr.Zero)
                return client
                    .Bind(x => WaitForOptResult(x.ExtractText()))
                    .Map(x => new BoxedText {text = x})
                    .Map(ToAddressable)
                    .Do(AddToMemoryTree)
                    .Match(x => x, LastError.SetReturnZero(-1));
            // SelectMany pairs the args box with the client and yields an Option of the wait
            // result. Bind(identity) flattens that nested Option before the text is boxed and
            // pinned.
            return textArgs
                .GetInstance<BoxedTextArgs>()
                .SelectMany(theTextArgs => client, (theTextArgs, theClient) =>
                    WaitForOptResult(theClient.ExtractText(theTextArgs.textArgs)))
                .Bind(identity)
                .Map(x => new BoxedText {text = x})
                .Map(ToAddressable)
                .Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));
        }

        private static GCHandleToFree ToAdressable<T>(T t) where T : class => GCHandleToFree.Of(GCHandle.Alloc(t));

        /// <summary>
        /// Reads the whole extracted text from a BoxedText handle returned by ExtractText and
        /// copies it to unmanaged memory.
        /// </summary>
        [UnmanagedCallersOnly]
        public static nint GetTextAll(nint textHandle) =>
            textHandle.GetInstance<BoxedText>()
                .Map(x => x.text.ToString())
                .Map(ReturnNewString)
                .Match(identity, LastError.SetReturnZero(-1));

        /// <summary>
        /// Returns a new mutable box holding TextArgs.Default. The SetTextArgs* calls replace the
        /// value inside it, and ExtractText consumes it.
        /// </summary>
        [UnmanagedCallersOnly]
        public static nint GetTextArgsDefault() =>
            Some(new BoxedTextArgs {textArgs = TextArgs.Default})
                .Map(ToAddressable)
                .Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));

        /// <summary>
        /// TextArgs is updated by storing the returned value back into the box, so the handle keeps
        /// pointing at the latest settings. Success returns 1.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetTextArgsStart(nint textArgsHandle, int startPage) =>
            textArgsHandle.GetInstance<BoxedTextArgs>()
                .Do(x => x.textArgs = x.textArgs.Start(startPage))
                .Match(_ => 1, LastError.SetReturn(-1));

        [UnmanagedCallersOnly]
        public static int SetTextArgsEnd(nint textArgsHandle, int endPage) =>
            textArgsHandle.GetInstance<BoxedTextArgs>()
                .Do(x => x.textArgs = x.textArgs.End(endPage))
                .Match(_ => 1, LastError.SetReturn(-1));

        [UnmanagedCallersOnly]
        public static int SetTextArgsSortByPosition(nint textArgsHandle) =>
            textArgsHandle.GetInstance<BoxedTextArgs>()
                .Do(x => x.textArgs = x.textArgs.SortByPosition(true))
                .Match(_ => 1, LastError.SetReturn(-1));

        /// <summary>
        /// ToSeq and Flatten turn an unresolvable handle into an empty page sequence instead of
        /// None. Each page string is copied and packed into one pointer array.
        /// </summary>
        [UnmanagedCallersOnly]
        public static nint GetTextPages(nint textHandle) =>
            textHandle.GetInstance<BoxedText>()
                .Map(x => x.text.Pages().ToSeq())
                .ToSeq()
                .Flatten()
                .Map(StringToFree.Of)
                .Traverse(x => x)
                .Bind(x => AdressablesToHArray(x))
                .Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));

        /// <summary>
        /// Returns the Invalid flag of extracted text as an int, or the -1 path when the handle
        /// doesn't resolve.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int GetTextInvalid(nint text) =>
            text.GetInstance<BoxedText>()
                .Map(x => x.text.Invalid.ToInt())
                .IfNone(LastError.SetReturn(-1));

        [UnmanagedCallersOnly]
        public static int Print(nint path)
        {
            // A path that can't be converted becomes null and is still passed to Print. Only a
            // missing client or a null result, including a faulted task, gives -1.
            var mayPath = StringMarshal.ToManagedString(path).IfNoneUnsafe(() => null);
            var mayClient = GetClient();
            return mayClient
                .Select(theClient => WaitForResult(theClient.Print(mayPath)) ?? -1)
                .IfNone(-1);
        }

        /// <summary>
        /// Requires both the client and a BoxedPrintArgs handle. Optional turns a null print result
        /// into None, which goes to the -1 path.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int PrintWithArgs(nint printArgs) =>
            GetClient()
                .SelectMany(theClient => printArgs.GetInstance<BoxedPrintArgs>(),
                    (theClient, thePrintArgs) => Optional(WaitForResult(theClient.Print(thePrintArgs.printArgs))))
                .Bind(identity)
                .IfNone(LastError.SetReturn(-1));

        /// <summary>
        /// Returns a new mutable box holding PrintArgs.Default for the SetPrintArgs* calls and
        /// PrintWithArgs.
        /// </summary>
        [UnmanagedCallersOnly]
        public static nint GetPrintArgsDefault() => Some(new BoxedPrintArgs {printArgs = PrintArgs.Default})
            .Map(ToAddressable)
            .Do(AddToMemoryTree)
            .Match(x => x, LastError.SetReturnZero(-1));

        [UnmanagedCallersOnly]
        public static int SetPrintArgsWithoutDialog(nint printArgsHandle) =>
            printArgsHandle.GetInstance<BoxedPrintArgs>()
                .Do(x => x.printArgs = x.printArgs.WithoutDialog())
                .Match(_ => 1, LastError.SetReturn(-1));

        [UnmanagedCallersOnly]
        public static int SetPrintArgsDocPath(nint printArgsHandle, nint path)
        {
            // As in Print, a path that can't be converted is stored as null rather than failing
            // the call.
            var mayPath = StringMarshal.ToManagedString(path).IfNoneUnsafe(() => null);
            return printArgsHandle.GetInstance<BoxedPrintArgs>()
                .Do(x => x.printArgs = x.printArgs.DocPath(mayPath))
                .Match(_ => 1, LastError.SetReturn(-1));
        }

        /// <summary>
        /// Needs both a convertible service string and a valid box. ChangePrintService's result is
        /// discarded, and success returns 1.
        /// </summary>
        [UnmanagedCallersOnly]
        public static int SetPrintArgsPrintService(nint printArgsHandle, nint service) =>
            StringMarshal.ToManagedString(service)
                .SelectMany(theService => printArgsHandle.GetInstance<BoxedPrintArgs>(),
                    (theService, theInstance) => theInstance.ChangePrintService(theService))
                .Match(_ => 1, LastError.SetReturn(-1));
    }
}
