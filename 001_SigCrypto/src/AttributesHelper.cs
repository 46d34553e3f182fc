/*
 * Builds and reads the signer-side attributes of a CMS signature. Each Wrap method packs one value
 * under a fixed object identifier, as an attribute whose value set holds a single DER element.
 * Each Get method finds the first attribute with that identifier and unpacks its first value. The
 * internal BuildSignedAttributes overloads start from a content-type and message-digest pair and
 * append optional bio attributes, and ComputeSignedAttributesDigest hashes the DER encoding of
 * such a set. The readers share the private extension chain FirstAttrValueWith, which filters by
 * dotted identifier and casts lazily, so a type mismatch surfaces only when the result is
 * enumerated.
 */
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.X509;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Attribute = Org.BouncyCastle.Asn1.Cms.Attribute;

namespace Sig.Crypto
{
    /// <summary>
    /// Holds no state. Each identifier is written as a literal in both its Wrap and its Get method,
    /// so changing only one side breaks the round trip.
    /// </summary>
    public static class AttributesHelper
    {
        /// <summary>
        /// A null input gives null, so the result can go straight to AddOptional. An empty array
        /// still produces an attribute, holding a zero-length octet string.
        /// </summary>
        public static Attribute WrapBioKey(byte[] bioKey)
        {
            if (bioKey == null)
            {
                return null;
            }

            DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.1");
            DerSet derSet = new DerSet(new DerOctetString(bioKey));

            return new Attribute(oid, derSet);
        }

        /// <summary>
        /// DateTime is a value type, so there is no null exit and this attribute is always
        /// produced. GetDeviceTime reads it back under the same identifier.
        /// </summary>
        public static Attribute WrapDeviceTime(DateTime time)
        {
            DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.4.2");
            DerSet derSet = new DerSet(new DerGeneralizedTime(time));

            return new Attribute(oid, derSet);
        }

        /// <summary>
        /// Strings are stored as DerUtf8String, which is the type GetDeviceName casts to when
        /// reading. A null name gives null, while an empty name gives an attribute with an empty
        /// string.
        /// </summary>
        public static Attribute WrapDeviceName(string name)
        {
            if (name != null)
            {
                DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.4.3");
                DerSet derSet = new DerSet(new DerUtf8String(name));

                return new Attribute(oid, derSet);
            }

            return null;
        }

        /// <summary>
        /// Same pattern as WrapDeviceName, read back by GetDeviceSerialNumber.
        /// </summary>
        public static Attribute WrapDeviceSerialNumber(string serialNumber)
        {
            if (serialNumber != null)
            {
                DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.4.4");
                DerSet derSet = new DerSet(new DerUtf8String(serialNumber));

                return new Attribute(oid, derSet);
            }

            return null;
        }

        public static Attribute WrapDeviceFirmwareVersion(string firmwareVersion)
        {
            if (firmwareVersion != null)
            {
                DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.4.5");
                DerSet derSet = new DerSet(new DerUtf8String(firmwareVersion));

                return new Attribute(oid, derSet);
            }

            return null;
        }

        /// <summary>
        /// Stores the bytes as given, and nothing here checks that they parse as a certificate.
        /// WrapNotaryCert, by contrast, converts its input first.
        /// </summary>
        public static Attribute WrapDriverCertificate(byte[] driverCert)
        {
            if (driverCert != null)
            {
                DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.5.1");
                DerSet derSet = new DerSet(new DerOctetString(driverCert));

                return new Attribute(oid, derSet);
            }

            return null;
        }

        public static Attribute WrapBioBlocks(byte[] bioBlocks)
        {
            if (bioBlocks == null)
            {
                return null;
            }

            DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.2.3");
            DerSet derSet = new DerSet(new DerOctetString(bioBlocks));

            return new Attribute(oid, derSet);
        }

        public static Attribute WrapBioText(string bioText)
        {
            if (bioText != null)
            {
                DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.2.1");
                DerSet derSet = new DerSet(new DerUtf8String(bioText));

                return new Attribute(oid, derSet);
            }

            return null;
        }

        /// <summary>
        /// There are two null exits: no certificate, or a null result from
        /// BouncyHelper.ToBouncyCert. The stored octets are the certificate encoding, which
        /// GetNotaryCert passes back to the X509Certificate2 byte-array constructor.
        /// </summary>
        public static Attribute WrapNotaryCert(System.Security.Cryptography.X509Certificates.X509Certificate2 notaryCert)
        {
            if (notaryCert == null)
            {
                return null;
            }

            Org.BouncyCastle.X509.X509Certificate bouncyCert = BouncyHelper.ToBouncyCert(notaryCert);
            if (bouncyCert == null)
            {
                return null;
            }

            DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.3.1");
            DerSet derSet = new DerSet(new DerOctetString(bouncyCert.GetEncoded()));

            return new Attribute(oid, derSet);
        }

        public static Attribute WrapNotaryKey(byte[] publicKey)
        {
            if (publicKey == null)
            {
                return null;

            }
            DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.3.2");
            DerSet derSet = new DerSet(new DerOctetString(publicKey));

            return new Attribute(oid, derSet);
        }

        public static Attribute WrapNotaryInfo(string notaryInfo)
        {
            if (notaryInfo == null)
            {
                return null;
            }

            DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.3.3");
            DerSet derSet = new DerSet(new DerUtf8String(notaryInfo));

            return new Attribute(oid, derSet);
        }

        /// <summary>
        /// Any int, including zero and negative values, is stored as a DER INTEGER. GetOpenState
        /// cannot tell a stored zero from a missing attribute.
        /// </summary>
        public static Attribute WrapOpenState(int openState)
        {
            DerObjectIdentifier oid = new DerObjectIdentifier("1.3.6.1.4.1.52574.100.4.1");
            DerSet derSet = new DerSet(new DerInteger(openState));

            return new Attribute(oid, derSet);
        }

        public static System.Security.Cryptography.X509Certificates.X509Certificate2 GetNotaryCert(Attributes attributes)
        {
            // Spells out the same steps as FirstAttrValueWith, then builds a certificate. Only the
            // first value of the first matching attribute is used, and no match gives null. A
            // value that is not an octet string throws InvalidCastException when FirstOrDefault
            // enumerates it.
            return attributes.GetAttributes().
                AsEnumerable().
                Where(attribute => attribute.AttrType.Id.Equals("1.3.6.1.4.1.52574.100.3.1")).
                Select(attribute => attribute.AttrValues.ToArray()[0]).
                Cast<DerOctetString>().
                Select(octetString => new System.Security.Cryptography.X509Certificates.X509Certificate2(octetString.GetOctets())).
                FirstOrDefault();
        }

        [Obsolete("See GetNotaryCert")]
        public static System.Security.Cryptography.X509Certificates.X509Certificate2 RetrieveNotaryCert(Attributes attributes)
        {
            // Forwards unchanged, and the Obsolete attribute steers callers to GetNotaryCert.
            return GetNotaryCert(attributes);
        }

        public static byte[] GetNotaryKey(Attributes attributes)
        {
            // Returns the stored bytes as they are, or null when no attribute matches.
            return attributes.GetAttributes().
                AsEnumerable().
                Where(attribute => attribute.AttrType.Id.Equals("1.3.6.1.4.1.52574.100.3.2")).
                Select(attribute => attribute.AttrValues.ToArray()[0]).
                Cast<DerOctetString>().
                Select(octetString => octetString.GetOctets()).
                FirstOrDefault();
        }

        [Obsolete("See GetNotaryKey")]
        public static byte[] RetrieveNotaryKey(Attributes attributes)
        {
            return GetNotaryKey(attributes);
        }

        public static string GetNotaryInfo(Attributes attributes)
        {
            // Reads back what WrapNotaryInfo wrote, and gives null when the attribute is absent.
            return attributes.GetDerUtf8String("1.3.6.1.4.1.52574.100.3.3");
        }

        [Obsolete("See GetNotaryInfo")]
        public static string RetrieveNotaryInfo(Attributes attributes)
        {
            return GetNotaryInfo(attributes);
        }

        public static string GetBioText(Attributes attributes)
        {
            return attributes.GetDerUtf8String("1.3.6.1.4.1.52574.100.2.1");
        }

        public static byte[] GetBioBlocks(Attributes attributes)
        {
            return attributes.GetDerOctetString("1.3.6.1.4.1.52574.100.2.3");
        }

        public static byte[] GetBioKey(Attributes attributes)
        {
            return attributes.GetDerOctetString("1.3.6.1.4.1.52574.100.1");
        }

        public static string GetDeviceName(Attributes attributes)
        {
            return attributes.GetDerUtf8String("1.3.6.1.4.1.52574.100.4.3");
        }

        public static string GetDeviceSerialNumber(Attributes attributes)
        {
            return attributes.GetDerUtf8String("1.3.6.1.4.1.52574.100.4.4");
        }

        public static string GetDeviceFirmwareVersion(Attributes attributes)
        {
            return attributes.GetDerUtf8String("1.3.6.1.4.1.52574.100.4.5");
        }

        /// <summary>
        /// A missing attribute gives null.
        /// </summary>
        public static DateTime? GetDeviceTime(Attributes attributes)
        {
            return attributes.GetDerGeneralizedTime("1.3.6.1.4.1.52574.100.4.2");
        }

        public static byte[] GetDriverCertificate(Attributes attributes)
        {
            return attributes.GetDerOctetString("1.3.6.1.4.1.52574.100.5.1");
        }

        /// <summary>
        /// The messageDigest attribute that every signed attribute set carries.
        /// </summary>
        public static byte[] GetContentDigest(Attributes attributes)
        {
            // Uses the standard messageDigest identifier from CmsAttributes rather than a private
            // one, so it returns the bytes that BuildSignedAttributesVector stored.
            return attributes.GetDerOctetString(CmsAttributes.MessageDigest.Id);
        }

        public static int GetOpenState(Attributes attributes)
        {
            // FirstOrDefault over int gives 0 when the attribute is absent. IntValueExact throws
            // if the stored integer does not fit in an int.
            return attributes.GetDerInteger("1.3.6.1.4.1.52574.100.4.1");
        }

        internal static Asn1EncodableVector BuildSignedAttributesVector(byte[] contentDigest)
        {
            // The vector always begins with these two attributes, and the optional ones are
            // appended after them. The digest bytes are stored as given, with no check of their
            // length against any hash size.
            Attribute contentType = new Attribute(CmsAttributes.ContentType, new DerSet(BouncyOidList.Pkcs7IdData()));
            Attribute typeDigest = new Attribute(CmsAttributes.MessageDigest, new DerSet(new DerOctetString(contentDigest)));

            return new Asn1EncodableVector(contentType, typeDigest);
        }

        internal static Attributes BuildSignedAttributes(byte[] contentDigest)
        {
            return new Attributes(BuildSignedAttributesVector(contentDigest));
        }

        /// <summary>
        /// WrapBioKey and WrapBioBlocks return null for null input, and AddOptional leaves that
        /// attribute out.
        /// </summary>
        internal static Attributes BuildSignedAttributes(byte[] contentDigest, byte[] bioKey, byte[] bioBlocks)
        {
            Asn1EncodableVector v = BuildSignedAttributesVector(contentDigest);
            v.AddOptional(WrapBioKey(bioKey));
            v.AddOptional(WrapBioBlocks(bioBlocks));

            return new Attributes(v);
        }

        internal static Attributes BuildSignedAttributes(byte[] contentDigest, byte[] bioKey, string bioText)
        {
            // Differs from the previous overload only in the second optional attribute, which is
            // the bio text under its own identifier instead of the bio blocks.
            Asn1EncodableVector v = BuildSignedAttributesVector(contentDigest);
            v.AddOptional(WrapBioKey(bioKey));
            v.AddOptional(WrapBioText(bioText));

            return new Attributes(v);
        }

        /// <summary>
        /// These three overloads chain from dotted string to DerSet to Attribute, the same steps
        /// each public Wrap method writes out inline.
        /// </summary>
        private static Attribute Wrap(string oid, Asn1Encodable singleDerElement)
        {
            return Wrap(oid, new DerSet(singleDerElement));
        }

        private static Attribute Wrap(string oid, DerSet derSet)
        {
            return Wrap(new DerObjectIdentifier(oid), derSet);
        }

        private static Attribute Wrap(DerObjectIdentifier oid, DerSet derSet)
        {
            return new Attribute(oid, derSet);
        }

        private static byte[] GetOctetsToDigest(Attributes signedAttributes)
        {
            // The DerOctetString constructor DER-encodes the attribute set, and GetOctets returns
            // that encoding unchanged. The hash therefore covers the full SET OF encoding with its
            // own tag and length, not an octet-string wrapper.
            return new DerOctetString(signedAttributes).GetOctets();
        }

        internal static byte[] ComputeSignedAttributesDigest(Attributes signedAttributes, HashAlgorithmName hashAlgorithmName)
        {
            // Digester.Get picks the algorithm object. When it gives null, this method returns
            // null instead of a digest, so a caller must check before signing.
            HashAlgorithm hashAlgo = Digester.Get(hashAlgorithmName);
            if (hashAlgo == null)
            {
                return null;
            }

            byte[] tagsDigestable = GetOctetsToDigest(signedAttributes);

            return hashAlgo.ComputeHash(tagsDigestable);
        }

        private static string GetDerUtf8String(this Attributes attributes, string dotOID)
        {
            // When no attribute matches, the sequence is empty and FirstOrDefault returns null.
            return attributes.
                FirstAttrValueWith<DerUtf8String>(dotOID).
                Select(utf8String => utf8String.GetString()).
                FirstOrDefault();
        }

        private static byte[] GetDerOctetString(this Attributes attributes, string dotOID)
        {
            return attributes.
                FirstAttrValueWith<DerOctetString>(dotOID).
                Select(octetString => octetString.GetOctets()).
                FirstOrDefault();
        }

        private static DateTime? GetDerGeneralizedTime(this Attributes attributes, string dotOID)
        {
            // The cast to DateTime? before FirstOrDefault is what makes a missing attribute give
            // null instead of DateTime.MinValue.
            return
                    attributes.
                    FirstAttrValueWith<Asn1GeneralizedTime>(dotOID).
                    Select(t => (DateTime?)ToDateTime(t)).
                    FirstOrDefault();
        }

        private static int GetDerInteger(this Attributes attributes, string dotOID)
        {
            // Unlike the nullable time reader, this returns a plain int, so absence collapses to
            // 0.
            return
                    attributes.
                    FirstAttrValueWith<DerInteger>(dotOID).
                    Select(x => x.IntValueExact).
                    FirstOrDefault();
        }

        private static IEnumerable<T> FirstAttrValueWith<T>(this Attributes attributes, string dotOID)
        {
            // ToArray()[0] takes the first element of each matching attribute's value set, so an
            // attribute with an empty value set throws IndexOutOfRangeException when enumerated.
            // Each matching attribute yields one element and callers keep the first, so a later
            // duplicate is ignored. For example, with two device-name attributes, only the earlier
            // one's value is returned.
            return
                    attributes.
                    GetAttributes().
                    AsEnumerable().
                    Where(attribute => attribute.AttrType.Id.Equals(dotOID)).
                    Select(attribute => attribute.AttrValues.ToArray()[0])
                    .Cast<T>();
        }

        /// <summary>
        /// A parsed time is an Asn1GeneralizedTime, the base of DerGeneralizedTime.
        /// </summary>
        private static DateTime ToDateTime(Asn1GeneralizedTime t)
        {
            // Keeps the conversion in one place so GetDerGeneralizedTime can select over it.
            return t.ToDateTime();
        }
    }
}
