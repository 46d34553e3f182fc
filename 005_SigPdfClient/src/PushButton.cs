namespace Sig.PdfClient
{
    /// <summary>
    /// A push button is a field without a value, so we add no properties here.
    /// </summary>
    public class PushButton : ButtonField
    {
        /// <summary>
        /// Has no value, so only the inherited read-only flag can be updated.
        /// </summary>
        internal PushButton(Client client) : base(client)
        {
        }
    }
}
