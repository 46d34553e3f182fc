using System.Security.Cryptography;

namespace Sig.Crypto
{
    internal static class Digester
    {
        /// <summary>
        /// Returns null for a name that has no SHA-2 algorithm.
        /// </summary>
        internal static HashAlgorithm Get(HashAlgorithmName hashAlgorithmName)
        {
            if (HashAlgorithmName.SHA256 == hashAlgorithmName) return SHA256.Create();
            if (HashAlgorithmName.SHA384 == hashAlgorithmName) return SHA384.Create();
            if (HashAlgorithmName.SHA512 == hashAlgorithmName) return SHA512.Create();

            return null;
        }
    }
}
