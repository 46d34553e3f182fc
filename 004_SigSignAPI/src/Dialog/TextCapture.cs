/*
 * Ways to capture text; Keyboard is value 0, so it is the default.
 */
namespace Sig.SignAPI.Dialog;

public enum TextCapture
{
    Keyboard,
    Handwriting,
    none,
}
