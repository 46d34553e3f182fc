/*
 * Button sets a dialog can offer, from a single Ok to two-button pairs.
 */
namespace Sig.SignAPI.Dialog;

enum ButtonOption
{
    Ok,
    OkCancel,
    YesNo,
    RetryCancel,
}
