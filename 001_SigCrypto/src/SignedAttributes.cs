/*
 * Collects CMS signed attributes in one BouncyCastle vector. The vector starts from a content
 * digest through AttributesHelper, and each Add method wraps a value and appends it. Null inputs
 * are logged and skipped rather than thrown. Get and the implicit conversion turn the vector into
 * an Attributes for SignerInfo building. GetMessageDigest hashes the same vector, so every
 * attribute has to be added before the digest is taken and signed.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using NLog;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Asn1.X9;

namespace Sig.Crypto
{
    public class SignedAttributes
    {
        private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Every Add call changes this vector, and Get and GetMessageDigest read it, so their
        /// results reflect the attributes added so far.
        /// </summary>
        private Asn1EncodableVector signedAttributesVector;

        public Attributes Get() => new Attributes(signedAttributesVector);

        /// <summary>
        /// Takes the vector as it is; the testing overload of Of uses this constructor.
        /// </summary>
        private SignedAttributes(Asn1EncodableVector signedAttributesVector) => this.signedAttributesVector = signedAttributesVector;

        [Obsolete("See SignedAttributes.Of")]
        public SignedAttributes(byte[] contentDigest)
        {
            if (contentDigest == null) throw new ArgumentNullException("The content digest is required.");
            this.signedAttributesVector = AttributesHelper.BuildSignedAttributesVector(contentDigest);
        }

        public static SignedAttributes Of(byte[] contentDigest)
        {
            // The obsolete constructor throws on a null digest, but this method returns null, so
            // callers must check the result.
            if (contentDigest == null) return null;
            return new SignedAttributes(contentDigest);
        }


        [Obsolete("For testing.")]
        public static SignedAttributes Of(Attributes attributes)
            => new SignedAttributes(ToAsn1EncodableVector(attributes));

        /// <summary>
        /// Folds the attributes into a fresh vector in their existing order.
        /// </summary>
        private static Asn1EncodableVector ToAsn1EncodableVector(Attributes attributes)
            => attributes.GetAttributes()
                .AsEnumerable()
                .Aggregate(new Asn1EncodableVector(), (Asn1EncodableVector vector, Org.BouncyCastle.Asn1.Cms.Attribute attr) =>
                {
                    vector.Add(attr);
                    return vector;
                });

        public void AddBioText(byte[] bioKey, string bioText)
        {
            // Both values are required. On null, an error is logged and neither attribute is
            // added.
            if (bioKey == null || bioText == null)
            {
                logger.Error("Null argument.");
                return;
            }
            // The key attribute is appended just before the text attribute, so the two sit next to
            // each other in the vector.
            signedAttributesVector.Add(AttributesHelper.WrapBioKey(bioKey));
            signedAttributesVector.Add(AttributesHelper.WrapBioText(bioText));
        }

        public void AddBioBlocks(byte[] bioKey, byte[] bioBlocks)
        {
            if (bioKey == null || bioBlocks == null)
            {
                logger.Error("Null argument.");
                return;
            }
            // Same pairing as AddBioText: the key goes first, then the blocks.
            signedAttributesVector.Add(AttributesHelper.WrapBioKey(bioKey));
            signedAttributesVector.Add(AttributesHelper.WrapBioBlocks(bioBlocks));
        }

        /// <summary>
        /// The bio key is the random AES key encrypted under the preliminary hash, so both come from
        /// the same document.
        /// </summary>
        public void AddBioText(byte[] preliminaryHash, byte[] bioKey, string bioText)
        {
            // A null preliminary hash stops the call before anything is added. Otherwise the call
            // goes to the two-argument overload.
            if (preliminaryHash == null)
            {
                logger.Error("Null argument.");
                return;
            }
            AddBioText(bioKey, bioText);
        }

        public void AddBioBlocks(byte[] preliminaryHash, byte[] bioKey, byte[] bioBlocks)
        {
            if (preliminaryHash == null)
            {
                logger.Error("Null argument.");
                return;
            }
            AddBioBlocks(bioKey, bioBlocks);
        }

        /// <summary>
        /// The bio text compressed by the caller, kept in the bio text attribute.
        /// </summary>
        public void AddBioTextZipped(byte[] preliminaryHash, byte[] bioKey, string bioTextCompressed)
            => AddBioText(preliminaryHash, bioKey, bioTextCompressed);

        public void AddNotaryCert(X509Certificate2 notaryCert)
        {
            // Null notary and device values are logged as warnings, not errors, and nothing is
            // added.
            if (notaryCert == null)
            {
                logger.Warn("Null argument.");
                return;
            }
            signedAttributesVector.Add(AttributesHelper.WrapNotaryCert(notaryCert));
        }

        public void AddNotaryKey(byte[] notaryKey)
        {
            if (notaryKey == null)
            {
                logger.Warn("Null argument.");
                return;
            }
            signedAttributesVector.Add(AttributesHelper.WrapNotaryKey(notaryKey));
        }

        public void AddNotaryInfo(string notaryInfo)
        {
            if (notaryInfo == null)
            {
                logger.Warn("Null argument.");
                return;
            }
            signedAttributesVector.Add(AttributesHelper.WrapNotaryInfo(notaryInfo));
        }

        /// <summary>
        /// Value-type arguments need no null check, so these methods always append an attribute.
        /// </summary>
        public void AddOpenState(int openState) => signedAttributesVector.Add(AttributesHelper.WrapOpenState(openState));

        public void AddDeviceTime(DateTime time) => signedAttributesVector.Add(AttributesHelper.WrapDeviceTime(time));

        public void AddDeviceSerialNumber(string serialNumber)
        {
            if (serialNumber == null)
            {
                logger.Warn("Null argument.");
                return;
            }
            signedAttributesVector.Add(AttributesHelper.WrapDeviceSerialNumber(serialNumber));
        }

        public void AddDeviceName(string deviceName)
        {
            if (deviceName == null)
            {
                logger.Warn("Null argument.");
                return;
            }
            signedAttributesVector.Add(AttributesHelper.WrapDeviceName(deviceName));
        }

        public void AddFirmwareVersion(string firmwareVersion)
        {
            if (firmwareVersion == null)
            {
                logger.Warn("Null argument.");
                return;
            }
            signedAttributesVector.Add(AttributesHelper.WrapDeviceFirmwareVersion(firmwareVersion));
        }

        public void AddDriverCertificate(byte[] driverCertificate)
        {
            if (driverCertificate == null)
            {
                logger.Warn("Null argument.");
                return;
            }
            signedAttributesVector.Add(AttributesHelper.WrapDriverCertificate(driverCertificate));
        }

        /// <summary>
        /// Builds Attributes from the current vector and hashes them with the given algorithm.
        /// Attributes added afterwards are not covered by this digest.
        /// </summary>
        public byte[] GetMessageDigest(HashAlgorithmName hashAlgorithmName)
        {
            var signedAttributes = new Attributes(this.signedAttributesVector);
            return AttributesHelper.ComputeSignedAttributesDigest(signedAttributes, hashAlgorithmName);
        }

        /// <summary>
        /// A null SignedAttributes reaching this conversion throws NullReferenceException from Get.
        /// </summary>
        public static implicit operator Attributes(SignedAttributes signedAttributes) => signedAttributes.Get();

    }
}
