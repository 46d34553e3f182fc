/*
 * Plain data holders for the parts of an on-screen form: a shared base with name, position and
 * size, one class per control kind that adds its own state, and a Page that groups controls under
 * a page number. No class here has behavior of its own, and every field is internal, so only code
 * in the same assembly fills or reads them. List fields are created empty with each object, so
 * they start out non-null.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace Sig.SignAPI.Dialog
{
    internal class ComponentBase
    {
        internal String Name;
        internal Point Position;
        internal Size size;
    }

    internal class RadioButton : ComponentBase
    {
        internal int Group;
        internal bool IsEnabled;
        internal List<String> Choices = new List<String>();
        /// <summary>
        /// Declared with new, this list hides the inherited single Point. Code holding the object
        /// as ComponentBase, such as through Page.Component, reads the base Position and not this
        /// list.
        /// </summary>
        internal new List<Point> Position = new List<Point>();
        internal String Selection;
    }

    internal class CheckBox : ComponentBase
    {
        internal Bitmap Checkboximg;
        internal Bitmap CheckboximgPressed;
        internal Bitmap CheckboximgDisabled;
        internal bool IsEnabled;
        internal bool IsChecked;
    }

    internal class TextField : ComponentBase
    {
        internal Bitmap bmp;
        internal String Text;
        internal String AssociatedKeyboardName;
        internal bool IsMultiLine;
        internal int MaxNoOfChars;
        internal String FontName;
        internal int FontSize;
        internal Color FontColor;
        internal bool IsEnabled;
        internal bool IsImage;
    }

    internal class SignatureField : ComponentBase
    {
        internal Bitmap bmp;
        internal String hexstring;
        internal bool IsEnabled;
        internal int SignatureFieldNo;
    }

    internal class ComboBox : ComponentBase
    {
        internal bool IsEnabled;
        internal bool IsMultiSelect;
        internal List<String> CollectionText = new List<String>();
        internal List<String> SelectedText = new List<String>();
        internal List<String> Choices = new List<String>();
        internal String FontName;
        internal int FontSize;
        internal Color FontColor;
    }

    internal class ListBox : ComponentBase
    {
        internal bool IsEnabled;
        internal bool IsMultiSelect;
        internal List<String> CollectionText = new List<String>();
        internal List<String> SelectedText = new List<String>();
        internal List<String> Choices = new List<String>();
        internal String FontName;
        internal int FontSize;
        internal Color FontColor;

    }

    internal class Button : ComponentBase
    {
        /// <summary>
        /// A Button starts green on a dark green background, uses gray when disabled, and is
        /// enabled unless set otherwise.
        /// </summary>
        internal Color Colour = Color.Green;
        internal Color BackGroundcolor = Color.DarkGreen;
        internal Color Disabledcolor = Color.Gray;
        internal String ButtonimgFile;
        internal String ButtonimgPressedFile;
        internal String ButtonimgDisabledFile;
        internal String Text;
        internal bool IsEnabled = true;
    }

    internal class Page
    {
        internal int PageNo;
        /// <summary>
        /// Holds controls of any kind through the base type, so code reading them must cast to
        /// reach kind-specific fields.
        /// </summary>
        internal List<ComponentBase> Component = new List<ComponentBase>();
    }
}
