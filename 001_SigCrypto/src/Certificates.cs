using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Linq;

namespace Sig.Crypto
{

    public class Certificates
    {
        /// <summary>
        /// Verifies the signer certificate against the given collection.
        /// </summary>
        public static bool Verify(X509Certificate2 signerCert, X509Certificate2Collection signedDataCertificates)
        {
            // Revocation is not checked. An unknown authority is allowed so the chain can still
            // build, and the trust decision comes from the root-store comparison at the end
            // instead.
            using (var signingChain = new X509Chain())
            {
                signingChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                signingChain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
                // The certificates carried with the signed data act as intermediates for building
                // the chain.
                foreach (var cert in signedDataCertificates)
                {
                    signingChain.ChainPolicy.ExtraStore.Add(cert);
                }

                string issuer = signerCert.Issuer;

                // Find the root CA cert using the Subject and SubjectName comparisons.
                var rootFromEcStore = Root.Where(cert => cert.Subject.Equals(issuer) || cert.SubjectName.Equals(signerCert.IssuerName)).FirstOrDefault();
                // A root store certificate whose subject matches the signer's issuer is added so
                // that a directly issued signer can chain to it.
                if (rootFromEcStore != null)
                {
                    signingChain.ChainPolicy.ExtraStore.Add(rootFromEcStore);
                }
                var chainBuildWithExtraStore = signingChain.Build(signerCert);
                if (!chainBuildWithExtraStore || signingChain.ChainElements.Count == 0)
                {
                    return false;
                }

                // The chain must end in a certificate from the root stores.
                X509Certificate2 chainRoot = signingChain.ChainElements[signingChain.ChainElements.Count - 1].Certificate;

                // Compares raw bytes, so only an exact copy of a root store certificate counts as
                // trusted.
                return Root.Any(cert => cert.RawData.SequenceEqual(chainRoot.RawData));
            }
        }

        /// <summary>
        /// Retrieves the certs in the root C/O LocalMachine|CurrentUser stores.
        /// </summary>
        internal static IEnumerable<X509Certificate2> Root
        {
            get
            {
                return RootFunc();
            }
        }

        /// <summary>
        /// Enumerates the Root store of every StoreLocation, currently CurrentUser and
        /// LocalMachine. The method is lazy, so each enumeration of Root opens the stores again.
        /// </summary>
        private static IEnumerable<X509Certificate2> RootFunc()
        {
            foreach (var storeLocation in (StoreLocation[])System.Enum.GetValues(typeof(StoreLocation)))
            {
                System.Console.WriteLine(string.Format("StoreLocation: {0}", storeLocation));
                using (var store = new X509Store(StoreName.Root, storeLocation))
                {
                    // A store that does not exist, such as CurrentUser Root on Linux, opens empty.
                    store.Open(OpenFlags.ReadOnly);
                    X509Certificate2Collection collection = store.Certificates;
                    for (int i = 0; i < collection.Count; i++)
                    {
                        X509Certificate2 cert = collection[i];
                        yield return cert;
                    }
                    store.Close();
                }
            }
            yield break;
        }
    }
}
