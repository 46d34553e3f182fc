/*
 * Counts of message box buttons; One has the numeric value 0, not 1.
 */
namespace Sig.SignAPI.Dialog;

public enum NumberOfMessageBoxButtons
{
    One,
    Two,
    Three,
}
