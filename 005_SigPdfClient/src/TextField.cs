using System.Threading.Tasks;

namespace Sig.PdfClient
{
    /// <summary>
    /// A field capable of show and hold a text.
    /// </summary>
    public class TextField : Field
    {
        /// <summary>
        /// The value of the field.
        /// Setting the value updates the field in the current document.
        /// Font properties are unaffected.
        /// </summary>
        public string Text { get; internal set; } = "";

        public ITextAppearance TextAppearance { get; internal set; } = new TextAppearance(Font.HELVETICA);

        internal TextField(Client client) : base(client)
        {
            FieldType = "Tx";
        }

        public async Task<bool> SetTextAsync(string text)
        {
            // Like the other setters, equal text returns true, as the field already holds the value.
            // A null argument throws here.
            if (Text.Equals(text))
                return true;

            var oldText = Text;
            Text = text;
            // Optimistic update; the old text is restored on failure.
            if (await client.UpdateFieldAsync(this).NoSync())
                return true;
            Text = oldText;
            return false;
        }

        public bool IsMultiLine { get; internal set; }
        public bool IsPassword { get; internal set; }
        public bool IsFileSelect { get; internal set; }
        public bool DoNotSpellCheck { get; internal set; }
        public bool DoNotScroll { get; internal set; }
        public int MaxLen { get; internal set; }
    }
}
