/*
 * NoComponent is 0, while Button and CheckBox are set explicitly to 2 and 4.
 */
namespace Sig.SignAPI.Dialog;

public enum ComponentType
{
    NoComponent,
    Button=2,
    CheckBox=4,
}
