/*
 * Runs pen-signature signing of a loaded PDF. A device driver captures the handwriting, and the
 * captured image, optionally stamped with text, is placed in a signature field. A detached CMS
 * signature is then built over signed attributes that carry the biometric text, and it is embedded
 * in the field. SignAsync starts a capture and waits for driver events, then hands over to
 * FinishSigningAsync. That method runs a chain of Either steps in which the first Fail skips the
 * remaining steps and is logged as false. SigningFactory builds the signing object from a driver
 * and either PDF bytes or a ready client.
 */
using Sig.Crypto;
using Sig.DeviceAPI;
using Sig.PdfClient;
using Sig.SignAPI.Stamp;
using LanguageExt;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static LanguageExt.Prelude;
using NLog;
using Sig.SignAPI.Translation;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using static Sig.SignAPI.Failed;

namespace Sig.SignAPI
{
	internal class Signing : DocViewing, ISigning
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();
		private static HashAlgorithmName hashAlgoSha256 => HashAlgorithmName.SHA256;
		/// <summary>
		/// Disposes only the PDF client; the driver is left to its owner.
		/// </summary>
		public void Dispose() => Client?.Dispose();
		internal Signing(IDriver driver, IClient client) { Driver = driver; Client = client; }

		public override IDriver Driver { get; internal set; }
		public override IClient Client { get; internal set; }

		public virtual async Task<bool> SignAsync(string signFieldName, FieldPosition signFieldPosition, SignatureInfo signatureInfo = null, Behaviour behaviour = null)
		{
			cancelAction?.Invoke();
			DriverAdapter.StartStandardSign(Driver);
			// The first flag is true only when the driver's sign-finished event ended the wait; it
			// is false when a button event ended it.
			var (wasCancelled, buttonKind) = await WaitFor().NoSync();
			if (wasCancelled)
			{
				DriverAdapter.StopCapture(Driver);
			}
			else
			{
				// A CANCEL button restarts the whole capture by recursing, so each cancel press
				// adds one level. Any other button, or no button at all, ends signing with false.
				return buttonKind is ButtonKind.CANCEL
					&& await SignAsync(signFieldName, signFieldPosition, signatureInfo, behaviour).NoSync();
			}
			return await FinishSigningAsync(signFieldName, signFieldPosition, Optional(signatureInfo), Optional(behaviour)).NoSync();
		}
		protected async Task<bool> FinishSigningAsync(string signFieldName, FieldPosition signField, Option<SignatureInfo> signatureInfo, Option<Behaviour> behaviour) =>
			await FinishSigningAsync(Driver, Client, signFieldName, signField, signatureInfo, behaviour).NoSync();
		internal static async Task<bool> FinishSigningAsync(IDriver driver, IClient client, string signFieldName, FieldPosition signField, Option<SignatureInfo> signatureInfo, Option<Behaviour> behaviour) =>
			LogReturn(await ClientAdapter
				.GetOrAddSignatureField(client, signFieldName, signField)
				.BindAsync(signatureField => EitherFinishSigningAsync(driver, client, signatureField, signatureInfo, behaviour))
				.NoSync()
			);
		internal static async Task<bool> FinishSigningAsync(IDriver driver, IClient client, SignatureField signatureField, Option<SignatureInfo> signatureInfo, Option<Behaviour> behaviour) =>
			LogReturn(
				await EitherFinishSigningAsync(driver, client, signatureField, signatureInfo, behaviour)
				.NoSync()
			);
		/// <summary>
		/// Turns the Either into a plain bool: a Right passes its value through, and a Fail is
		/// logged and becomes false.
		/// </summary>
		private static bool LogReturn(Either<Fail,bool> result) => result.Match(x => x, fail => { logger.Error(fail.Message); return false; });
		internal static async Task<Either<Fail, bool>> EitherFinishSigningAsync(IDriver driver, IClient client, SignatureField signatureField, Option<SignatureInfo> signatureInfo, Option<Behaviour> behaviour)
		{
			// The steps must run in this order. Preparing the field yields the content digest,
			// which goes into the signed attributes. The hash of those attributes is sent to the
			// driver before the certificate and RSA signature are read back. A missing behaviour
			// falls back to Behaviour.GetDefault at each step, and missing info falls back to
			// placeholder texts timed now.
			return await Right<Fail, SignatureField>(signatureField)
					.BindAsync(signatureField =>
						PrepareSignatureAndSignedAttributes(driver, client, behaviour.Match(x => x, Behaviour.GetDefault), signatureField.Position, signatureField, signatureInfo.Match(x => x, new SignatureInfo(DateTimeOffset.UtcNow) { Name = "Name", Reason = "Reason", Location = "Location", ContactInfo = "Contact info" }))
						.BindAsync(attrs => SetFinalDocHashAndGetSignedCms(behaviour.Match(x => x, Behaviour.GetDefault), attrs, driver))
						.BindAsync(signedCms => TimeStampOrNot(behaviour.Match(x => x, Behaviour.GetDefault), signedCms))
						.BindAsync(signedCms => SignDetached(signatureField, signedCms))
					)
					.NoSync();
		}
		private static async Task<Either<Fail, SignedAttributes>> PrepareSignatureAndSignedAttributes(IDriver driver, IClient client, Behaviour behaviour, FieldPosition signField, SignatureField signatureField, SignatureInfo signatureInfo)
		{
			Either<Fail, string> eitherBioText = DriverAdapter.GetTextualBioData(driver);
			// The bio text is used twice: its length sizes the CMS reservation, and its content is
			// later added to the signed attributes.
			return await eitherBioText
				.Map(EstimateCMSSize)
				.BindAsync(sizeEstimate => PrepareSignature(driver, client, behaviour, signField, signatureField, signatureInfo, sizeEstimate))
				.BindAsync(contentDigest => eitherBioText.Bind(text => PrepareSignedAttributes(driver, contentDigest: contentDigest, bioText: text)))
				.NoSync();
		}
		private static async Task<Either<Fail, byte[]>> PrepareSignature(
			IDriver driver, IClient client, Behaviour behaviour, FieldPosition signField, SignatureField signatureField, SignatureInfo signatureInfo, int sizeEstimate) =>
			// this Do is a workaround to stop driver from failing after a while
			await PrepareSignatureImage(driver, behaviour, signField, signatureInfo)
			.Do(_ => License.CheckAndPassTo(driver))
			.MapAsync(signatureImage => signatureField.PrepareSignatureAsync(signatureInfo, signatureImage, hashAlgoSha256, sizeEstimate))
			.BindAsync(success => success && signatureField.ContentDigest is not null ? (Either<Fail, byte[]>)signatureField.ContentDigest : Failed.ToPrepareSignature)
			.NoSync();
		private static Either<Fail, Bitmap> PrepareSignatureImage(IDriver driver, Behaviour behaviour, FieldPosition signField, SignatureInfo signatureInfo) =>
			DriverAdapter.GetTransparentSignatureImage(driver, sigCaptureWidthInMM: (int)(8d * signField.Width), sigCaptureHeightInMM: (int)(8d * signField.Height))
			.Map(transparentSignatureImageAndBackgroundColor => {
				var (transparentSignatureImage, backgroundColor) = transparentSignatureImageAndBackgroundColor;
				// SigCrypto is quite slow computationally, hence we work with a low resolution
				double bigger = 8d * Math.Max(signField.Width / (double)transparentSignatureImage.Width, signField.Height / (double)transparentSignatureImage.Height);
				var signatureImage = new Bitmap(
					transparentSignatureImage,
					width: (int)(bigger * transparentSignatureImage.Width),
					height: (int)(bigger * transparentSignatureImage.Height)
				);
				// The scaled copy replaces the original capture, which is disposed here.
				transparentSignatureImage.Dispose();
				if (behaviour.stampDesired)
				{
					string signatureText =
						behaviour.stampTextBuilder(
							Resources.SignedBy, signatureInfo.Name,
							Resources.ReasonForSigning, signatureInfo.Reason,
							Resources.Location, signatureInfo.Location,
							timestamp: (signatureInfo.GetTime() ?? DateTimeOffset.UtcNow).UtcDateTime
						);
					// The font size is multiplied by the same factor of 8 as the image, so the
					// text keeps its size relative to the field.
					var font = behaviour.stampTextFont; var scaledFont = new Font(font.FontFamily, (float)(font.Size * 8f), font.Style, font.Unit);
					signatureImage = Stamper.StampText(signatureImage, signatureText, scaledFont, behaviour.stampTextBrush, backgroundColor);
				}
				return signatureImage;
			});
		private static async Task<Either<Fail, bool>> SignDetached(SignatureField signatureField, SignedCms signedCms)
		{
			// A failed embedding is logged here and returned as Right(false) rather than as a
			// Fail, so LogReturn logs nothing more.
			if (!await signatureField.SignDetachedAsync(signedCms).NoSync())
			{
				logger.Error("Could not add the detached signature to the document.");
				return false;
			}
			return true;
		}
		static Either<Fail, SignedCms> TimeStampOrNot(Behaviour behaviour, SignedCms signedCms) =>
			!behaviour.useTSA ? (Either<Fail, SignedCms>)signedCms : TimeStamper.StampFirstSignerInfo(signedCms, hashAlgoSha256, behaviour.addressTSA) is SignedCms tsSignedCms ? (Either<Fail, SignedCms>)tsSignedCms : Failed.ToTimeStamp;

		static Either<Fail, SignedCms> SetFinalDocHashAndGetSignedCms(Behaviour behaviour, SignedAttributes attrs, IDriver driver) => SetFinalDocHashAndGetSignedCms(driver, behaviour, attrs);

		Either<Fail, SignedCms> SetFinalDocHashAndGetSignedCms(Behaviour behaviour, SignedAttributes attrs) => SetFinalDocHashAndGetSignedCms(Driver, behaviour, attrs);

		/// <summary>
		/// Hashes the signed attributes with SHA-256, shows the digest to the optional
		/// digestAction, and sends it to the driver as the final document hash. Only after that
		/// does it build the CMS.
		/// </summary>
		static Either<Fail, SignedCms> SetFinalDocHashAndGetSignedCms(IDriver driver, Behaviour behaviour, SignedAttributes attrs) =>
			CryptoAdapter.GetMessageDigest(attrs, hashAlgoSha256)
			.Do(digest => behaviour.digestAction?.Invoke(digest))
			.Bind(digest => DriverAdapter.SetFinalDocumentHash(driver, behaviour.swSign, digest))
			.Bind(_ => GetSignedCms(driver, behaviour.swSign, attrs));

		/// <summary>
		/// The certificate is read first to build a function that still waits for a signature. The
		/// RSA signature is then fetched from the driver and passed to that function to complete
		/// the CMS.
		/// </summary>
		private static Either<Fail, SignedCms> GetSignedCms(IDriver driver, bool swSign, SignedAttributes attrs) =>
			DriverAdapter.GetSignerCertificate(driver, swSign)
			.Map((X509Certificate2 cert) => CryptoAdapter.BuildSignedCms(cert, hashAlgoSha256, attrs))
			.Bind(func => DriverAdapter.GetRSASignature(driver).Bind(signature => func.Invoke(signature)));
		/// <summary>
		/// Base reserve of 12800 plus one unit per bio character; a 3000-character bio text gives
		/// 15800.
		/// </summary>
		private static int EstimateCMSSize(string bioText) => 12800 + bioText.Length;
		private static Either<Fail, SignedAttributes> PrepareSignedAttributes(IDriver driver, byte[] contentDigest, string bioText)
		{
			var attrs = SignedAttributes.Of(contentDigest);
			if (attrs is null)
			{
				return ToPrepareSignature;
			}
			// The Either from this chain is not inspected. If setting the preliminary hash or
			// fetching the bio key fails, the attributes are still returned, only without the bio
			// text.
			DriverAdapter.SetPreliminaryDocHash(driver, contentDigest)
			.Bind(_ => DriverAdapter.GetBioKey(driver))
			.Do(bioKey => attrs.AddBioText(bioKey, bioText));
			// The driver may add further attributes before the set is returned for hashing.
			DriverAdapter.MayAddVariousAttributesTo(driver, attrs);
			return attrs;
		}
		// this looks uglier and is slower than a wait -> join, but Wait with cancelation token should catch cancel on a
		// library level, not only would it stop the token, but also the following attempts for a standard sign to start.
		protected Task<(bool spinning, ButtonKind? kind)> WaitFor() => WaitFor(Driver);
		/// <summary>
		/// Runs the wait as a task so the caller can await it. With no driver, it returns (false,
		/// null) at once, which makes SignAsync return false.
		/// </summary>
		internal static Task<(bool spinning, ButtonKind? kind)> WaitFor(IDriver driver) =>
		Task.Factory.StartNew(() =>
		{
			if (driver is null)
			{
				logger.Error("Skipping the spinning due to absent driver object.");
				return (false, null);
			}
			var flag = false;
			var signFinished = false;
			// Either event sets the shared flag that ends the spin. Only SignFinished marks the
			// sign as finished, and only ButtonEvent records which button was pressed.
			EventHandler driver_SignFinished = (sender, e) => { signFinished = true; Volatile.Write(ref flag, true); };
			driver.SignFinished += driver_SignFinished;
			ButtonKind? buttonKind = null;
			EventHandler<ButtonEventArgs> driver_ButtonEvent = (sender, e) => { buttonKind = e.ButtonKind; flag = true; };
			driver.ButtonEvent += driver_ButtonEvent;
			// There is no timeout, so the spin lasts until one of the two events fires.
			SpinWait.SpinUntil(() => Volatile.Read(ref flag));
			// Unsubscribing both handlers keeps later captures from writing into this wait's
			// locals.
			driver.SignFinished -= driver_SignFinished;
			driver.ButtonEvent -= driver_ButtonEvent;
			return (signFinished, buttonKind);
		});
	}

	public class SigningFactory
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();
#nullable enable
		/// <summary>
		/// Returns null when the driver is null, the default PDF client cannot be built, or the
		/// document fails to load. Otherwise it returns a DocSigning over the loaded client.
		/// </summary>
		public static async Task<ISigning?> StartAsync(IDriver driver, byte[] document)
		{
			if (driver is null) { logger.Error("This was a null driver."); return null; }
			var client = await ClientFactory.BuildDefaultAsync().NoSync();
			if (client is null) { logger.Error("PDF client could not be initialized."); return null; }
			if (!await client.LoadPdfAsync(document)) { return null; }
			return new DocSigning(driver, client);
		}
		/// <summary>
		/// Wraps an existing client without loading any document into it.
		/// </summary>
		public static ISigning Start(IDriver driver, IClient client) => new DocSigning(driver, client);
#nullable restore
	}
}
