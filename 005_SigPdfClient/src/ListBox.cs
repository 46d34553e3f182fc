namespace Sig.PdfClient
{
    /// <summary>
    /// A choice field with list box set.
    /// </summary>
    public class ListBox : ChoiceField
    {
        /// <summary>
        /// Wraps an existing choice field as a list box by copying its state.
        /// </summary>
        internal ListBox(ChoiceField field) : base(field)
        {
        }
    }
}
