/*
 * Identifies up to four custom buttons, with None taking value 4 after them.
 */
namespace Sig.SignAPI.Dialog;

public enum CustomButtonNo
{
    Button1,
    Button2,
    Button3,
    Button4,
    None,
}
