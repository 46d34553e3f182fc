/*
 * Exposes the signing library to native callers through UnmanagedCallersOnly entry points that
 * take and return plain ints and pointers. Most entry points hand off to a private ...Net method.
 * That method resolves handles with GetInstance and strings with ToManagedString, then chains the
 * steps as LanguageExt Options. Success becomes 0, a result code or a pointer, and a None becomes
 * an error value through LastError. Two objects are cached in static fields, a signing session and
 * a dialog controller, and each is rebuilt once the device wrapper's driver or the PDF wrapper's
 * client has changed. Objects and buffers handed to native code are held by GCHandles or HGlobal
 * blocks registered in MemoryTree, and dialog events are written to EventQueue, whose text
 * GetEventQueue returns.
 */
using LanguageExt;
using SkiaSharp;
using System.Drawing;
using System.Runtime.InteropServices;
using Sig.DeviceAPI;
using Sig.DeviceAPI.Wrapper;
using Sig.PdfClient;
using Sig.PdfClient.Wrapper;
using Sig.SignAPI.Dialog;
using Sig.SignAPI.DocSign;
using Sig.SignAPI.Stamp;
using Sig.SignAPI.Zoom;
using Sig.Wrapper.Common;
using LanguageExt.Common;
using static LanguageExt.Prelude;
using Color = System.Drawing.Color;
using Font = System.Drawing.Font;
using DocSignRectangle = Sig.SignAPI.DocSign.Rectangle;
using SignatureField = Sig.PdfClient.SignatureField;

namespace Sig.SignAPI.Wrapper;

public static partial class Exports
{
    /// <summary>
    /// Used only by CheckLicenseOfParentSoftware to log the license check result.
    /// </summary>
    private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    
    [UnmanagedCallersOnly]
    public static int SCleanUp()
    {
        // The device wrapper is cleaned up first, so the cached signing session is dropped only
        // after the device side has been released. Its managed code is called directly, since
        // the native shim its Imports name is not part of this library.
        var result = Sig.DeviceAPI.Wrapper.Exports.CleanUpNet();
        signing = Option<ISigning>.None;
        // Forces a blocking collection of all generations once the session is no longer referenced
        // from this class.
        GC.Collect(2, GCCollectionMode.Forced);
        GC.WaitForFullGCComplete();
        // The return code is the device clean-up's result, passed on unchanged.
        return result;
    }
    
    /// <summary>
    /// The single cached signing session, shared by the field-signing, viewing and XML entry
    /// points; None until first built and again after SCleanUp.
    /// </summary>
    private static LanguageExt.Option<ISigning> signing;

    /// <summary>
    /// XML text from the last StartXmlSigning call; SetAndGetSigningXml reads it, so it has to be
    /// set before that runs.
    /// </summary>
    private static string xmlDocument;
    
    /// <summary>
    /// Re-read from the device wrapper on every access, so comparisons see a driver replaced since
    /// the last call; a null driver becomes None.
    /// </summary>
    private static LanguageExt.Option<Driver> driver => LanguageExt.Prelude.Optional(Sig.DeviceAPI.Wrapper.Exports.GetDriver());

    /// <summary>
    /// Likewise re-read from the PDF client wrapper on every access.
    /// </summary>
    private static LanguageExt.Option<IClient> client => Sig.PdfClient.Wrapper.Exports.GetClient();

    /// <summary>
    /// Returns the cached session if it holds the current driver and client (the device and PDF
    /// client wrappers build new ones after a clean-up or a terminated service). Otherwise it
    /// creates a session and caches it.
    /// </summary>
    private static LanguageExt.Option<ISigning> GetSigning()
    {
        // Example: a session built on driver D1 is reused while D1 is current; after a clean-up
        // the wrapper yields D2, the filter fails and SetAndGetSigning builds a new session.
        // Driver and client are compared with ==, which is reference equality unless those types
        // overload it.
        return 
            signing
                .Filter(s => driver.Exists(d => d == s.Driver) && client.Exists(c => c == s.Client))
                .BiBind(LanguageExt.Prelude.Some, SetAndGetSigning);
    }

    private static LanguageExt.Option<ISigning> SetAndGetSigning()
    {
        // Both driver and client must exist; if either is None, or SigningFactory.Start returns
        // null, the field and the result become None. The field is overwritten either way, so a
        // stale session is dropped even when no new one can be built.
        signing = 
            driver.SelectMany(theDriver => client, (theDriver, theClient) => new { theDriver, theClient })
                .SelectMany(a => LanguageExt.Prelude.Optional(SigningFactory.Start(a.theDriver, a.theClient)), (a, theSigning) => theSigning);
        return signing;
    }
    
    private static LanguageExt.Option<ISigning> GetSigningXml()
    {
        // Unlike GetSigning this never reuses a session: an existing one goes through DisposeXml
        // and is replaced, and a missing one is built directly, so every XML signing starts on a
        // new session for the current xmlDocument.
        return signing.BiBind(DisposeXml, SetAndGetSigningXml);
    }

    private static LanguageExt.Option<ISigning> DisposeXml(ISigning arg)
    {
        // The session is disposed and the field cleared before the new one is built, so at most
        // one live session is held at a time. A session on the client that the PdfClient exports
        // share leaves that client to them.
        signing.Filter(x => client.ForAll(c => c != x.Client)).Do(x => x.Dispose());
        signing = LanguageExt.Prelude.None;
        return SetAndGetSigningXml();
    }

    private static LanguageExt.Option<ISigning> SetAndGetSigningXml()
    {
        // A client has to be present for a session to be built, yet StartAsync receives only the
        // driver and the XML. The async start is awaited synchronously by Wait.WaitForOptResult,
        // and a None from it also leaves the field None.
        signing = 
            driver.SelectMany(theDriver => client, (theDriver, theClient) => new { theDriver, theClient })
                .SelectMany(a => Wait.WaitForOptResult(SigningFactory.StartAsync(a.theDriver, xmlDocument)), (a, theSigning) => theSigning);
        // The update handler is attached to every session built here; sessions built by GetSigning
        // don't get it.
        signing.Do(x => x.SigningUpdateEvent += OnSigningUpdateEvent);
        return signing;
    }

    /// <summary>
    /// Returns 0 only when SignAsync finished with true; 1 covers a missing session, a None from
    /// the wait and a false result alike.
    /// </summary>
    [UnmanagedCallersOnly]
    public static int StartXmlSigning(nint xmlDoc)
    {
        // A pointer that doesn't convert leaves xmlDocument null, and that null is what StartAsync
        // then receives.
        xmlDocument = Sig.Wrapper.Common.StringMarshal.ToManagedString(xmlDoc).FirstOrDefault();
        signing = GetSigningXml();
        // Mapping over the session gives Option<Option<bool>>; the two FirstOrDefault calls
        // collapse both levels, yielding false for a None at either one.
        return signing.Map(x => Wait.WaitForOptResult(x.SignAsync())).FirstOrDefault().FirstOrDefault() 
            ? 0
            : 1;
    }
    
    /// <summary>
    /// Flat layout of XmlSigningEventArgs for native code: six counts, the byte length and a
    /// pointer to an HGlobal copy of the XML without the PDF. Field order decides the marshaled
    /// layout, so reordering fields changes what native readers see.
    /// </summary>
    public struct StructuredXmlSigningArgs
    {
        private readonly int totalSignatures;
        private readonly int totalStaticSignatures;
        private readonly int totalDigSignatures;
        private readonly int totalPlaceholderSignatures;
        private readonly int skippedSignatures;
        private readonly int signedSignatures;
        private readonly int xmlStringWithoutPdfSize;
        /// <summary>
        /// The only field that isn't readonly; it points to the unmanaged block allocated in the
        /// constructor.
        /// </summary>
        private IntPtr xmlStringPtr;

        private StructuredXmlSigningArgs(int totalSignatures, int totalStaticSignatures, int totalDigSignatures, int totalPlaceholderSignatures, int skippedSignatures, int signedSignatures, int xmlStringWithoutPdfSize, byte[] xmlStringWithoutPdf)
        {
            this.totalSignatures = totalSignatures;
            this.totalStaticSignatures = totalStaticSignatures;
            this.totalDigSignatures = totalDigSignatures;
            this.totalPlaceholderSignatures = totalPlaceholderSignatures;
            this.skippedSignatures = skippedSignatures;
            this.signedSignatures = signedSignatures;
            // Exactly xmlStringWithoutPdfSize bytes are allocated and copied, so the array must
            // hold at least that many bytes or Marshal.Copy throws.
            xmlStringPtr = Marshal.AllocHGlobal(xmlStringWithoutPdfSize);
            Marshal.Copy(xmlStringWithoutPdf, 0, xmlStringPtr, xmlStringWithoutPdfSize);
            this.xmlStringWithoutPdfSize = xmlStringWithoutPdfSize;
        }

        internal static StructuredXmlSigningArgs Of(XmlSigningEventArgs e)
        {
            // Copies the event's fields in order; each call allocates a new HGlobal block for the
            // XML bytes.
            return new StructuredXmlSigningArgs(
                e.totalSignatures, 
                e.totalStaticSignatures, 
                e.totalDigSignatures, 
                e.totalPlaceholderSignatures, 
                e.skippedSignatures, 
                e.signedSignatures, 
                e.xmlStringWithoutPdfSize, 
                e.xmlStringWithoutPdf);
        }

        public static implicit operator HGlobalToFree(StructuredXmlSigningArgs e)
        {
            // Converting to HGlobalToFree marshals the whole struct, XML pointer included, into
            // another HGlobal block wrapped for later release.
            return HGlobalToFree.Of(StructMarshal.ToHGlobal(e));
        }
    }

    [UnmanagedCallersOnly]
    public static nint GetSignedXml()
    {
        // Reads the session field directly instead of calling GetSigning, so it works on the
        // session left by StartXmlSigning and never builds one. The bytes come back as a
        // length-prefixed unmanaged array registered in MemoryTree; a missing session or a None
        // from the wait goes to the LastError branch.
        return 
            signing.Map(x => x.GetSignedXml())
                .Bind(Wait.WaitForOptResult)
                .Map(ByteMarshal.ToLengthPrefixedHArray)
                .Do(ptr => MemoryTree.Add(HGlobalToFree.Of(ptr)))
                .Match(LanguageExt.Prelude.identity, LastError.SetReturnZero(-1));
    }
    
    [UnmanagedCallersOnly]
    public static nint GetPdfFromSignedXml()
    {
        // Downloads the PDF through the cached session's client and returns it the same way as
        // GetSignedXml, as a length-prefixed array registered in MemoryTree.
        return 
            signing.Map(x => x.Client.DownloadPdfAsync())
                .Bind(Wait.WaitForOptResult)
                .Map(ByteMarshal.ToLengthPrefixedHArray)
                .Do(ptr => MemoryTree.Add(HGlobalToFree.Of(ptr)))
                .Match(LanguageExt.Prelude.identity, LastError.SetReturnZero(-1));
    }

    [UnmanagedCallersOnly]
    public static nint GetEventQueue()
    {
        // Each call allocates a new HGlobal copy of the event text, converted with the system's
        // ANSI code page.
        return Marshal.StringToHGlobalAnsi(EventQueue.GetEvents());
    }

    [UnmanagedCallersOnly]
    public static int SignSignatureField(nint signatureField, nint signatureInfo, nint behaviour)
    {
        // Gives the sign result through F.ResultToInt, or -1 through LastError when the field
        // handle, the session or the wait yields nothing.
        return
            SignSignatureFieldNet(signatureField, signatureInfo, behaviour)
                .Match((Func<bool, int>)F.ResultToInt, LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<bool> SignSignatureFieldNet(nint signatureField, nint signatureInfo, nint behaviour)
    {
        // Behaviour and SignatureInfo are optional: a handle that doesn't resolve becomes null and
        // is passed on, while the signature field itself must resolve.
        var theBehaviour = behaviour
            .GetInstance<Behaviour>().ToNullable();
        var theSignatureInfo = signatureInfo
            .GetInstance<SignatureInfo>().ToNullable();
        // Goes through GetSigning, so the cached session is reused while driver and client are
        // unchanged; the field's Name and Position tell SignAsync where to sign.
        return
            signatureField
                .GetInstance<SignatureField>()
                .SelectMany(theSignatureField => GetSigning(),
                    (theSignatureField, theSigning) => new { theSignatureField, theSigning })
                .SelectMany(a => Wait.WaitForOptResult(a.theSigning.SignAsync(a.theSignatureField.Name, a.theSignatureField.Position, theSignatureInfo, theBehaviour)), (a, result) => result);
    }

    [UnmanagedCallersOnly]
    public static nint GetBehaviourDefault()
    {
        return GetBehaviourDefaultNet();
    }

    /// <summary>
    /// The Behaviour is held by a GCHandle recorded in MemoryTree, so the Behaviour stays
    /// alive while native code holds the pointer.
    /// </summary>
    private static nint GetBehaviourDefaultNet()
    {
        var behaviour = 
            ToAdressable(Sig.SignAPI.Behaviour.GetDefault());
        MemoryTree.Add(behaviour);
        return behaviour;
    }

    [UnmanagedCallersOnly]
    public static int SetBehaviourUseTsa(nint behaviour, nint address)
    {
        // 0 when the behaviour resolves, the address converts and UseTSA returns non-null; -1
        // otherwise.
        return 
            SetBehaviourUseTsaNet(behaviour, address)
                .Match(_ => 0, LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<Behaviour> SetBehaviourUseTsaNet(nint behaviour, nint address)
    {
        // Optional turns a null from UseTSA into None, so that case is reported as a failure too.
        return 
            behaviour.GetInstance<Behaviour>()
                .SelectMany(theBehaviour => address.ToManagedString(), (theBehaviour, theAdress) =>
                    new { theBehaviour, theAdress })
                .SelectMany(
                    a =>
                        Optional(
                            a.theBehaviour.UseTSA(a.theAdress)), 
                    (a, changedBehaviour) => 
                        changedBehaviour);
    }
    
    [UnmanagedCallersOnly]
    public static int SetBehaviourExternalSignatureImage(nint behaviour, nint externalSignatureImage)
    {
        return 
            SetBehaviourExternalSignatureImageNet(behaviour, externalSignatureImage)
                .Match(_ => 0, LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<Behaviour> SetBehaviourExternalSignatureImageNet(nint behaviour, nint externalSignatureImage)
    {
        // The image pointer is read as a length-prefixed image and turned into a bitmap; a failed
        // read or a null from SetSignatureImage yields None and so -1.
        return 
            behaviour.GetInstance<Behaviour>()
                .SelectMany(theBehaviour => externalSignatureImage.ToBitmapFromLengthPrefixedImage(), (theBehaviour, theExternalSignatureImage) =>
                    new { theBehaviour, theExternalSignatureImage })
                .SelectMany(
                    a =>
                        Optional(a.theBehaviour.SetSignatureImage(a.theExternalSignatureImage)),
                    (a, changedBehaviour) =>
                        changedBehaviour);
    }

    [UnmanagedCallersOnly]
    public static nint GetRectangleFromTopLeft(int x, int y, int width, int height)
    {
        // y is passed before x here, as in the other three corner factories below; the rectangle
        // is held by Return and its handle is given back.
        return Return(Rectangle.FromTopLeft(y, x, width, height));
    }

    [UnmanagedCallersOnly]
    public static nint GetRectangleFromBottomLeft(int x, int y, int width, int height)
    {
        return Return(Rectangle.FromBottomLeft(y, x, width, height));
    }

    [UnmanagedCallersOnly]
    public static nint GetRectangleFromTopRight(int x, int y, int width, int height)
    {
        return Return(Rectangle.FromTopRight(y, x, width, height));
    }

    [UnmanagedCallersOnly]
    public static nint GetRectangleFromBottomRight(int x, int y, int width, int height)
    {
        return Return(Rectangle.FromBottomRight(y, x, width, height));
    }

    [UnmanagedCallersOnly]
    public static nint GetRectangleStandard()
    {
        // A rectangle from Rectangle.Standard, held and returned the same way.
        return Return(Rectangle.Standard());
    }

    [UnmanagedCallersOnly]
    public static int SetBehaviourUseRectangle(nint behaviour, nint SignRectangle)
    {
        return 
            SetBehaviourUseRectangleNet(behaviour, SignRectangle)
                .Match(_ => 0, LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<Behaviour> SetBehaviourUseRectangleNet(nint behaviour, nint SignRectangle)
    {
        // Both the behaviour and the rectangle must resolve from their handles; UseRectangle
        // returning null also counts as a failure.
        return 
            behaviour.GetInstance<Behaviour>()
                .SelectMany(theBehaviour => SignRectangle.GetInstance<Rectangle>(), (theBehaviour, theSignRectangle) =>
                    new { theBehaviour, theSignRectangle })
                .SelectMany(
                    a =>
                        Optional(
                            a.theBehaviour.UseRectangle(a.theSignRectangle)), 
                    (a, changedBehaviour) => 
                        changedBehaviour);
    }

    [UnmanagedCallersOnly]
    public static int SetBehaviourDoHardwareSign(nint behaviour)
    {
        return SetBehaviourDoHardwareSignNet(behaviour);
    }

    private static int SetBehaviourDoHardwareSignNet(nint behaviour)
    {
        // Only whether the behaviour resolves decides the result: 0 once DoHardwareSign has been
        // called, -1 otherwise. DoHardwareSign's own return value is discarded.
        return
            behaviour
                .GetInstance<Behaviour>()
                .Map(c => c.DoHardwareSign())
                .Match(_ => 0, LastError.SetReturn(-1));
    }
    
    [UnmanagedCallersOnly]
    public static int SetBehaviourClick(nint behaviour, int buttonKind)
    {
        return SetBehaviourClickNet(behaviour, buttonKind);
    }

    private static int SetBehaviourClickNet(nint behaviour, int buttonKind)
    {
        // Returns 0 even when the behaviour handle doesn't resolve; in that case Click isn't
        // called and LastError isn't touched.
        var mbehaviour =
            behaviour
                .GetInstance<Behaviour>();
        var mbuttonkind = ParseButtonkind(buttonKind);
        mbehaviour
            .Do(b => b.Click(mbuttonkind));
            
        return 0;
    }

    private static ButtonKind ParseButtonkind(int buttonKind)
    {
        // Enum.IsDefined with an int checks the enum's declared numbers, so only an exact defined
        // value is cast; anything else, negative or too large, maps to ButtonKind.none.
        return Enum.IsDefined(typeof(ButtonKind), buttonKind) == false 
            ? ButtonKind.none 
            : (ButtonKind)buttonKind;
    }

    [UnmanagedCallersOnly]
    public static nint GetDefaultTextBuilderOf(int useSigner, int useReason, int useLocation, int useTime)
    {
        return GetDefaultTextBuilderOfNet(useSigner, useReason, useLocation, useTime);
    }

    private static nint GetDefaultTextBuilderOfNet(int useSigner, int useReason, int useLocation, int useTime)
    {
        // Each flag is true for any nonzero value, e.g. (1, 0, 5, 0) asks for signer and location
        // only. The builder is held by a GCHandle registered in MemoryTree, and a null from
        // DefaultTextBuilder.Get takes the error branch.
        return 
            Optional(DefaultTextBuilder.Get(useSigner != 0, useReason != 0, useLocation != 0, useTime != 0))
                .Map(ToAdressable)
                .Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));
    }

    [UnmanagedCallersOnly]
    public static int SetBehaviourSignInDocument(nint behaviour, nint docSignRectangle, int crop)
    {
        // The Net method only builds the action, which runs here after both handles have resolved,
        // so SignInDocument isn't called when either handle is missing.
        return 
            SetBehaviourSignInDocumentNet(behaviour, docSignRectangle, crop)
                .Do(a => a())
                .Match(_ => 0, LastError.SetReturn(-1));
    }
    
    private static LanguageExt.Option<Action> SetBehaviourSignInDocumentNet(nint behaviour, nint docSignRectangle, int crop)
    {
        // Optional on a lambda is always Some, so a None here comes only from the two handles;
        // crop is true for any nonzero value.
        return
            behaviour
                .GetInstance<Behaviour>()
                .SelectMany(theBehaviour => docSignRectangle.GetInstance<DocSignRectangle>(), (theBehaviour, theDocSignRectangle) =>
                    new { theBehaviour, theDocSignRectangle })
                .SelectMany(
                    a => 
                        Optional<Action>(() => 
                            a.theBehaviour.SignInDocument(a.theDocSignRectangle, crop != 0)),
                    (a, theAction) =>
                        theAction);
    }

    [UnmanagedCallersOnly]
    public static nint GetDocSignRectangleFromTopLeftAndZoomLevel(int top, int left, int zoomLevel)
    {
        // Zoom numbers not defined in Level fall back to Level.original; as with the other
        // factories here, the rectangle is returned as a GCHandle registered in MemoryTree.
        return Return(DocSignRectangle.FromTopLeft(top, left, ParseZoomLevel(zoomLevel)));
    }

    [UnmanagedCallersOnly]
    public static nint GetDocSignRectangleFromBottomLeftAndZoomLevel(int bottom, int left, int zoomLevel)
    {
        return Return(DocSignRectangle.FromBottomLeft(bottom, left, ParseZoomLevel(zoomLevel)));
    }

    [UnmanagedCallersOnly]
    public static nint GetDocSignRectangleFromBottomRightAndZoomLevel(int bottom, int right, int zoomLevel)
    {
        return Return(DocSignRectangle.FromBottomRight(bottom, right, ParseZoomLevel(zoomLevel)));
    }

    [UnmanagedCallersOnly]
    public static nint GetDocSignRectangleFromTopRightAndZoomLevel(int top, int right, int zoomLevel)
    {
        return Return(DocSignRectangle.FromTopRight(top, right, ParseZoomLevel(zoomLevel)));
    }

    [UnmanagedCallersOnly]
    public static nint GetDocSignRectangleFromTopLeftAndWidthHeight(int top, int left, int width, int height)
    {
        // Width-and-height forms of the same four corner factories; no zoom level is involved.
        return Return(DocSignRectangle.FromTopLeft(top, left, width, height));
    }

    [UnmanagedCallersOnly]
    public static nint GetDocSignRectangleFromBottomLeftAndWidthHeight(int bottom, int left, int width, int height)
    {
        return Return(DocSignRectangle.FromBottomLeft(bottom, left, width, height));
    }

    [UnmanagedCallersOnly]
    public static nint GetDocSignRectangleFromBottomRightAndWidthHeight(int bottom, int right, int width, int height)
    {
        return Return(DocSignRectangle.FromBottomRight(bottom, right, width, height));
    }

    [UnmanagedCallersOnly]
    public static nint GetDocSignRectangleFromTopRightAndWidthHeight(int top, int right, int width, int height)
    {
        return Return(DocSignRectangle.FromTopRight(top, right, width, height));
    }

    [UnmanagedCallersOnly]
    public static int SetDocSignRectangleColor(nint docSignRectangle, int color)
    {
        // Color.FromArgb reads the int as alpha, red, green and blue from the high byte to the low
        // one, e.g. -16776961 (0xFF0000FF) is opaque blue.
        return ChangeDocSignRectangle(docSignRectangle, d => d.WithColor(Color.FromArgb(color)));
    }

    [UnmanagedCallersOnly]
    public static int SetDocSignRectangleBorderColor(nint docSignRectangle, int color)
    {
        return ChangeDocSignRectangle(docSignRectangle, d => d.WithBorderColor(Color.FromArgb(color)));
    }

    [UnmanagedCallersOnly]
    public static int SetDocSignRectangleBorderWidth(nint docSignRectangle, int width)
    {
        return ChangeDocSignRectangle(docSignRectangle, d => d.WithBorderWidth(width));
    }

    private static int ChangeDocSignRectangle(nint docSignRectangle, Action<DocSignRectangle> change)
    {
        // The change acts on the resolved instance, and anything a With... call returns is
        // discarded, so only changes made to that instance itself remain. The result is 0 when the
        // handle resolves and -1 otherwise.
        return 
            docSignRectangle
                .GetInstance<DocSignRectangle>()
                .Do(change)
                .Match(x => 0, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int ViewDocument(int pageNumber, int zoomLevel, int startSignatureButtonEnabled)
    {
        return ViewDocumentNet(pageNumber, zoomLevel, startSignatureButtonEnabled);
    }

    private static int ViewDocumentNet(int pageNumber, int zoomLevel, int startSignatureButtonEnabled)
    {
        // Uses the cached or rebuilt session; the view call is awaited synchronously, its result
        // is turned into an int by F.ResultToInt, and any None along the way becomes -1 through
        // LastError.
        return 
            GetSigning()
                .Map(s => s.ViewDocumentAsync(pageNumber, ParseZoomLevel(zoomLevel), startSignatureButtonEnabled != 0))
                .Bind(Wait.WaitForOptResult)
                .Map(F.ResultToInt)
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int SetLicense(nint verifiedString)
    {
        // 0 once License.Set has run on the converted string; -1 if the pointer doesn't convert.
        return 
            verifiedString.ToManagedString()
                .Do(License.Set)
                .Match(x => 0, LastError.SetReturn(-1));
    }
    
    [UnmanagedCallersOnly]
    public static int CheckLicenseOfParentSoftware(nint SoftwareName, nint LicExtn, int isNextGenDevice, nint CustomLicensePath)
    {
        // Each string pointer that doesn't convert becomes null and is passed on as such.
        string Sname = SoftwareName.ToManagedString().FirstOrDefault();
        string Lext = LicExtn.ToManagedString().FirstOrDefault();
        string cPath = CustomLicensePath.ToManagedString().FirstOrDefault();
        // With no current driver, null is passed; isNextGenDevice counts as true only when
        // positive, so negative values mean false.
        bool chk = License.CheckParentSoftware(driver.FirstOrDefault(), Sname, Lext, isNextGenDevice > 0, cPath);
        logger.Debug("License.CheckParentSoftware returned {ret}", chk.ToString());
        // Unlike most entry points here, failure is 1 rather than -1: 0 when the check passes, 1
        // when it fails.
        return chk ? 0 : 1;
    }

    [UnmanagedCallersOnly]
    public static int DialogAddKeyboard(nint keyboardName, nint row1Keys, nint row2Keys, nint row3Keys, nint row4Keys)
    {
        return
            DialogAddKeyboardNet(keyboardName, row1Keys, row2Keys, row3Keys, row4Keys)
                .Match(F.ResultToInt, LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<bool> DialogAddKeyboardNet(nint keyboardName, nint row1Strings, nint row2Strings, nint row3Strings, nint row4Strings)
    {
        // All five strings must convert and a controller must exist, otherwise the result is None
        // and -1. Each SelectMany wraps the previous anonymous value in a new one, so the name and
        // row 1 sit four levels deep (a.a.a.a), row 2 three, row 3 two and row 4 directly on a.
        return
            keyboardName
                .ToManagedString()
                .SelectMany(theKeyboardName => row1Strings.ToManagedString(), (theKeyboardName, theRow1Strings) =>
                    new { theKeyboardName, theRow1Strings })
                .SelectMany(a => row2Strings.ToManagedString(), (a, theRow2Strings) =>
                    new { a, theRow2Strings })
                .SelectMany(a => row3Strings.ToManagedString(), (a, theRow3Strings) =>
                    new { a, theRow3Strings })
                .SelectMany(a => row4Strings.ToManagedString(), (a, theRow4Strings) =>
                    new { a, theRow4Strings })
                .SelectMany(a => GetDialogController(), (a, theDialogController) =>
                    theDialogController.AddKeyboard(a.a.a.a.theKeyboardName, a.a.a.a.theRow1Strings, a.a.a.theRow2Strings, a.a.theRow3Strings, a.theRow4Strings));
    }

    /// <summary>
    /// Cached dialog controller, replaced by SetAndGetDialogController; None until first needed or
    /// when no driver or client was available.
    /// </summary>
    private static LanguageExt.Option<Sig.SignAPI.Dialog.Controller> dialogController;

    /// <summary>
    /// The driver and client the cached controller works with. Once the device or PDF wrapper has
    /// replaced either (CleanUp, TerminateService), the next access builds a new controller.
    /// </summary>
    private static (Driver?, IClient?) dialogControllerMadeWith;

    private static LanguageExt.Option<Sig.SignAPI.Dialog.Controller> GetDialogController()
    {
        // The cached controller is kept only while the pair recorded at creation equals the
        // current driver and client, compared by tuple equality with null standing for a missing
        // one; otherwise a new controller replaces it.
        return 
            dialogController
                .Filter(_ => dialogControllerMadeWith == (driver.FirstOrDefault(), client.FirstOrDefault()))
                .BiBind(Some, SetAndGetDialogController);
    }

    private static LanguageExt.Option<Sig.SignAPI.Dialog.Controller> SetAndGetDialogController()
    {
        // A replaced controller is unhooked from the event queue and the driver's pen events.
        dialogController.Do(x => { x.DialogEvents -= OnDialogEvent; x.Dispose(); });
        dialogController = 
            driver.SelectMany(theDriver => client, (theDriver, theClient) => 
                    new { theDriver, theClient })
                .SelectMany(a => 
                        Optional(Sig.SignAPI.Dialog.Controller
                            .Of(a.theDriver, a.theClient)), 
                    (a, theDialogController) => 
                        theDialogController);
        // Recorded even when creation failed; dialogController is then None, so the next access
        // still tries again.
        dialogControllerMadeWith = (driver.FirstOrDefault(), client.FirstOrDefault());
        // The dialog's events reach the host through the event queue (OnDialogEvent).
        dialogController.Do(x => x.DialogEvents += OnDialogEvent);
        return dialogController;
    }

    [UnmanagedCallersOnly]
    public static int DialogCreate(int pageNumber)
    {
        return DialogCreateNet(pageNumber);
    }

    private static int DialogCreateNet(int pageNumber)
    {
        // The page number is passed on unchanged; without a controller the result is -1.
        return 
            GetDialogController()
                .Map(d => d.Create(pageNumber))
                .Map(F.ResultToInt)
                .Match(LastError.SetReturn(), LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogAddCustomButton(nint buttonName, nint imagePath, nint pressedImagePath, nint disabledImagePath, int buttonNumber)
    {
        return 
            DialogAddCustomButtonNet(buttonName, imagePath, pressedImagePath, disabledImagePath, buttonNumber)
                .Map(F.ResultToInt)
                .Match(LastError.SetReturn(), LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<bool> DialogAddCustomButtonNet(nint buttonName, nint imagePath, nint pressedImagePath, nint disabledImagePath, int buttonNumber)
    {
        // The four strings must convert and a controller must exist; an undefined buttonNumber is
        // passed on as CustomButtonNo.None rather than rejected.
        return
            buttonName
                .ToManagedString()
                .SelectMany(theButtonName => imagePath.ToManagedString(), (theButtonName, theImagePath) =>
                    new { theButtonName, theImagePath })
                .SelectMany(a => pressedImagePath.ToManagedString(), (a, thePressedImagePath) =>
                    new { a, thePressedImagePath })
                .SelectMany(a => disabledImagePath. ToManagedString(), (a, theDisabledImagePath) =>
                    new { a, theDisabledImagePath })
                .SelectMany(a => GetDialogController(), (a, theDialogController) =>
                    theDialogController.AddCustomButton(a.a.a.theButtonName, a.a.a.theImagePath, a.a.thePressedImagePath, a.theDisabledImagePath, ParseButtonNumber(buttonNumber)));
    }

    [UnmanagedCallersOnly]
    public static int DialogDeleteCustomButton(int buttonNumber)
    {
        return
            DialogDeleteCustomButtonNet(buttonNumber)
                .Map(F.ResultToInt)
                .Match(LastError.SetReturn(), LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<bool> DialogDeleteCustomButtonNet(int buttonNumber)
    {
        // Same button-number fallback as AddCustomButton: undefined numbers become
        // CustomButtonNo.None.
        return
            GetDialogController()
                .Select(theDialogController => theDialogController.DeleteCustomButton(ParseButtonNumber(buttonNumber)));
    }

    [UnmanagedCallersOnly]
    public static int DialogDeleteKeyboard(nint keyboardName)
    {
        return DialogDeleteKeyboardNet(keyboardName)
                .Map(F.ResultToInt)
                .Match(LastError.SetReturn(), LastError.SetReturn(-1));
    }

    public static LanguageExt.Option<bool> DialogDeleteKeyboardNet(nint keyboardName)
    {
        // None when the name doesn't convert or no controller can be obtained.
        return
            keyboardName
                .ToManagedString()
                .SelectMany(theKeyboardName => GetDialogController(), (theKeyboardName,theDialogController) => 
                    theDialogController.DeleteKeyboard(theKeyboardName));
    }

    [UnmanagedCallersOnly]
    public static int DialogDisableFormFields()
    {
        return DialogDisableFormFieldsNet();
    }

    private static int DialogDisableFormFieldsNet()
    {
        var theDialogController = GetDialogController();
        return
            theDialogController
                .Map(d => d.DisableFormFields())
                .Map(F.ResultToInt)
                .Match(LastError.SetReturn(), LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogMessageBox(nint heading, nint message, nint buttonLabels)
    {
        // buttonLabels is one comma-separated string. Its labels are split apart, counted to
        // choose the NumberOfMessageBoxButtons value, and joined again for the controller.
        return
            DialogMessageBoxNet(heading, message, buttonLabels)
                .Map(F.ResultToInt)
                .Match(LastError.SetReturn(), LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<bool> DialogMessageBoxNet(nint heading, nint message, nint buttonLabels)
    {
        // Heading, message and labels must all convert; the overload taking strings then does the
        // work.
        return
            heading
                .ToManagedString()
                .SelectMany(theHeading => message.ToManagedString(), (theHeading, theMessage) =>
                    new { theHeading, theMessage })
                .SelectMany(a => buttonLabels.ToManagedString(), (a, theButtonLabels) =>
                    new { a, theButtonLabels })
                .SelectMany(a => DialogMessageBoxNet( a.a.theHeading, a.a.theMessage, ParseButtonLabels(a.theButtonLabels)), (a, theResult) =>
                    theResult);
    }
    
    private static System.Collections.Generic.IEnumerable<string> ParseButtonLabels(string buttonLabels)
    {
        // The outer group repeats over label plus optional comma, and group 2 keeps one capture
        // per repetition, e.g. "Yes,No,Cancel" gives Yes, No and Cancel. Matching stops at the
        // first empty label, so "A,,B" yields only A, and the search skips a leading comma.
        var regexObj = new System.Text.RegularExpressions.Regex("(([^,]+),{0,1})+");
        System.Text.RegularExpressions.Match matchResults = regexObj.Match(buttonLabels);
        var labelList = new System.Collections.Generic.List<string>();
        // A string with no label at all, such as an empty one, ends with an empty sequence.
        if (matchResults.Groups.Count >= 3)
        {
            var captureList = matchResults.Groups[2].Captures.AsEnumerable();
            return captureList.Map(c => c.Value);
        }
        return labelList;
    }

    private static LanguageExt.Option<bool> DialogMessageBoxNet(string heading, string message, System.Collections.Generic.IEnumerable<string> buttonLabels)
    {
        // Example: three labels give 3 - 1 = 2, which must be a defined NumberOfMessageBoxButtons
        // value or the result is None. The controller is fetched only after that check passes.
        return
            ParseNumberOfMessageBoxButtons(buttonLabels.Count())
                .SelectMany(_ => GetDialogController(), (theNumber, theDialogController) =>
                    theDialogController.MessageBox(heading, message, theNumber, CommaSeparate(buttonLabels)));
    }

    private static string CommaSeparate(System.Collections.Generic.IEnumerable<string> texts)
    {
        var commaSeparatedTexts = new System.Text.StringBuilder();
        // Labels are joined with bare commas and keep their own spaces, so "Yes, No" splits into
        // "Yes" and " No" and reaches the controller as "Yes, No" again.
        commaSeparatedTexts.AppendJoin(',', texts);
        return commaSeparatedTexts.ToString();
    }

    [UnmanagedCallersOnly]
    public static nint DialogSave(nint path)
    {
        return DialogSaveNet(path);
    }

    /// <summary>
    /// A null path is passed to Save as null. The returned string is registered in MemoryTree.
    /// </summary>
    private static nint DialogSaveNet(nint path)
    {
        // Optional turns a null from Save into None, and StringToFree.Of returns an Option as
        // well; a None at either step ends in the LastError branch.
        return 
            GetDialogController()
                .Bind(c => Optional(c.Save(path.ToNullableString())))
                .Bind(StringToFree.Of)
                .Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));
    }

    /// <summary>
    /// A null path keeps the loaded PDF; any scrollToSignature above 0 steps the scroll buttons
    /// from one signature field to the next.
    /// </summary>
    [UnmanagedCallersOnly]
    public static int DialogStartSignature(nint path, int scrollToSignature)
    {
        // Needs a dialog controller; without one the result is -1.
        return
            GetDialogController()
                .Map(c => c.StartSignature(path.ToNullableString(), scrollToSignature > 0))
                .Map(F.ResultToInt)
                .Match(LastError.SetReturn(), LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static nint DialogGetAvailableDefaultKeyboards()
    {
        return DialogGetAvailableDefaultKeyboardsNet();
    }

    private static nint DialogGetAvailableDefaultKeyboardsNet()
    {
        var theDialogController = GetDialogController();
        var theProperties = theDialogController.Map(c => c.Properties);
        // The Traverse and flatten steps swap and merge the nested Option and sequence layers, so
        // that a single optional sequence of unmanaged strings comes out for AdressablesToHArray.
        var availableKeyboards = 
            theProperties.Map(p => p.AvailableDefaultKeyboards.AsEnumerable())
                .Traverse(StringToFree.Of)
                .Map(Prelude.flatten).Traverse(Prelude.identity);
        // The strings are packed into one unmanaged pointer array, which is registered in
        // MemoryTree before its pointer is returned.
        var addressable = availableKeyboards.Bind(AddressableToFreeMarshal.AdressablesToHArray);
        return
            addressable.Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetBottomMargin(int bottomMargin)
    {
        // Setters go through DialogSetProperty: 0 when a controller exists, -1 otherwise; the
        // value itself isn't range-checked here.
        return 
            DialogSetProperty(p => p.BottomMargin = bottomMargin);
    }

    [UnmanagedCallersOnly]
    public static int DialogGetBottomMargin()
    {
        // Getters return the property value directly, or -1 through LastError when there is no
        // controller.
        return 
            DialogGetProperty(p => p.BottomMargin)
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetLeftMargin(int leftMargin)
    {
        return DialogSetProperty(p => p.LeftMargin = leftMargin);
    }

    [UnmanagedCallersOnly]
    public static int DialogGetLeftMargin()
    {
        return 
            DialogGetProperty(p => p.LeftMargin)
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetRightMargin(int rightMargin)
    {
        return DialogSetProperty(p => p.RightMargin = rightMargin);
    }

    [UnmanagedCallersOnly]
    public static int DialogGetRightMargin()
    {
        return 
            DialogGetProperty(p => p.RightMargin)
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetTopMargin(int topMargin)
    {
        return DialogSetProperty(p => p.TopMargin =  topMargin);
    }

    [UnmanagedCallersOnly]
    public static int DialogGetTopMargin()
    {
        return 
            DialogGetProperty(p => p.TopMargin)
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetCheckBoxColor(int color)
    {
        // Color setters store Color.FromArgb of the packed int and the getters return ToArgb, so a
        // value round-trips unchanged.
        return DialogSetProperty(p => p.CheckBoxColor = Color.FromArgb(color));
    }

    [UnmanagedCallersOnly]
    public static int DialogGetCheckBoxColor()
    {
        return 
            DialogGetProperty(p => p.CheckBoxColor.ToArgb())
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetRadioButtonColor(int color)
    {
        return DialogSetProperty(p => p.RadioButtonColor = Color.FromArgb(color));
    }

    [UnmanagedCallersOnly]
    public static int DialogGetRadioButtonColor()
    {
        return 
            DialogGetProperty(p => p.RadioButtonColor.ToArgb())
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetScrollButtonBackgroundColor(int color)
    {
        return DialogSetProperty(p => p.ScrollButtonBackgroundColor = Color.FromArgb(color));
    }

    [UnmanagedCallersOnly]
    public static int DialogGetScrollButtonBackgroundColor()
    {
        return 
            DialogGetProperty(p => p.ScrollButtonBackgroundColor.ToArgb())
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetScrollButtonBackgroundPressedColor(int color)
    {
        return DialogSetProperty(p => p.ScrollButtonBackgroundPressedColor = Color.FromArgb(color));
    }

    [UnmanagedCallersOnly]
    public static int DialogGetScrollButtonBackgroundPressedColor()
    {
        return 
            DialogGetProperty(p => p.ScrollButtonBackgroundPressedColor.ToArgb())
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetScrollButtonIconColor(int color)
    {
        return DialogSetProperty(p => p.ScrollButtonIconColor = Color.FromArgb(color));
    }

    [UnmanagedCallersOnly]
    public static int DialogGetScrollButtonIconColor()
    {
        return 
            DialogGetProperty(p => p.ScrollButtonIconColor.ToArgb())
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetSignatureFieldColor(int color)
    {
        return DialogSetProperty(p => p.SignatureFieldColor = Color.FromArgb(color));
    }

    [UnmanagedCallersOnly]
    public static int DialogGetSignatureFieldColor()
    {
        return 
            DialogGetProperty(p => p.SignatureFieldColor.ToArgb())
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetTextFieldColor(int color)
    {
        return DialogSetProperty(p => p.TextFieldColor = Color.FromArgb(color));
    }

    [UnmanagedCallersOnly]
    public static int DialogGetTextFieldColor()
    {
        return 
            DialogGetProperty(p => p.TextFieldColor.ToArgb())
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetDefaultCapsKeyboard(nint keyboard)
    {
        // The keyboard name must convert, otherwise the result is -1; with a name, the result is
        // whatever DialogSetProperty returns.
        return DialogSetDefaultCapsKeyboardNet(keyboard)
            .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<int> DialogSetDefaultCapsKeyboardNet(nint keyboard)
    {
        return
            keyboard
                .ToManagedString()
                .Select(theKeyboard =>
                    DialogSetProperty(p => p.DefaultCapsKeyBoard = theKeyboard));
    }

    [UnmanagedCallersOnly]
    public static nint DialogGetDefaultCapsKeyboard()
    {
        // The name comes back as an unmanaged string registered in MemoryTree, or through
        // LastError when it is missing.
        return DialogGetPropertyString(p => p.DefaultCapsKeyBoard);
    }

    [UnmanagedCallersOnly]
    public static int DialogSetDefaultKeyboard(nint keyboard)
    {
        return DialogSetDefaultKeyboardNet(keyboard)
            .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<int> DialogSetDefaultKeyboardNet(nint keyboard)
    {
        return
            keyboard
                .ToManagedString()
                .Select(theKeyboard =>
                    DialogSetProperty(p => p.DefaultKeyboard = theKeyboard));
    }

    [UnmanagedCallersOnly]
    public static nint DialogGetDefaultKeyboard()
    {
        // DefaultKeyboard is wrapped with Optional, so a null name yields None and the error
        // branch.
        return DialogGetPropertyString(p => Optional(p.DefaultKeyboard));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetDefaultSymbolsAndNumbersKeyboard(nint keyboard)
    {
        return DialogSetDefaultSymbolsAndNumbersKeyboardNet(keyboard)
            .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    private static LanguageExt.Option<int> DialogSetDefaultSymbolsAndNumbersKeyboardNet(nint keyboard)
    {
        return
            keyboard
                .ToManagedString()
                .Select(theKeyboard =>
                    DialogSetProperty(p => p.DefaultSymbolsAndNumbersKeyBoard = theKeyboard));
    }

    [UnmanagedCallersOnly]
    public static nint DialogGetDefaultSymbolsAndNumbersKeyboard()
    {
        return DialogGetPropertyString(p => p.DefaultSymbolsAndNumbersKeyBoard);
    }

    [UnmanagedCallersOnly]
    public static int DialogSetDefaultTextCapture(int textCapture)
    {
        // Undefined numbers are stored as TextCapture.none; the getter below returns the enum's
        // int value.
        return DialogSetProperty(p => p.DefaultTextCapture = ParseTextCapture(textCapture));
    }

    [UnmanagedCallersOnly]
    public static int DialogGetDefaultTextCapture()
    {
        return 
            DialogGetProperty(p => (int)p.DefaultTextCapture)
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetEnableSaveButton(int enable)
    {
        return DialogSetProperty(p => p.EnableSaveButton = enable.ToBool());
    }

    [UnmanagedCallersOnly]
    public static int DialogGetEnableSaveButton()
    {
        return 
            DialogGetProperty(p => p.EnableSaveButton.ToInt())
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetEnableStartSignButton(int enable)
    {
        return DialogSetProperty(p => p.EnableStartSignButton = enable.ToBool());
    }

    [UnmanagedCallersOnly]
    public static int DialogGetEnableStartSignButton()
    {
        return 
            DialogGetProperty(p => p.EnableStartSignButton.ToInt())
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    [UnmanagedCallersOnly]
    public static int DialogSetScrollValue(int scrollValue)
    {
        return DialogSetProperty(p => p.ScrollValue = scrollValue);
    }

    [UnmanagedCallersOnly]
    public static int DialogGetScrollValue()
    {
        return 
            DialogGetProperty(p => p.ScrollValue)
                .Match(LanguageExt.Prelude.identity, LastError.SetReturn(-1));
    }

    private static int DialogSetProperty(Action<Dialog.Properties> setProperty)
    {
        // Fetches or rebuilds the controller and then changes its Properties in place through the
        // action. The result is 0 through LastError.SetReturn() on success, or -1 when there is no
        // controller.
        var theDialogController = GetDialogController();
        var theProperties = theDialogController.Map(c => c.Properties);
        return
            theProperties.Do(setProperty)
                .Match(p => LastError.SetReturn().Invoke(0), LastError.SetReturn(-1));
    }

    private static IntPtr DialogGetPropertyString(Func<Dialog.Properties, LanguageExt.Option<string>> getString)
    {
        // A None from the getter or from StringToFree.Of ends in the LastError branch; otherwise
        // the string's pointer is returned after being registered in MemoryTree.
        var theString = DialogGetProperty(getString);
        var addressable = theString.Bind(StringToFree.Of);
        return
            addressable.Do(AddToMemoryTree)
                .Match(x => x, LastError.SetReturnZero(-1));
    }

    private static LanguageExt.Option<T> DialogGetProperty<T>(Func<Dialog.Properties, T> getProperty)
    {
        // Plain values go through Optional, so a null reference result becomes None, while value
        // types such as int always give Some.
        return DialogGetProperty(p => Optional(getProperty(p)));
    }
    
    private static LanguageExt.Option<T> DialogGetProperty<T>(Func<Dialog.Properties, LanguageExt.Option<T>> getProperty)
    {
        // Shared by both overloads; with no controller the result is None.
        return 
            GetDialogController()
                .Map(c => c.Properties)
                .Bind(getProperty);
    }

    private static TextCapture ParseTextCapture(int textCapture)
    {
        return Enum.IsDefined(typeof(TextCapture), textCapture) == false 
            ? TextCapture.none 
            : (TextCapture)textCapture;
    }

    private static LanguageExt.Option<NumberOfMessageBoxButtons> ParseNumberOfMessageBoxButtons(int numberOfButtons)
    {
        // The count is shifted down by one before the IsDefined check, e.g. one label becomes 0;
        // an undefined result gives None, which stops DialogMessageBoxNet before any controller
        // call.
        return Enum.IsDefined(typeof(NumberOfMessageBoxButtons), ToNumberOfMessageBoxButtons(numberOfButtons)) == false 
            ? LanguageExt.Prelude.None 
            : ToNumberOfMessageBoxButtons(numberOfButtons);
    }

    private static NumberOfMessageBoxButtons ToNumberOfMessageBoxButtons(int numberOfButtons)
    {
        return (NumberOfMessageBoxButtons)(-1 + numberOfButtons);
    }

    private static CustomButtonNo ParseButtonNumber(int buttonNumber)
    {
        return Enum.IsDefined(typeof(CustomButtonNo), buttonNumber) == false 
            ? CustomButtonNo.None
            : (CustomButtonNo)buttonNumber;
    }

    private static Level ParseZoomLevel(int zoomLevel)
    {
        // Undefined zoom numbers fall back to Level.original instead of failing.
        return Enum.IsDefined(typeof(Level), zoomLevel) == false
            ? Level.original
            : (Level)zoomLevel;
    }

    private static void OnDialogEvent(object sender, DialogArgs e)
    {
        // The readable line goes into EventQueue first, whether or not the marshaling below
        // succeeds.
        EventQueue.AddEvent($"SignAPI | DialogEvent | {e.SceneName} | {e.ComponentName} | {e.ComponentType} | page {e.PageNo}");
        var sceneNameToFree = StringToFree.Of(e.SceneName);
        var componentNameToFree = StringToFree.Of(e.ComponentName);
        // A struct holding pointers to both unmanaged name strings, the component type as an int
        // and the page number is marshaled to HGlobal, but only when both names converted.
        var structToFree =
            sceneNameToFree.SelectMany(
                    theSceneNameToFree => componentNameToFree,
                    (theSceneNameToFree, theComponentNameToFree) =>
                        HGlobalToFree.Of(Sig.Wrapper.Common.StructMarshal
                            .ToHGlobal(StructuredDialogArgs.Of(theSceneNameToFree, theComponentNameToFree, (int)e.ComponentType, e.PageNo))));
        structToFree.Do(
            structNode => 
            {
                // Both string nodes are attached to the struct node, since the struct holds their
                // pointers.
                sceneNameToFree.Do(x => structNode.Add(x));
                componentNameToFree.Do(x => structNode.Add(x));
            }
            );
    }

    private static void Free(StringToFree stringToFree)
    {
        stringToFree.Free();
    }
    
    private static nint OrZero(this LanguageExt.Option<StringToFree> stringToFree)
    {
        return stringToFree.Map(x => x.GetPointer()).IfNone(IntPtr.Zero);
    }

    private static SolidBrush GetTheBrush(int argb)
    {
        return new SolidBrush(Color.FromArgb(argb));
    }

    private static Font GetFontByName(nint font)
    {
        return 
            font.ToManagedString()
                .Bind(x => Optional(SystemFonts.GetFontByName(x)))
                .IfNone(SystemFonts.DefaultFont);
    }

    /// <summary>
    /// Holds the object with a GCHandle and registers it, so it stays alive until MemoryTree
    /// releases it. The returned pointer is the handle, not the object's address.
    /// </summary>
    private static IntPtr Return<T>(T t)
        where T : class
    {
        var adressable = ToAdressable(t);
        MemoryTree.Add(adressable);
        return adressable;
    }

    private static GCHandleToFree ToAdressable<T>(T t)
        where T : class
    {
        // A normal, unpinned GCHandle keeps the object reachable while still letting the collector
        // move it.
        return 
            GCHandleToFree.Of(
                GCHandle.Alloc(t));
    }

    private static A ToNullable<A>(this LanguageExt.Option<A> ma)
        where A : class
    {
        // None becomes null, and Some is unwrapped by the explicit Option cast; the class
        // constraint makes null a valid result.
        return ma.IsNone ? null : (A)ma;
    }

    /// <summary>
    /// Yields a new delegate each time the property is read; it is used as the Action for
    /// Option.Do.
    /// </summary>
    private static Action<MemoryToFree> AddToMemoryTree => x => MemoryTree.Add(x);
}
