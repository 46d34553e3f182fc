/*
 * Loads the PEM root certificate embedded as a manifest resource in the executing assembly and
 * returns it as text. Null stands for any failure.
 */
namespace Quamebex.PdfService
{
    using System.IO;

    using NLog;

    /// <summary>
    /// Provides the root certificate.
    /// </summary>
    public class Certificate
    {
        private const string certResource = "Quamebex.PdfService.ca-cert.pem";

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private static MemoryStream ReadInMemory()
        {
            try
            {
                var stream = new MemoryStream();
                System.Reflection.Assembly.GetExecutingAssembly()
                    .GetManifestResourceStream(certResource)
                    ?.CopyTo(stream);
                // The null-conditional copy leaves the stream empty when the resource is missing,
                // so a missing resource and an empty one both give null.
                return 0 < stream.Length ? stream : null;
            }
            catch
            {
                // Any exception while reading is swallowed after this log entry, so callers only
                // ever see null.
                logger.Error("Could not read the certificate.");
                return null;
            }
        }

        /// <summary>
        /// Reads the root certificate as PEM.
        /// </summary>
        /// <returns>
        /// the certificate or null on error.
        /// </returns>
        public static string Read()
            => ReadInMemory() is MemoryStream stream
                ? System.Text.Encoding.Default.GetString(stream.ToArray())
                : null;
    }
}
