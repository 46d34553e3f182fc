/*
 * Holds one custom button's name, normal, pressed and disabled image paths, text and enabled flag.
 */
using LanguageExt;
using SkiaSharp;

namespace Sig.SignAPI.Dialog
{
    internal class CustomButton
    {
        internal string Name;
        internal string ImageFile;
        internal string PressedFile;
        internal string DisabledFile;
        internal string Text;
        internal bool IsEnabled;
    }
}
