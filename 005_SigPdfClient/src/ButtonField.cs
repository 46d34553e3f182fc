using System.Threading.Tasks;

namespace Sig.PdfClient
{
    /// <summary>
    /// A button field may be a checkbox, push button, or may be grouped into a radio button.
    /// </summary>
    public class ButtonField : Field
    {
        /// <summary>
        /// Base for button kinds; the field type is always "Btn".
        /// </summary>
        internal ButtonField(Client client) : base(client)
        {
            FieldType = "Btn";
        }
    }

    /// <summary>
    /// The checkbox button has two states 'checked' or 'unchecked'
    /// This state is represented by the <code>IsChecked</code> property.
    /// </summary>
    public class CheckBox : ButtonField
    {
        /// <summary>
        /// True if the check box is checked, false if it is unchecked
        /// </summary>
        public bool IsChecked { get; private set; }

        /// <summary>
        /// Flips the local state first so the update sends the new value. If the service rejects
        /// it, the state is flipped back, so IsChecked always matches the last accepted state.
        /// </summary>
        private async Task<bool> FlipCheckAsync()
        {
            IsChecked = !IsChecked;
            if (await client.UpdateFieldAsync(this).NoSync())
                return true;
            IsChecked = !IsChecked;
            return false;
        }

        /// <summary>Leave checked state.</summary>
        /// <returns>False on no change, or on error, otherwise true.
        /// A <code>false</code> return is no indicator for problems.</returns>
        public async Task<bool> UnCheckAsync() => IsChecked && await FlipCheckAsync().NoSync();

        /// <summary>Enter checked state.</summary>
        /// <returns>False on no change, or on error, otherwise true.
        /// A <code>false</code> return is no indicator for problems.</returns>
        public async Task<bool> CheckAsync() => IsChecked == false && await FlipCheckAsync().NoSync();

        internal CheckBox(Client client, bool isChecked) : base(client)
        {
            IsChecked = isChecked;
        }
    }
}
