/*
 * Turns the Sig.Crypto CMS helpers into Either results. One result is a message digest read from
 * signed attributes; the other is a SignedCms built once the signature bytes are known. A null
 * from a helper becomes a specific Fail.
 */
using System;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using LanguageExt;
using Sig.Crypto;
using static Sig.Crypto.CmsHelper;
using static LanguageExt.Prelude;

namespace Sig.SignAPI
{
    internal static class CryptoAdapter
    {
        internal static Either<Fail, byte[]> GetMessageDigest(SignedAttributes signedAttributes,
            HashAlgorithmName hashAlgo)
        {
            var messageDigest = signedAttributes.GetMessageDigest(hashAlgo);

            // Each branch is target-typed to the Either: the Fail goes to the left and the digest
            // bytes to the right.
            return messageDigest == null
                ? Failed.ToGetMessageDigest
                : messageDigest;
        }

        /// <summary>
        /// Fixes the certificate, hash algorithm and attributes now and returns a function that
        /// takes the signature later, so the CMS can be built once the signature exists. A null CMS
        /// maps to PrepareSignedCms.
        /// </summary>
        internal static Func<byte[], Either<Fail, SignedCms>> BuildSignedCms(X509Certificate2 cert,
            HashAlgorithmName hashAlgo, SignedAttributes attrs)
        {
            return signature =>
            {
                var cms = BuildSignedCms(cert, hashAlgo)(attrs, signature);
                return cms == null ? Failed.PrepareSignedCms : cms;
            };
        }

        private static Func<X509Certificate2, HashAlgorithmName, SignedAttributes, byte[], SignedCms> BuildSignedCms()
        {
            return (cert, hashAlgorithmName, signedAttributes, signature) =>
                Build(cert, hashAlgorithmName, signedAttributes, signature);
        }

        /// <summary>
        /// Partially applies the four-argument builder, which forwards everything to
        /// CmsHelper.Build.
        /// </summary>
        private static Func<SignedAttributes, byte[], SignedCms> BuildSignedCms(X509Certificate2 cert,
            HashAlgorithmName hashAlgo)
        {
            return (signedAttributes, signature) => BuildSignedCms()(cert, hashAlgo, signedAttributes, signature);
        }
    }
}
