using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Nist;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Utilities.Collections;

using X500Name = Org.BouncyCastle.Asn1.X509.X509Name;
using BouncyX509Cert = Org.BouncyCastle.X509.X509Certificate;
using SignedData = Org.BouncyCastle.Asn1.Cms.SignedData;
using SignerInfo = Org.BouncyCastle.Asn1.Cms.SignerInfo;
using ContentInfo = Org.BouncyCastle.Asn1.Cms.ContentInfo;

namespace Sig.Crypto
{
    class SignedDataBuilder
    {
        /// <summary>
        /// SignedData Sequence
        ///  version = 1
        ///  digestAlgorithms = the signer's digest algorithm
        ///  contentInfo = id-data without content
        ///  certificates = the X.509 signer's certificate
        ///  signerInfos = the signature of the smart card device
        /// </summary>
        internal static SignedData Build(BouncyX509Cert signerCert, SignerInfo signer)
        {
            // according to https://tools.ietf.org/html/rfc5652
            // it is necessary to use DerSet instead of DerSequence 

            DerOctetString content = null;

            // digest algorithm identifier
            DerSet digestAlgorithms = new DerSet(signer.DigestAlgorithm);

            ContentInfo encapContentInfo = new ContentInfo(
                BouncyOidList.Pkcs7IdData(),
                content);

            Asn1Set certificates = new DerSet(signerCert.CertificateStructure);

            // according to https://tools.ietf.org/html/rfc2630#section-5.1
            // “CRLs” is optional, therefore this can be an empty set
            Asn1Set CRLs = new DerSet();

            // signer info
            Asn1Set signerInfos = new DerSet(signer);

            // build and return SignedData            
            return new SignedData(
                digestAlgorithms,
                encapContentInfo,
                certificates,
                CRLs,
                signerInfos);
        }
    }
}
