/*
 * Plain data types that describe one dialog page and the components on it, all deriving from
 * ComponentBase for the shared name, position and size. A Page keeps its components as
 * ComponentBase, so code that reads it must test each entry's concrete type to reach the specific
 * fields. Lists start empty rather than null, and image fields use Option so a missing image is
 * None rather than a null array.
 */
using LanguageExt;
using SkiaSharp;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Sig.SignAPI.Dialog { 
    internal class ComponentBase {
        internal string Name;
        internal (int left, int top) Position;
        internal (int width, int height) size;
    }
    internal class RadioButton : ComponentBase {
        internal List<string> Choices = new List<string>();
        /// <summary>
        /// This list hides the inherited Position tuple, so code that reaches a RadioButton through
        /// ComponentBase sees the single tuple, while code that reaches it as RadioButton sees the
        /// list.
        /// </summary>
        internal List<(int X, int Y)> Position = new List<(int X, int Y)>();
        internal int Group;
        internal bool IsEnabled;
        internal string Selection;
    }
    internal class CheckBox : ComponentBase {
        internal Option<byte[]> Checkboximg;
        internal Option<byte[]> CheckboximgPressed;
        internal Option<byte[]> CheckboximgDisabled;
        internal bool IsEnabled;
        internal bool IsChecked;
    }
    internal class TextField : ComponentBase {
        internal Option<byte[]> image;
        internal string Text;
        internal string AssociatedKeyboardName;
        internal bool IsMultiLine;
        internal int MaxNoOfChars;
        internal string FontName;
        internal int FontSize;
        internal uint FontColor;
        internal bool IsEnabled;
        internal bool IsImage;

    }
    internal class SignatureField : ComponentBase {
        internal Option<byte[]> image;
        internal string hexstring;
        internal bool IsEnabled;
        internal int SignatureFieldNo;
    }
    internal class ComboBox : ComponentBase {
        internal List<string> CollectionText = new List<string>();
        internal List<string> SelectedText = new List<string>();
        internal List<string> Choices = new List<string>();

        internal bool IsEnabled;
        internal bool IsMultiSelect;
        internal string FontName;
        internal int FontSize;
        internal uint FontColor;
    }
    internal class ListBox : ComponentBase {
        internal List<string> CollectionText = new List<string>();
        internal List<string> SelectedText = new List<string>();
        internal List<string> Choices = new List<string>();
        internal bool IsEnabled;
        internal bool IsMultiSelect;
        internal string FontName;
        internal int FontSize;
        internal uint FontColor;
    }
    /// <summary>
    /// Unlike the other components, whose IsEnabled starts false, a Button starts enabled with
    /// green, dark green and gray colours unless these are overwritten.
    /// </summary>
    internal class Button : ComponentBase {
        internal string ButtonimgFile;
        internal string ButtonimgPressedFile;
        internal string ButtonimgDisabledFile;
        internal string Text;
        internal uint Colour = (uint)SKColors.Green;
        internal uint BackGroundcolor = (uint)SKColors.DarkGreen;
        internal uint Disabledcolor = (uint)SKColors.Gray;
        internal bool IsEnabled = true;
    }
    internal class Page {
        internal int PageNo;
        internal List<ComponentBase> Component = new List<ComponentBase>();

    }
}
