using System.Security.Cryptography.X509Certificates;
using System.Text;
using static LanguageExt.Prelude;

namespace Sig.Crypto
{
    public static class PemHelper
    {
        /// <summary>
        /// The first certificate in PEM text; null when the text holds none that can be read.
        /// </summary>
        public static X509Certificate2 GetCertificate(byte[] pem)
            => Try(() => X509Certificate2.CreateFromPem(Encoding.ASCII.GetString(pem)))
                .IfFail((X509Certificate2)null);
    }
}
