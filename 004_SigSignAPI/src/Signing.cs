/*
 * Drives a pad-captured handwritten signature from waiting on the device to embedding a detached
 * CMS signature in a PDF field. WaitFor blocks until the device or UI reports a finish, timeout,
 * button or click. ContinueRepeatOrCancel uses that result to finish, repeat or stop. Finishing
 * gets or adds the field, then runs one Either chain: build the image and field digest, build
 * signed attributes with compressed bio data, send the final hash to the device, build a SignedCms
 * from the device certificate and RSA signature, optionally timestamp it, and embed it. A Left
 * Fail at any step skips every later step.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using Sig.Crypto;
using Sig.DeviceAPI;
using Sig.DeviceAPI.Exceptions;
using Sig.DeviceAPI.Helper;
using Sig.PdfClient;
using Sig.SignAPI.Helper;
using Sig.SignAPI.Stamp;
using Sig.SignAPI.Translation;
using DalveRix;
using SkiaSharp;
using static Sig.SignAPI.Stamp.SkiaStamper;
using static Sig.SignAPI.Helper.ImageHelper;
using static Sig.DeviceAPI.ButtonKind;
using static Sig.SignAPI.Behaviour;
using static Sig.SignAPI.SigningFactory;
using LanguageExt;
using static LanguageExt.Prelude;
using Sig.SignAPI.CustomCrypto;

namespace Sig.SignAPI
{
    /// <summary>
    /// Adds signing on top of document viewing, using an optional device driver and a PDF client,
    /// both set once by the constructor.
    /// </summary>
    internal class Signing : DocViewing, ISigning, IDisposable
    {
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// SHA-256 is used for the field digest, the message digest of the signed attributes, the
        /// CMS and the timestamp, so all of them agree on one algorithm.
        /// </summary>
        private static HashAlgorithmName hashAlgoSha256 => HashAlgorithmName.SHA256;

        public override IDriver? Driver { get; internal set; }
        public override IClient Client { get; internal set; }

        /// <summary>
        /// Only the client is disposed here; the driver is left untouched.
        /// </summary>
        public void Dispose()
        {
            Client?.Dispose();
        }

        internal Signing(IDriver? driver, IClient client)
        {
            Driver = driver;
            Client = client;
        }

        public event EventHandler? SigningUpdateEvent;

        protected virtual void OnSigningUpdateEvent(XmlSigningEventArgs e)
        {
            // Copy to a temporary variable to be thread-safe.
            EventHandler? raiseEvent = SigningUpdateEvent;
            raiseEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Bundles the four arguments with SignArgs.Of and hands them to the SignArgs overload,
        /// which in this class returns false unless a subclass overrides it.
        /// </summary>
        public virtual async Task<bool> SignAsync(string signFieldName, FieldPosition signFieldPosition, SignatureInfo? signatureInfo = null, Behaviour? behaviour = null)
        {
            return await SignArgs.Of(signFieldName, signFieldPosition, signatureInfo, behaviour).MapAsync(SignAsync);
        }

        /// <summary>
        /// Base versions perform no signing: they yield false and null, and subclasses supply the
        /// real work.
        /// </summary>
        public virtual async Task<bool> SignAsync() => false;

        public virtual async Task<byte[]?> GetSignedXml() => null;

        /// <summary>
        /// Chooses the capture area by rectangle kind: StandardRectangle uses the driver's default,
        /// SizeRectangle is computed from the display size without the bar and the pixel size, and
        /// any other kind changes nothing.
        /// </summary>
        internal static Unit SetRectangle(Driver driver, Rectangle rectangle)
        {
            Unit SetSizeRectangle(SizeRectangle sizeRectangle)
            { 
                var (width, height) = driver.GetDisplaySizeSansBar();
                var pixelSize = driver.GetPixelSize();

                // If the calculation yields nothing, an all-zero rectangle is sent to the driver.
                var (x1, y1, x2, y2) = RectangleCalculation.CalcRectangle((width, height), pixelSize, sizeRectangle)
                    .IfNone(() => (0, 0, 0, 0));
                driver.SetSignatureRectangle(x1, y1, x2, y2);
                return Unit.Default;
            }

            Unit SetStandardRectangle()
            {
                driver.SetSignatureRectangle();
                return Unit.Default;
            }

            return rectangle switch
            {
                StandardRectangle => SetStandardRectangle(),
                SizeRectangle sizeRectangle => SetSizeRectangle(sizeRectangle),
                _ => Unit.Default
            };
        }

        /// <summary>
        /// Without a driver this does nothing and still returns Unit.
        /// </summary>
        internal Unit SetRectangle(Rectangle rectangle) => GetDriver()
            .Map(d => SetRectangle(d, rectangle))
            .IfNone(Unit.Default);

        /// <summary>
        /// Lets the pad capture only inside a field shown at the scroll position: the page
        /// rectangle is zoomed and moved there, and the scroll is corrected for rectangles measured
        /// from the right or the top. Without a driver the result is IO_ERROR.
        /// </summary>
        internal DeviceAPI.Error SetScrolledSignatureRectangle(SKRect rectangle, int scrollX, int scrollY, DocSign.Rectangle docSignRectangle) => GetDriver()
            .Map(d => d.SetSignatureRectangle((int)rectangle.Left, (int)rectangle.Top, (int)rectangle.Width, (int)rectangle.Height,
                                              scrollX, scrollY, SignRectOption.SCRECT_ADVANTUREZOOMED,
                                              (docSignRectangle is DocSign.IFromRight ? SignRectScrollCorrect.SCRECT_SCROLL_CORRECT_HOR : SignRectScrollCorrect.SignRectNoOption)
                                              | (docSignRectangle is DocSign.IFromTop ? SignRectScrollCorrect.SCRECT_SCROLL_CORRECT_VER : SignRectScrollCorrect.SignRectNoOption)))
            .IfNone(DeviceAPI.Error.IO_ERROR);

        public virtual async Task<bool> SignAsync(SignArgs signArgs) => false;

        /// <summary>
        /// With a null backup the returned function just yields false and loads nothing; otherwise
        /// the backup is reloaded before the repeat runs.
        /// </summary>
        protected internal Func<Task<bool>> GetRepeatFromBackupTask(byte[]? backup, Func<Task<bool>> getRepeatTask) =>
            Optional(backup)
                .Map(x => GetRepeatFromBackupTask(getRepeatTask, x))
                .IfNone(() => Task.FromResult(false));

        /// <summary>
        /// Callers reach this through the overload above, which has already checked for null, so
        /// the backup is non-null here. The PDF is restored before repeatTask starts, so the repeat
        /// works on the reloaded document.
        /// </summary>
        protected internal Func<Task<bool>> GetRepeatFromBackupTask(Func<Task<bool>> repeatTask, byte[]? backup) => async () =>
        {
            await Client.LoadPdfAsync(backup!).NoSync();
            return await repeatTask().NoSync();
        };

        /// <summary>
        /// The repeat goes through the instance held by SigningFactory, not necessarily this
        /// object.
        /// </summary>
        protected internal Func<Task<bool>> GetSignTask(SignArgs signArgs) => () => SigningFactory.Signing.SignAsync(signArgs);

        private protected Func<Task<Either<Fail, bool>>> GetFinishTask(SignArgs signArgs) => () => FinishSigning(signArgs);

        /// <summary>
        /// Continue wins over repeat. When continuing, capture is stopped first and the finish
        /// result is returned. A Left of FailedToSetFinalDocHashBecauseRepeat starts the
        /// repeat-during-hash-dialog task, and any other Left gives false. The result of
        /// stopCapture is not checked.
        /// </summary>
        internal static async Task<bool> ContinueRepeatOrCancel(WaitResult waitResult,
            Func<Task<bool>> getRepeatTask,
            Func<Task<Either<Fail, bool>>> getFinishTask,
            Func<Task<bool>> getRepeatTaskDuringHashDialog,
            Func<Either<Fail, Unit>> stopCapture)
        {
            if (ShallContinue(waitResult.signStarted, waitResult.signFinished, waitResult.buttonKind))
            {
                stopCapture.Invoke();
                return await (await getFinishTask.Invoke().NoSync()).Match(
                    Right: Task.FromResult,
                    Left: fail => fail switch
                    {
                        FailedToSetFinalDocHashBecauseRepeat => getRepeatTaskDuringHashDialog.Invoke(),
                        _ => Task.FromResult(false)
                    }, 
                    Bottom: null!).NoSync();
            }

            // Short-circuits, so the repeat task runs only for a repeat button; any other button
            // or none yields false.
            return ShallRepeat(waitResult.buttonKind) && await getRepeatTask.Invoke().NoSync();
        }

        /// <summary>
        /// True when the device reported a finished signature, or when Done4_5_OrSignCompleted was
        /// pressed after the pen had started. For example, pressing that button before any stroke
        /// gives false.
        /// </summary>
        internal static bool ShallContinue(bool signStarted, bool signFinished, Option<ButtonKind> buttonKind) => signFinished || (Done4_5_OrSignCompleted == buttonKind && signStarted);
        /// <summary>
        /// Repeat, Repeat1 and Repeat2 count as repeat; every other button and no button give
        /// false.
        /// </summary>
        internal static bool ShallRepeat(Option<ButtonKind> buttonKind) => buttonKind.Map(x =>
            x switch
            {
                Repeat => true,
                Repeat1 => true,
                ButtonKind.Repeat2 => true,
                _ => false
            }).IfNone(false);
        internal static bool ShallNext(Option<ButtonKind> buttonKind) => buttonKind.Map(x => x == Next).IfNone(false);
        internal static bool ShallPrev(Option<ButtonKind> buttonKind) => buttonKind.Map(x => x == Prev).IfNone(false);

        protected Task<Either<Fail, bool>> FinishSigning(SignArgs signArgs) =>
            FinishSigning(signArgs.signFieldName, signArgs.signFieldPosition, signArgs.signatureInfos, signArgs.behaviour);

        /// <summary>
        /// With no driver the result is a Left of ToSetFinalDocHash and no field is touched.
        /// </summary>
        protected Task<Either<Fail, bool>> FinishSigning(string signFieldName, Option<FieldPosition> signField, Option<SignatureInfo> signatureInfo, Option<Behaviour> behaviour) =>
            GetDriver().ToEither<Fail>(Failed.ToSetFinalDocHash).BindAsync(d => MayAddFieldAndFinishSigning(d, Client, signFieldName, signField, signatureInfo, behaviour));

        /// <summary>
        /// The field is looked up by name, or added at signField, before finishing; a failure there
        /// ends the chain with its Fail.
        /// </summary>
        internal Task<Either<Fail, bool>> MayAddFieldAndFinishSigning(Driver driver, IClient client,
            string signFieldName, Option<FieldPosition> signField, Option<SignatureInfo> signatureInfo, Option<Behaviour> behaviour) =>
            ClientAdapter.GetOrAddSignatureField(client, signFieldName, signField)
                .BindAsync(signatureField => EitherFinishSigning(driver, client, signatureField, signatureInfo, behaviour));
       

        /// <summary>
        /// Step order matters: the digest that the field prepares feeds the signed attributes,
        /// their digest is the final hash signed by the device, and only the finished CMS is
        /// embedded. The image is sized from the field's own Position, not from the caller's
        /// position.
        /// </summary>
        internal static async Task<Either<Fail, bool>> EitherFinishSigning(Driver driver, IClient client, SignatureField signatureField,
            Option<SignatureInfo> signatureInfo = default, Option<Behaviour> behaviour = default) =>
            await 
                Right<Fail, SignatureField>(signatureField)
                .BindAsync(b => PrepareSignatureAndSignedAttributes(driver, client, GetBehaviourOrDefault(behaviour), b.Position, b, GetSignatureInfoOrDefault(signatureInfo))
                    .BindAsync(ats => SetFinalDocHashAndGetSignedCms(driver, GetBehaviourOrDefault(behaviour), ats))
                    .BindAsync(signedCms => TimeStampOrNot(GetBehaviourOrDefault(behaviour), signedCms))
                    .BindAsync(signedCms => SignDetached(b, signedCms)))
                .NoSync();

        /// <summary>
        /// A fixed base plus the length of the compressed bio text; for example, 500 characters
        /// give 9972.
        /// </summary>
        private static int EstimateCMSSize(string bioText)
        {
            return 9472 + bioText.Length;
        }

        /// <summary>
        /// An external image switches the bio data to the driver's empty bio data; otherwise the
        /// textual bio data is used. The same compressed text sets the size estimate and then goes
        /// into the attributes, so a failure reading it stops both.
        /// </summary>
        internal static async Task<Either<Fail, Crypto.SignedAttributes>> PrepareSignatureAndSignedAttributes(Driver driver, IClient client, Behaviour behaviour,
            FieldPosition signField, SignatureField signatureField, SignatureInfo signatureInfo)
        {
            if (behaviour.externalSignatureImage == null)
            {
                var eitherBioTextCompressed =
                    driver.GetTextualBioData().Map(BioDataHandler.CompressString);
                return await eitherBioTextCompressed.Map(EstimateCMSSize)
                    .BindAsync(sizeEstimate => PrepareSignature(driver, client, behaviour, signField, signatureField, signatureInfo, sizeEstimate))
                    .BindAsync(contentDigest => eitherBioTextCompressed.Bind(bioData => PrepareSignedAttributes(driver, behaviour, contentDigest, bioData))).NoSync();
            }
            else
            {
                var eitherBioTextCompressed =
                    driver.GetEmptyBioData().Map(BioDataHandler.CompressString);
                return await eitherBioTextCompressed.Map(EstimateCMSSize)
                    .BindAsync(sizeEstimate => PrepareSignature(driver, client, behaviour, signField, signatureField, signatureInfo, sizeEstimate))
                    .BindAsync(contentDigest => eitherBioTextCompressed.Bind(bioData => PrepareSignedAttributes(driver, behaviour, contentDigest, bioData))).NoSync();
            }
        }

        /// <summary>
        /// The image is encoded as PNG and its source disposed right after. The license is passed
        /// to the driver only when the image succeeded. Success needs both a true result from the
        /// field and a non-null ContentDigest; otherwise the result is ToPrepareSignature.
        /// </summary>
        internal static Task<Either<Fail, byte[]>> PrepareSignature(Driver driver, IClient client, Behaviour behaviour, FieldPosition signField,
            SignatureField signatureField, SignatureInfo signatureInfo, int sizeEstimate)
        {
            var eitherPreliminaryHash = PrepareSignatureImage(driver, behaviour, signField, signatureInfo)
                .Map(prev =>
                {
                    var png = ToPngOctets(prev);
                    prev.Dispose();
                    return png;
                });

            return eitherPreliminaryHash.Do(_ =>
            {
                License.CheckAndPassTo(driver);
            }).MapAsync(image =>
                signatureField.PrepareSignatureAsync(signatureInfo, image, hashAlgoSha256, sizeEstimate))
                .BindAsync(success => success && signatureField.ContentDigest != null
                    ? Right<Fail, byte[]>(signatureField.ContentDigest)
                    : Left<Fail, byte[]>(Failed.ToPrepareSignature));
        }

        /// <summary>
        /// A null attribute set fails at once. When behaviour lacks a preliminary hash or an
        /// encrypted AES key, the content digest is sent to the device as the preliminary hash and
        /// the key is fetched. The updated behaviour is only held in the local parameter and used
        /// for the attributes below. If no key comes back, the earlier behaviour values stay.
        /// </summary>
        private static Either<Fail, Crypto.SignedAttributes> PrepareSignedAttributes(IDriver driver, Behaviour behaviour, byte[] contentDigest, string bioText)
        {
            
            var attrs = Crypto.SignedAttributes.Of(contentDigest);
            if (attrs == null)
            {
                return Failed.ToPrepareSignature;
            }

            if (behaviour.preliminaryHash == null || behaviour.encryptedAesKey == null)
            {
                driver.SetPreliminaryDocHash(contentDigest);
                driver.GetEncryptedAESKey().Do(
                    bioKey =>
                    {
                        behaviour = behaviour.SetPreliminaryHash(contentDigest)
                                             .SetEncryptedAesKey(bioKey)
                                             .SetBioTextCompressed(bioText);
                    });
            }
            // When behaviour already carried both values, its stored bio text is embedded, not the
            // bioText argument.
            attrs.AddBioTextZipped(behaviour.preliminaryHash, behaviour.encryptedAesKey, behaviour.bioTextCompressed);
            driver.MayAddVariousAttributesTo(attrs);

            return attrs;
        }

        /// <summary>
        /// The source is either the external image with a zero colour, or the device's transparent
        /// image at the field size scaled by qFactor.
        /// </summary>
        internal static Either<Fail, SKImage> PrepareSignatureImage(Driver driver, Behaviour behaviour, FieldPosition signField, SignatureInfo signatureInfo)
        {
            int qFactor = behaviour.imageQFactor;
            
            bool useInternalImageFromDevice = behaviour.externalSignatureImage == null;

            var eitherSignatureImage =
                !useInternalImageFromDevice
                    ? Optional(behaviour.externalSignatureImage).Map(x => (image: x, color: new SKColor(0))).ToEither<Fail>(Failed.ToGetSignatureImage)
                    : driver.GetTransparentSignatureImage(Scale(qFactor, signField.Width), Scale(qFactor, signField.Height));

            return eitherSignatureImage
                .Bind(t =>
                {
                    var image = t.Item1;

                    // Example: qFactor 2, field 200x100, image 400x100 gives a larger ratio of 1
                    // and a zoom of 2, so the image becomes 800x200.
                    double zoomToDefineImageSizeInPdf = qFactor * Math.Max(signField.Width / image.Width, signField.Height / image.Height);
                    var eitherZoomedImage = Resize(image, Scale(zoomToDefineImageSizeInPdf, image.Width), Scale(zoomToDefineImageSizeInPdf, image.Height));
                    // Only the device image is disposed; the external one stays with the behaviour
                    // that supplied it.
                    if (useInternalImageFromDevice) image.Dispose();
                    return eitherZoomedImage.Map(x => (image: x, color: t.Item2)).ToEither<Fail>(Failed.ToGetSignatureImage);
                    
                })
                .Bind(t =>
                {
                    var image = t.Item1;
                    var color = t.Item2;
                    // Without a stamp the resized image is returned unchanged.
                    if (behaviour.stampDesired)
                    {
                        
                        var textBuilder = behaviour.stampTextBuilder;
                        string signedByRegardsTo = Resources.SignedBy;
                        string signedByRegardsFrom = signatureInfo.Name;
                        string reasonForSigningRegardsTo = Resources.ReasonForSigning;
                        string reasonForSigningRegardsFrom = signatureInfo.Reason;
                        string locationRegardsTo = Resources.Location;
                        string locationRegardsFrom = signatureInfo.Location;
                        // Falls back to the current UTC time when the signature info has no time.
                        DateTime dateTime =
                                new DateTime(signatureInfo.GetTime()?.Ticks ?? DateTimeOffset.UtcNow.Ticks, DateTimeKind.Utc);
                        string text = textBuilder(
                            signedByRegardsTo, signedByRegardsFrom,
                            reasonForSigningRegardsTo, reasonForSigningRegardsFrom,
                            locationRegardsTo, locationRegardsFrom,
                            dateTime);

                        SKTypeface typeface = behaviour.stampTextTypeFace;
                        // A fresh typeface is built from the configured family, weight, width and
                        // slant.
                        SKTypeface typefaceZoomed = SKTypeface.FromFamilyName(typeface.FamilyName, typeface.FontWeight, typeface.FontWidth, typeface.FontSlant);
                        // The font size is scaled by the same qFactor as the image, so the text
                        // keeps its size relative to the signature.
                        int desiredTextSize = (int)(qFactor * behaviour.stampTextFont.Size);
                        
                        SKRect resizedSigRect = image.Info.Rect;
                        const double deviceMargin = 7d;
                        // The text takes the lower three quarters minus a 7-pixel margin, with
                        // each edge clamped to the image. For 800x200 that is left 7, top 57,
                        // right 793, bottom 193.
                        var resizedTextArea =
                            new SKRect(
                                ClampToWidth(deviceMargin, ref resizedSigRect),
                                ClampToHeight(resizedSigRect.Height / 4 + deviceMargin, ref resizedSigRect),
                                ClampToWidth(resizedSigRect.Width - deviceMargin, ref resizedSigRect),
                                ClampToHeight(resizedSigRect.Height - deviceMargin, ref resizedSigRect)
                                );
                        SKPaint paint = new SKPaint(typefaceZoomed.ToFont())
                        {
                            Color = behaviour.stampTextColor,
                            TextSize = desiredTextSize
                        };
            
                        var stamped = StampText(resizedSigRect, resizedTextArea,
                                text, paint, color, None, image, true);
                        // The unstamped image is disposed once stamping has produced its result.
                        image.Dispose();
                        return stamped.ToEither<Fail>(Failed.ToGetSignatureImage);
                    }

                    return image;
                });

            // Clamps a coordinate into 0 to the rectangle's width or height and converts it to
            // float.
            static float ClampToWidth(double x, ref SKRect r) => (float)Math.Min(r.Width, Math.Max(0d, x));
            static float ClampToHeight(double x, ref SKRect r) => (float)Math.Min(r.Height, Math.Max(0d, x));
        }

        /// <summary>
        /// A refused embed is logged and returned as Right false, not as a Fail, so callers see
        /// plain false.
        /// </summary>
        private static async Task<Either<Fail, bool>> SignDetached(SignatureField signatureField, SignedCms signedCms)
        {
            if (!await signatureField.SignDetachedAsync(signedCms).NoSync())
            {
                logger.Error("Could not add the detached signature to the document.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Timestamping runs only when useTSA is set; otherwise the CMS passes through unchanged.
        /// </summary>
        private static async Task<Either<Fail, SignedCms>> TimeStampOrNot(Behaviour behaviour, SignedCms signedCms)
        {
            return behaviour.useTSA
                    ? await TimeStamp(behaviour, signedCms).NoSync()
                    : signedCms;
        }

        /// <summary>
        /// A null result from the timestamper becomes a Left of ToTimeStamp.
        /// </summary>
        internal static async Task<Either<Fail, SignedCms>> TimeStamp(Behaviour behaviour, SignedCms signedCms)
        {
            return Optional(await TimeStamper.StampFirstSignerInfoAsync(signedCms, hashAlgoSha256, behaviour.addressTSA).NoSync())
                .ToEither<Fail>(Failed.ToTimeStamp);
        }

        /// <summary>
        /// The digest of the attributes goes first to the optional digestAction, then to the device
        /// as the final document hash with the swSign flag. The RSA signature is read in
        /// GetSignedCms only after that hash step succeeded.
        /// </summary>
        private static Either<Fail, SignedCms> SetFinalDocHashAndGetSignedCms(Driver driver, Behaviour behaviour, Crypto.SignedAttributes attrs)
        {

            var eitherDigest = CryptoAdapter.GetMessageDigest(attrs, hashAlgoSha256);
            eitherDigest = eitherDigest.Do(digest => behaviour.digestAction?.Invoke(digest));
            return eitherDigest
                .Bind(digest => driver.SetFinalDocumentHash(behaviour.swSign, digest))
                .Bind(_ => GetSignedCms(driver, behaviour.swSign, attrs));
        }

        /// <summary>
        /// The certificate choice depends on swSign. BuildSignedCms yields a function that takes
        /// the device's RSA signature and produces the final CMS.
        /// </summary>
        private static Either<Fail, SignedCms> GetSignedCms(IDriver driver, bool swSign, Crypto.SignedAttributes attrs) =>
            driver.GetSignerCertificate(swSign).Map(cert => CryptoAdapter.BuildSignedCms(cert, hashAlgoSha256, attrs))
                .Bind(func => driver.GetRSASignature().Bind(signature => func(signature)));

        /// <summary>
        /// Blocks until the driver reports a finish, a timeout, a button, or the behaviour reports
        /// a UI click. A sign start only sets a flag and does not wake the wait. If several events
        /// arrive, the last button or click sets buttonKind.
        /// </summary>
        internal static WaitResult WaitFor(Option<TimeSpan> timeout, Option<IDriver> driver, Option<Behaviour> behaviour)
        {
            var mre = new ManualResetEvent(false);
            bool signStarted = false;
            bool signFinished = false;
            bool signHasTimedOut = false;
            bool uiClickTriggered = false;
            Option<ButtonKind> buttonKind = None;

            EventHandler onSignStarted = (_, _) => signStarted = true;
            EventHandler onSignFinished = (_, _) =>
            {
                signFinished = true;
                mre.Set();
            };
            Action onSignHasTimedOut = () =>
            {
                signHasTimedOut = true;
                mre.Set();
            };
            EventHandler<ButtonEventArgs> onButtonEvent = (_, e) =>
            {
                buttonKind = e.ButtonKind;
                mre.Set();
            };
            UiClick onUiClick = e =>
            {
                buttonKind = e;
                uiClickTriggered = true;
                mre.Set();
            };

            driver.IfSome(x => x.SignStarted += onSignStarted);
            driver.IfSome(x => x.SignFinished += onSignFinished);
            // Only a concrete Driver, reached through AsDriver, offers the timeout event.
            driver.Bind(AsDriver).IfSome(x => x.SignHasTimedOut += onSignHasTimedOut);
            driver.IfSome(x => x.ButtonEvent += onButtonEvent);
            behaviour.IfSome(x => x.uiClick += onUiClick);

            // With a timeout this returns false when it expires; without one it waits with no
            // limit.
            bool waitResult = timeout.Match(mre.WaitOne, mre.WaitOne);

            // Every handler is removed again, so later waits do not see events meant for this one.
            driver.IfSome(x =>
            {
                x.SignFinished -= onSignFinished;
                x.ButtonEvent -= onButtonEvent;
                x.SignStarted -= onSignStarted;
            });
            driver.Bind(AsDriver).IfSome(x => x.SignHasTimedOut -= onSignHasTimedOut);
            behaviour.IfSome(x => x.uiClick -= onUiClick);

            return WaitResult.Of(signStarted, signFinished, signHasTimedOut, buttonKind, uiClickTriggered, waitResult);
        }
        /// <summary>
        /// Falls back to Behaviour.GetDefault when no behaviour is given.
        /// </summary>
        internal static Behaviour GetBehaviourOrDefault(Option<Behaviour> behaviour) => behaviour.Match(x => x, Behaviour.GetDefault);
        internal static SignatureInfo GetSignatureInfoOrDefault(Option<SignatureInfo> signatureInfo)
        {
            Func<SignatureInfo, SignatureInfo> Some = x => x;
            
            // Without signature info, placeholder name, reason, location and contact texts are
            // used with the current UTC time.
            return signatureInfo.Match(Some, new SignatureInfo(DateTimeOffset.UtcNow)
            {
                Name = "Name",
                Reason = "Reason",
                Location = "Location",
                ContactInfo = "Contact info"
            });
        }

        /// <summary>
        /// Truncates toward zero; for example, Scale(2, 150.7) gives 301.
        /// </summary>
        internal static int Scale(double q, double x) => (int) (q * x);
    }
}
