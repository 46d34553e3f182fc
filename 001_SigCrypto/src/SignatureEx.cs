/*
 * Checks a CMS signer's signed attributes against an expected message digest.
 * CheckSignedAttributeMessageDigest gets the signer's signed attributes, picks out the
 * message-digest values and requires every one of them to equal the given bytes. Both
 * HasSignedAttributes overloads count a signer as having signed attributes only when its
 * collection is non-empty.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Collections.Generic;

namespace Sig.Crypto
{
    internal static class SignatureEx
    {
        /// <summary>
        /// Returns false when there are no signed attributes and also when no message-digest
        /// attribute is present, so a caller cannot tell either case from a digest mismatch.
        /// </summary>
        internal static bool CheckSignedAttributeMessageDigest(this SignerInfo signer, byte[] messageDigest)
        {
            if (!signer.HasSignedAttributes())
            {
                // No signed attributes. This is allowed for PKCS#7,
                // if the content type is not 1.2.840.113549.1.7.1 (id-data).
                return false;
            }

            var signedAttributes = signer.GetSignedAttributes();
            var messageDigests = signedAttributes.GetMessageDigests();

            return messageDigests.SequenceEqual(messageDigest);
        }

        /// <summary>
        /// Any() makes an empty sequence fail. Otherwise All() needs each digest to match byte for
        /// byte, so with two digests where only one equals the input the result is false.
        /// </summary>
        internal static bool SequenceEqual(this IEnumerable<Pkcs9MessageDigest> digests, byte[] equalDigest)
            => digests.Any() && digests.All(digest => digest.MessageDigest.SequenceEqual(equalDigest)); // compare individually, that they are if particular exact value

        internal static bool HasSignedAttributes(this SignerInfo signer) => 0 < signer.SignedAttributes.Count;

        internal static IEnumerable<CryptographicAttributeObject> GetSignedAttributes(this SignerInfo signerInfo)
            => signerInfo.SignedAttributes.Cast<CryptographicAttributeObject>();

        /// <summary>
        /// Keeps attributes with the PKCS #9 message-digest OID, flattens all of their values, and
        /// drops any value not decoded as Pkcs9MessageDigest.
        /// </summary>
        internal static IEnumerable<Pkcs9MessageDigest> GetMessageDigests(this IEnumerable<CryptographicAttributeObject> signedAttributes)
        {
            return signedAttributes.Where(attribute => attribute.Oid.Value.Equals("1.2.840.113549.1.9.4"))
                    .SelectMany(cryptAttributeObj => cryptAttributeObj.Values.Cast<AsnEncodedData>())
                    .Where(attribute => attribute is Pkcs9MessageDigest)
                    .Cast<Pkcs9MessageDigest>();
        }

        internal static bool HasSignedAttributes(this SignedCms signedCms)
        {
            var e = signedCms.SignerInfos.GetEnumerator();
            while (e.MoveNext())
            {
                if (HasSignedAttributes(e.Current)) return true;
            }
            return false;
        }

    }
}
