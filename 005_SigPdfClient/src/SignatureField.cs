/*
 * Drives a two-step signing flow through the field's client. PrepareSignatureAsync stores the
 * signer info, optional appearance image, size and digest algorithm identifier on this object,
 * passes the field to the client, and keeps the returned content digest. The caller then builds a
 * SignedCms and hands it to SignDetachedAsync, which stores it and passes the field to the client
 * again. Preparation therefore has to come first.
 */
using LanguageExt;
using Sig.Crypto;
using SkiaSharp;
using SkiaSharp.Views.Desktop;
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Threading.Tasks;
using static LanguageExt.Prelude;

namespace Sig.PdfClient
{
    public class SignatureField : Field
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        // Communication with signature algo close to server.
        internal SignatureInfo signatureInfo = new SignatureInfo();
        internal SKImage? signatureImage;
        internal string digestAlgoId = null!;

        // Between prepare and sign

        internal int size;
        internal SignedCms? signedCms;
        public byte[] ContentDigest { get; private set; } = null!;

        internal SignatureField(Client client) : base(client)
        {
            FieldType = "Sig";
        }

        public SignatureInfo? SignatureInfo => signatureInfo;

        private async Task<bool> PrepareSignatureAsync(SignatureInfo signatureInfo,
            SKImage? signatureImage,
            HashAlgorithmName hashAlgorithmName, int size)
        {
            if (client == null)
                return false;
            this.signatureInfo = signatureInfo;
            this.signatureImage = signatureImage;
            this.size = size;
            // Converts the hash algorithm name to an identifier string. A null result stops
            // preparation with false before any service call.
            digestAlgoId = HashAlgorithmNameToOid.Convert(hashAlgorithmName);
            if (digestAlgoId == null)
                return false;
            ContentDigest = await client.PrepareSignatureAsync(this).NoSync();
            if (ContentDigest == null)
            {
                logger.Error("Resulting contentDigest was null.");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Decodes the encoded image bytes. When they don't decode, Optional gives None and the
        /// result is false with no service call.
        /// </summary>
        public Task<bool> PrepareSignatureAsync(SignatureInfo signatureInfo, byte[]? signatureImage,
            HashAlgorithmName hashAlgorithmName, int size)
            => Optional(SKImage.FromEncodedData(signatureImage))
                .MapAsync(x => PrepareSignatureAsync(signatureInfo, x, hashAlgorithmName, size))
                .IfNone(false);

        public Task<bool> PrepareSignatureAsync(SignatureInfo signatureInfo,
            System.Drawing.Bitmap? signatureImage,
            HashAlgorithmName hashAlgorithmName, int size)
            => PrepareSignatureAsync(signatureInfo, signatureImage.ToSKImage(),
                hashAlgorithmName, size);

        public async Task<bool> SignDetachedAsync(SignedCms signedCms)
        {
            if (client == null)
                return false;
            this.signedCms = signedCms;
            return await client.SignDetachedAsync(this).NoSync();
        }

        /// <summary>
        /// Yields null when there is no client, rather than calling the service.
        /// </summary>
        public async Task<ISignature?> GetSignatureAsync()
        {
            return client == null ? null : await client.GetSignatureAsync(this).NoSync();
        }
    }
}
