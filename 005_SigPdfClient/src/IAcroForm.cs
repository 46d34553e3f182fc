using System.Collections.Generic;

namespace Sig.PdfClient
{
    /// <summary>
    /// Access to an AcroForm field collection.
    /// </summary>
    public interface IAcroForm
    {
        /// <summary>
        /// Gets the collection of fields in this AcroForm.
        /// </summary>
        IEnumerable<IField> Fields { get; }
    }
}
