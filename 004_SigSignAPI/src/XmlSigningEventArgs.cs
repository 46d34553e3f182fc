/*
 * Event payload with signature counters, all starting at zero, plus an optional byte array and a
 * separate size field for it.
 */
namespace Sig.SignAPI
{
    /// <summary>
    /// Provides XML-specific event arguments to the xml signing events.
    /// </summary>
    public class XmlSigningEventArgs : System.EventArgs
    {
        public int totalSignatures { get; set; } = 0;
        public int totalStaticSignatures { get; set; } = 0;
        public int totalDigSignatures { get; set; } = 0;
        public int totalPlaceholderSignatures { get; set; } = 0;
        public int skippedSignatures { get; set; } = 0;
        public int signedSignatures { get; set; } = 0;
        /// <summary>
        /// This is set on its own; nothing here ties it to the length of xmlStringWithoutPdf.
        /// </summary>
        public int xmlStringWithoutPdfSize { get; set; } = 0;
        public byte[]? xmlStringWithoutPdf { get; set; }
    }
}
