using System.Security.Cryptography;

namespace Sig.Crypto
{
    public static class HashAlgorithmNameToOid
    {
        /// <summary>
        /// The dotted NIST OID of a SHA-2 algorithm; null for any other name.
        /// </summary>
        public static string Convert(HashAlgorithmName hashAlgorithmName)
        {
            if (HashAlgorithmName.SHA256 == hashAlgorithmName) return "2.16.840.1.101.3.4.2.1";
            if (HashAlgorithmName.SHA384 == hashAlgorithmName) return "2.16.840.1.101.3.4.2.2";
            if (HashAlgorithmName.SHA512 == hashAlgorithmName) return "2.16.840.1.101.3.4.2.3";

            return null;
        }
    }
}
