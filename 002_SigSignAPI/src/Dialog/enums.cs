/*
 * Public enums for the signing dialog: component kinds, custom button slots, message-box button
 * counts and text capture mode.
 */
using LanguageExt;
using Sig.DeviceAPI.Communication.Component;
using LE = LanguageExt;
namespace Sig.SignAPI.Dialog
{
    public enum ComponentType
    {
        NoComponent = 0,
        Button = 2,
        CheckBox = 4
    }

    public enum CustomButtonNo
    {
        Button1,
        Button2,
        Button3,
        Button4
    }
    public enum NumberOfMessageBoxButtons
    {
        One,
        Two,
        Three
    }
    /// <summary>
    /// Properties.DefaultTextCapture defaults to Keyboard.
    /// </summary>
    public enum TextCapture { Keyboard, Handwriting }
}
