using System.IO.Compression;
using System.Text;

namespace Sig.SignAPI.CustomCrypto
{
    /// <summary>
    /// Packs the pad's bio data for the signed attributes.
    /// </summary>
    internal static class BioDataHandler
    {
        /// <summary>
        /// GZip of the UTF-8 text, as Base64, so it stays a string attribute.
        /// </summary>
        internal static string CompressString(string text)
        {
            using var output = new MemoryStream();
            using (var gzip = new GZipStream(output, CompressionLevel.Optimal))
            {
                gzip.Write(Encoding.UTF8.GetBytes(text));
            }
            return Convert.ToBase64String(output.ToArray());
        }
    }
}
