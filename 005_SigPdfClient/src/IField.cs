using System.Threading.Tasks;

namespace Sig.PdfClient
{
    /// <summary>
    /// This type is used to store or retrieve values for a field. Depending on the conceptual type of the field, getValue() may return a String or a String[].
    /// For push buttons, the value returned is the caption of the button.
    /// <para>Note: Field type s one of (from iText documentation)
    /// Btn(1 or 2), Tx(2), Ch(3), Sig(4).</para>
    /// <para>Values derived by reading the pdf files with iText:
    /// TextField= Tx, RadioButton = Btn, PushButton = Btn, SignatureField = Sig, ChoiceField = Ch
    /// But, there is no enforced relation between a field name and field type.</para>
    /// </summary>
    public interface IField
    {
        string Name { get; }
        string FieldType { get; set; }
        FieldPosition Position { get; }
        bool IsReadOnly { get; }

        Task<bool> SetReadOnlyAsync(bool readOnly);
    }
}
