/*
 * Internal enum listing the button sets a dialog can show.
 */
namespace Sig.SignAPI.Dialog
{
    internal enum ButtonOption { Ok, OkCancel, YesNo, RetryCancel }
}
