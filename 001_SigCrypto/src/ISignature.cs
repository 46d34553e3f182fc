/*
 * Exposes a signature's message digest, its SignedCms, and flags for validity and trust.
 */
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using static Sig.Crypto.BouncyHelper;

namespace Sig.Crypto
{
    public interface ISignature
    {
        byte[] MessageDigest { get; }

        SignedCms SignedCms { get; }

        bool IsValid { get; }

        bool IsTrusted { get; }
    }
}
