using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Sig.Crypto
{
    public static class PemHelper
    {
        /// <summary>
        /// The first certificate in PEM text; null when the text holds none that can be read.
        /// </summary>
        public static X509Certificate2 GetCertificate(byte[] pem)
        {
            try
            {
                return X509Certificate2.CreateFromPem(Encoding.ASCII.GetString(pem));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
