/*
 * Maps algorithms to ASN.1 identifiers for the CMS code: the PKCS#7 data content type, RSA
 * signature identifiers for SHA-256, SHA-384 and SHA-512, and digest identifiers obtained through
 * HashAlgorithmNameToOid.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using System.Security.Cryptography;

namespace Sig.Crypto
{
    internal static class BouncyOidList
    {
        internal static AlgorithmIdentifier ToBouncyAlgoId(string oid)
        {
            // Builds the identifier from the OID alone, with no algorithm parameters field.
            return new AlgorithmIdentifier(new DerObjectIdentifier(oid));
        }

        internal static DerObjectIdentifier Pkcs7IdData()
        {
            return new DerObjectIdentifier("1.2.840.113549.1.7.1");
        }

        internal static AlgorithmIdentifier SignAlgoIdSha256Rsa()
        {
            return ToBouncyAlgoId("1.2.840.113549.1.1.11");
        }

        private static AlgorithmIdentifier SignAlgoIdSha384Rsa()
        {
            /*
             *  1.2.840.113549.1.1.12 sha384WithRSAEncryption
             */
            return ToBouncyAlgoId("1.2.840.113549.1.1.12");
        }

        private static AlgorithmIdentifier SignAlgoIdSha512Rsa()
        {
            /*
             * 1.2.840.113549.1.1.13 sha512WithRSAEncryption
             */
            return ToBouncyAlgoId("1.2.840.113549.1.1.13");
        }

        /// <summary>
        /// Compares the name against the three supported names in turn. Any other hash name, such
        /// as SHA1 or MD5, returns null, so callers must check for null.
        /// </summary>
        internal static AlgorithmIdentifier ToSignAlgoId(HashAlgorithmName hashAlgorithmName)
        {
            if (HashAlgorithmName.SHA256 == hashAlgorithmName)
            {
                return SignAlgoIdSha256Rsa();
            }
            if (HashAlgorithmName.SHA384 == hashAlgorithmName)
            {
                return SignAlgoIdSha384Rsa();
            }
            if (HashAlgorithmName.SHA512 == hashAlgorithmName)
            {
                return SignAlgoIdSha512Rsa();
            }

            return null;
        }

        /// <summary>
        /// Returns null when HashAlgorithmNameToOid has no OID for the name; otherwise builds a
        /// parameterless AlgorithmIdentifier from that OID.
        /// </summary>
        internal static AlgorithmIdentifier ToDigestAlgoId(HashAlgorithmName hashAlgorithmName)
        {
            string oid = HashAlgorithmNameToOid.Convert(hashAlgorithmName);
            if (oid == null)
            {
                return null;
            }

            return ToBouncyAlgoId(oid);
        }
    }
}
