using System.Security.Cryptography.Pkcs;
using LanguageExt;
using Org.BouncyCastle.Cms;
using static LanguageExt.Prelude;

namespace Sig.Crypto
{
    /// <summary>
    /// A detached CMS signature with the digest of the content it signs.
    /// </summary>
    public class Signature : ISignature
    {
        public byte[] MessageDigest { get; }

        public SignedCms SignedCms { get; }

        private Signature(SignedCms signedCms, byte[] messageDigest)
        {
            SignedCms = signedCms;
            MessageDigest = messageDigest;
        }

        public static Signature Of(SignedCms signedCms, byte[] messageDigest)
            => new Signature(signedCms, messageDigest);

        /// <summary>
        /// Every signer must match the digest through its message-digest attribute and verify with
        /// its certificate from the CMS. A mismatch makes BouncyCastle throw, which counts as invalid.
        /// </summary>
        public bool IsValid
            => Try(() =>
            {
                var digestOid = SignedCms.SignerInfos[0].DigestAlgorithm.Value;
                var cms = new CmsSignedData(
                    new Dictionary<string, byte[]> { [digestOid] = MessageDigest },
                    SignedCms.Encode());
                var certificates = cms.GetCertificates();
                return cms.GetSignerInfos().GetSigners().All(signer =>
                    certificates.EnumerateMatches(signer.SignerID).Any(signer.Verify));
            }).IfFail(false);

        public bool IsTrusted
            => Certificates.Verify(SignedCms.SignerInfos[0].Certificate, SignedCms.Certificates);
    }
}
