using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.X509;

using X500Name = Org.BouncyCastle.Asn1.X509.X509Name;
using BouncyX509Cert = Org.BouncyCastle.X509.X509Certificate;

using static Sig.Crypto.BouncyOidList;

namespace Sig.Crypto
{
    class SignerInfoBuilder
    {

        internal static SignerIdentifier CreateSignerIdentifier(BouncyX509Cert signerCert)
        {
            X500Name signerName = signerCert.IssuerDN;

            // according to https://tools.ietf.org/html/rfc3369#section-5.2
            DerInteger signerSerialNumber = new DerInteger(signerCert.SerialNumber);

            // https://tools.ietf.org/html/rfc5652
            IssuerAndSerialNumber sid = new IssuerAndSerialNumber(signerName, signerSerialNumber);
            
            return new SignerIdentifier(sid);            
        }

        /// <summary>
        /// SignerInfo conatins the signature. It has the following fields:
        /// version CMSVersion,
        /// sid SignerIdentifier,
        /// digestAlgorithm DigestAlgorithmIdentifier,
        /// signedAttrs[0] IMPLICIT SignedAttributes OPTIONAL,
        /// signatureAlgorithm SignatureAlgorithmIdentifier,
        /// signature SignatureValue,
        /// unsignedAttrs[1] IMPLICIT UnsignedAttributes OPTIONAL 
        /// 
        /// At this point the signature is not computed, but
        /// * we have the *CMSAttributes* (see above *SignedAttr*)
        /// * the content signature by the smart card device (here:
        /// rsaSignature.
        /// </summary>
        internal static SignerInfo Build(
            SignerIdentifier signerIdentifier,
            AlgorithmIdentifier digestAlgoId,
            Attributes signedAttributes,
            AlgorithmIdentifier signAlgoId,
            byte[] rsaSignature)
        {

            DerOctetString signatureValue = new DerOctetString(rsaSignature);
            Attributes unsignedAttributes = new Attributes(new Asn1EncodableVector());


            return new SignerInfo(signerIdentifier,
                digestAlgoId,
                signedAttributes, // i.e. without tag [0]
                signAlgoId,
                signatureValue,
                unsignedAttributes
                );
        }

        /// <summary>
        /// SignerInfo conatins the signature. It has the following fields:
        /// version CMSVersion,
        /// sid SignerIdentifier,
        /// digestAlgorithm DigestAlgorithmIdentifier,
        /// signedAttrs[0] IMPLICIT SignedAttributes OPTIONAL,
        /// signatureAlgorithm SignatureAlgorithmIdentifier,
        /// signature SignatureValue,
        /// unsignedAttrs[1] IMPLICIT UnsignedAttributes OPTIONAL 
        /// 
        /// At this point the signature is not computed, but
        /// * we have the *CMSAttributes* (see above *SignedAttr*)
        /// * the content signature by the smart card device (here:
        /// rsaSignature.
        /// </summary>
        internal static SignerInfo Build(
            BouncyX509Cert signerCert,
            AlgorithmIdentifier digestAlgorithm,
            Attributes signedAttributes,
            AlgorithmIdentifier signAlgorithm,
            byte[] rsaSignature)
        {
            var signerIdentifier = CreateSignerIdentifier(signerCert);

            return Build(signerIdentifier,
                digestAlgorithm,
                signedAttributes, // i.e. without tag [0]
                signAlgorithm,
                rsaSignature);
        }


        #region *** basic building blocks ***

        /// <summary>
        /// This function builds a *SignerInfo* object basing
        /// on signer's data. Since SignerInfo is immutable once
        /// built, all fields have to be ready before building.
        /// 
        /// The signature value can be computed only by the private
        /// key inside the smart card, but all the other fields can
        /// be computed.
        /// </summary>
        public static SignerInfo MaybeBuild(BouncyX509Cert bouncySignerCert,
            HashAlgorithmName hashAlgorithmName,
            SignedAttributes signedAttributes,
            byte[] rsaSignature)
        {
            AlgorithmIdentifier digestAlgoId = ToDigestAlgoId(hashAlgorithmName);
            if (digestAlgoId == null) return null;

            AlgorithmIdentifier signAlgoId = ToSignAlgoId(hashAlgorithmName);
            if (signAlgoId == null) return null;

            return Build(
                    signerCert: bouncySignerCert,
                    digestAlgorithm: digestAlgoId,
                    signedAttributes: signedAttributes, // i.e. without tag [0]
                    signAlgorithm: signAlgoId,
                    rsaSignature: rsaSignature
                    );
        }


        public static SignerInfo MaybeBuild(X509Certificate2 signerCert,
            HashAlgorithmName hashAlgorithmName,
            SignedAttributes signedAttributes,
            byte[] rsaSignature)
        {
            var digestAlgoId = ToDigestAlgoId(hashAlgorithmName);
            if (digestAlgoId == null) return null;

            var signAlgoId = ToSignAlgoId(hashAlgorithmName);
            if (signAlgoId == null) return null;

            var signerIdentifier = CreateSignerIdentifier(signerCert);

            return Build(
                    signerIdentifier: signerIdentifier,
                    digestAlgoId: digestAlgoId,
                    signedAttributes: signedAttributes, // i.e. withOUT tag [0]
                    signAlgoId: signAlgoId,
                    rsaSignature: rsaSignature
                    );
        }

        public static SignerIdentifier CreateSignerIdentifier(X509Certificate2 signerCert)
        {
            return CreateSignerIdentifier(signerCert: BouncyHelper.ToBouncyCert(signerCert));
        }



        #endregion

    }
}
