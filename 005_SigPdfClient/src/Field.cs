namespace Sig.PdfClient
{
    public class Field : IField
    {
        private protected Client client;

        /// <summary>
        /// Every field keeps the client that created it; all updates go through that client.
        /// </summary>
        internal Field(Client client)
        {
            this.client = client;
        }

        /// <summary>
        /// Copies only the common members; the client is shared, not duplicated.
        /// </summary>
        internal Field(Field otherField)
        {
            client = otherField.client;
            Name = otherField.Name;
            FieldType = otherField.FieldType;
            Position = otherField.Position;
            IsReadOnly = otherField.IsReadOnly;
        }

        /// <summary>
        /// The name of this field. No two fields may have the same name.
        /// </summary>
        public string Name { get; set; } = string.Empty;

        /// <summary>
        /// Holds one of the type codes in FieldType: "Sig", "Ch", "Tx" or "Btn".
        /// </summary>
        public string FieldType { get; set; } = string.Empty;

        public FieldPosition Position { get; internal set; } = new FieldPosition();

        /// <summary>
        /// True if this field is read-only.
        /// Caveat: The proper way to ensure an immutable document is to use a <see cref="IClient"/> and
        /// not saving the changes the client may have cashed, in effect discarding them.
        /// </summary>
        public bool IsReadOnly { get; internal set; }

        /// <summary>
        /// Updates the field.
        /// </summary>
        /// <returns>Returns true if the field holds the requested value.</returns>
        /// <param name="readOnly">The new lock value.</param>
        public async System.Threading.Tasks.Task<bool> SetReadOnlyAsync(bool readOnly)
        {
            // An unchanged value counts as success without contacting the service.
            if (IsReadOnly == readOnly)
                return true;
            var oldReadOnly = IsReadOnly;
            // Optimistic update; reverted if the service rejects it, so the flag mirrors the
            // document.
            IsReadOnly = readOnly;
            if (await client.UpdateFieldAsync(this).NoSync())
                return true;
            IsReadOnly = oldReadOnly;
            return false;
        }
    }

    static class FieldType
    {
        internal static string Signature = "Sig";
        internal static string Choice = "Ch";
        internal static string Text = "Tx";
        internal static string Button = "Btn";
    }
}
