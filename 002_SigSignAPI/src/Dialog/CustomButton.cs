/*
 * Holds a custom button's name, state image files, label and enabled flag.
 */
using System;

namespace Sig.SignAPI.Dialog
{
    internal class CustomButton
    {
        internal String Name;
        internal String ImageFile;
        internal String PressedFile;
        internal String DisabledFile;
        internal String Text;
        internal bool IsEnabled;
    }
}
