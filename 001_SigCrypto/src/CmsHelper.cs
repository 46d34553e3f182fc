using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using LanguageExt;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using static LanguageExt.Prelude;
using ContentInfo = Org.BouncyCastle.Asn1.Cms.ContentInfo;
using SignedData = Org.BouncyCastle.Asn1.Cms.SignedData;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;

namespace Sig.Crypto
{
    /// <summary>
    /// Converts between the BouncyCastle SignedData and the .NET SignedCms of a detached signature.
    /// </summary>
    public static class CmsHelper
    {
        /// <summary>
        /// Returns null when the hash algorithm has no signature algorithm.
        /// </summary>
        public static SignedCms Build(X509Certificate2 signerCert, HashAlgorithmName hashAlgorithmName,
            SignedAttributes signedAttributes, byte[] signature)
        {
            var bouncyCert = BouncyHelper.ToBouncyCert(signerCert);
            var signerInfo = SignerInfoBuilder.MaybeBuild(bouncyCert, hashAlgorithmName, signedAttributes, signature);
            if (signerInfo == null) return null;

            return ToSignedCms(SignedDataBuilder.Build(bouncyCert, signerInfo));
        }

        public static Option<SignerInfo> GetFirstSignerInfo(SignedCms signedCms)
            => ToSignedData(signedCms).SignerInfos.ToArray()
                .HeadOrNone()
                .Map(SignerInfo.GetInstance);

        public static SignedData ToSignedData(SignedCms signedCms)
            => SignedData.GetInstance(ContentInfo.GetInstance(Asn1Object.FromByteArray(signedCms.Encode())).Content);

        public static SignedCms ToSignedCms(SignedData signedData)
            => DecodeSignedCms(new ContentInfo(CmsObjectIdentifiers.SignedData, signedData).GetDerEncoded());

        /// <summary>
        /// The content is not part of the CMS; only the signed attributes carry its digest.
        /// </summary>
        public static SignedCms DecodeSignedCms(byte[] encoded)
        {
            var signedCms = new SignedCms(new System.Security.Cryptography.Pkcs.ContentInfo(new byte[0]), true);
            signedCms.Decode(encoded);
            return signedCms;
        }
    }
}
