using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;

namespace Sig.PdfClient
{
    /// <summary>
    /// An isolated connection to the PDF service.
    /// </summary>
    public interface IClient : IDisposable
    {
        /// <summary>
        /// Terminates the PDF service.
        /// </summary>
        Task<bool> TerminateServiceAsync();

        /// <summary>
        /// Terminates the PDF service. Blocks until successful.
        /// </summary>
        bool TerminateService();

        /// <summary>
        /// Load the document into the PDF service.
        /// </summary>
        Task<bool> LoadPdfAsync(Stream stream);

        /// <summary>
        /// Load the document into the PDF service.
        /// </summary>
          Task<bool> LoadPdfAsync(byte[] document);

        /// <summary>
        /// This will download the PDF document in binary format.
        /// </summary>
        Task<byte[]> DownloadPdfAsync();

        /// <summary>
        /// Asks the service for the number of pages of the currently open document.
        /// </summary>
        /// <returns></returns>
        Task<int> GetNumberOfPagesAsync();

        /// <summary>
        /// Asks the service for the number of pages of the currently open document.-
        /// </summary>
        /// <returns></returns>
        int GetNumberOfPages();

        /// <summary>
        /// Asks the service for the page dimensions of the loaded document.
        /// </summary>
        Task<IEnumerable<IPageDimension>> GetPagesAsync();

        /// <summary>
        /// Renders one page at the given resolution. The result may be null.
        /// </summary>
        Task<Bitmap?> RenderPageAsync(int page, int dpi);

        /// <summary>
        /// Find positions matching text. Note that nor the case nor end of line
        /// are significant.
        /// </summary>
        /// <param name="centerText">Text to find.</param>
        Task<IEnumerable<FieldPosition>> FindTextAsync(string centerText);

        /// <summary>
        /// Find positions matching text. Note that nor the case nor end of line
        /// are significant.
        /// </summary>
        IEnumerable<FieldPosition> FindText(string centerText);

        /// <summary>
        /// Get the AcroForm embedded in the underlying document.
        /// </summary>
        Task<IAcroForm> GetAcroFormAsync();

        /// <summary>
        /// Get the AcroForm embedded in the underlying document.
        /// Blocks until available.
        /// </summary>
        IAcroForm GetAcroForm();

        /// <summary>
        /// Add a signature field to the underlying PDF document.
        /// Name need not be distinct from other field names,  but must be unique
        /// as a field identifier.
        /// The field will be located on the page set in <code>position</code>.
        /// </summary>
        Task<bool> AddSignatureFieldAsync(string fieldName, FieldPosition position);

        /// <summary>
        /// Add a signature field to the underlying PDF document.
        /// Name need not be distinct from other field names,  but must be unique
        /// within whatever it identifies - a field name or just the name (sig.name).
        /// The field will be located on the page set in <code>position</code>.
        /// Blocks until completed.
        /// </summary>
        bool AddSignatureField(string fieldName, FieldPosition position);

        /// <summary>
        /// Use the coordinates in <code>position</code>  draw <code>bitmap</code>
        /// on top of the page set in <code>bitmap</code>.
        /// This operation bleeds through page content
        /// and any previous contents.
        /// </summary>
        Task<bool> DrawImageAsync(FieldPosition position, Bitmap bitmap);
    }
}
