/*
 * Converts a .NET X509Certificate2 into its BouncyCastle form through DotNetUtilities, for the
 * attribute helpers.
 */
using Org.BouncyCastle.Security;

namespace Sig.Crypto
{
    class BouncyHelper
    {
        internal static Org.BouncyCastle.X509.X509Certificate ToBouncyCert(System.Security.Cryptography.X509Certificates.X509Certificate2 signerCert)
        {
            return DotNetUtilities.FromX509Certificate(signerCert);
        }
    }
}
