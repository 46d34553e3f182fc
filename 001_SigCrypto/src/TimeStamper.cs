/*
 * Adds a signature time-stamp to the first signer of a CMS signed message. The signer's signature
 * value is hashed, a token for that hash is fetched through TsaClient, and the token is stored as
 * an unsigned attribute on a rebuilt signer info. The enclosing SignedData is then rebuilt around
 * that signer. The public SignedCms overloads convert to and from the BouncyCastle structures
 * through CmsHelper. When the hash algorithm is unknown or no response is obtained, Stamp returns
 * null and every caller above it passes that null on.
 */
using System;
using System.Security.Cryptography;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.Utilities;
using Org.BouncyCastle.Asn1.Tsp;

using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto.Parameters;

using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Math;
using System.Net.Http;
using SignedData = Org.BouncyCastle.Asn1.Cms.SignedData;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;

namespace Sig.Crypto
{
    public class TimeStamper
    {
        /// <summary>
        /// Time Stamping according to RFC 4998: http://tools.ietf.org/html/rfc4998
        /// </summary>
        /// <param name="firstSignerInfo">Attributes in RFC 5652 CMS</param>
        /// <param name="digestAlgo">Hash algorithm for Attributes</param>
        internal static SignerInfo Stamp(SignerInfo firstSignerInfo, HashAlgorithmName digestAlgo, string TSA_address = null)
        {
            var unsignedAttributes = firstSignerInfo.UnauthenticatedAttributes;

            // time-stamped data
            HashAlgorithm digestAlgorithm = Digester.Get(digestAlgo);
            // no matching hashing algorithm
            if (digestAlgorithm == null) return null;

            // The token covers the signature bytes, not the signed content. The signature octets
            // are hashed with the chosen algorithm, and that hash is what the authority stamps.
            var dataToBeTimestamped = digestAlgorithm.ComputeHash(firstSignerInfo.EncryptedDigest.GetOctets());

            // Obtain time-stamp token
            if (TSA_address == null) TSA_address = "http://tsa.example:88/tsa/";

            // The constructor blocks until the HTTP exchange ends. On any failure it leaves
            // TimeStampResponse null and keeps the exception only in an internal field, so here a
            // failed request shows up only as a null return.
            TsaClient tsc = new TsaClient(
                requestUri: TSA_address,
                hashAlgorithmName: digestAlgo,
                digest: dataToBeTimestamped);

            if (tsc.TimeStampResponse == null) return null;

            var tspResponse = tsc.TimeStampResponse;

            var timeStampToken = tspResponse.TimeStampToken;

            // create an ASN sequence for the unauthenticated attribute as follows:
            //  SEQUENCE {
            //      OID    <== 1.2.840.113549.1.9.16.2.14 (id-aa-timeStampToken) 
            //      SET OF 
            //      { 
            //          TimeStamp token 
            //       }
            //  }
            DerSet set = new DerSet(Asn1Object.FromByteArray(timeStampToken.GetEncoded()));

            // The attribute uses the signature time-stamp token identifier. Its value set holds
            // the token as a single element, re-parsed from its DER encoding.
            Org.BouncyCastle.Asn1.Cms.Attribute signatureTimestampAttribute = new Org.BouncyCastle.Asn1.Cms.Attribute
                (
                    PkcsObjectIdentifiers.IdAASignatureTimeStampToken,
                    set
                );

            // create unauthenticated attribute array and add the unauthenticated attribute
            Asn1EncodableVector unsignedAtts = new Asn1EncodableVector(signatureTimestampAttribute);

            // add previous unauthenticated attributes
            if (unsignedAttributes != null) unsignedAtts.Add(unsignedAttributes.ToArray());

            // Unsigned attributes lie outside what the signature covers, so adding the token here
            // leaves the existing signature valid. Earlier unsigned attributes are kept alongside
            // the new one.
            Asn1Set unsignedAttributes2 = new DerSet(unsignedAtts);

            // Every field except the unsigned attributes is copied from the original signer, so
            // the signed attributes and the signature stay exactly as they were.
            var secondSignerInfo = new SignerInfo(
                firstSignerInfo.SignerID, // sid
                firstSignerInfo.DigestAlgorithm, // digestAlgorithm
                firstSignerInfo.AuthenticatedAttributes, // signedAttrs
                firstSignerInfo.DigestEncryptionAlgorithm, // signatureAlgorithm
                firstSignerInfo.EncryptedDigest, // signature
                unsignedAttributes2 // unSignedAttrs
                );

            return secondSignerInfo;
        }

        internal static SignedData StampFirstSignerInfo(SignedData signedData, HashAlgorithmName digestAlgo, string TSA_address = null)
        {
            // Only the signer at index 0 is stamped. A SignedData with no signer infos makes this
            // index throw.
            var firstSignerInfo = SignerInfo.GetInstance(signedData.SignerInfos.ToArray()[0]);

            var newSignerInfo = Stamp(firstSignerInfo, digestAlgo, TSA_address);
            if (newSignerInfo == null) return null;               

            // The signer array is copied from the original set and then slot 0 is replaced, so
            // other signers are untouched. Digest algorithms, content, certificates and CRLs are
            // passed through unchanged.
            var signerInfos = signedData.SignerInfos.ToArray();
            signerInfos[0] = newSignerInfo;

            var signedData2 = new SignedData(signedData.DigestAlgorithms,
                signedData.EncapContentInfo,
                signedData.Certificates,
                signedData.CRLs,
                new DerSet(signerInfos));

            return signedData2;
        }

        /// <summary>
        /// Task.Run moves the blocking HTTP call off the caller's thread. The result is null under
        /// the same conditions as the synchronous overload.
        /// </summary>
        public static Task<System.Security.Cryptography.Pkcs.SignedCms> StampFirstSignerInfoAsync(System.Security.Cryptography.Pkcs.SignedCms cmsSignedData, HashAlgorithmName digestAlgo, string TSA_address = null)
            => Task.Run(() => StampFirstSignerInfo(cmsSignedData, digestAlgo, TSA_address));

        public static System.Security.Cryptography.Pkcs.SignedCms StampFirstSignerInfo(System.Security.Cryptography.Pkcs.SignedCms cmsSignedData, HashAlgorithmName digestAlgo, string TSA_address = null)
        {

            var signedData = CmsHelper.ToSignedData(cmsSignedData);

            var signedData2 = StampFirstSignerInfo(signedData, digestAlgo, TSA_address);
            if (signedData2 == null) return null;

            return CmsHelper.ToSignedCms(signedData2);
        }
    }
}
