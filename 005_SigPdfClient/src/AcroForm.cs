using System.Collections.Generic;

namespace Sig.PdfClient {
  /// <summary>
  /// /AcroForm
  /// </summary>
  public class AcroForm: IAcroForm {
    /// <summary>
    /// Defaults to an empty stack, so Fields is never null.
    /// </summary>
    public IEnumerable<IField> Fields { get; internal set; } = new Stack<IField>();
  } /* end class */
} /* end namespace */
