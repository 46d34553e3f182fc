using System;
using System.Runtime.CompilerServices;
using SimpledialogFrameWork.Graphics.Skia;
using SkiaSharp;



/* Developer's note: All Data definitions of Classes, structure, enums methods used
 * from outside would go here.
 */

/*
 * @file
 * @brief Exposing the enums, structures, classes and definitions used by the SimpleDialog Apis
 */
[assembly: InternalsVisibleTo("SDFW_Tests")]

namespace SimpledialogFrameWork
{
    /// <summary>
    /// Values after NoComponent = 0 are numbered in order by position. Inserting or reordering
    /// members changes the numbers of those that follow.
    /// </summary>
    public enum SDFWComponentType
    {
        NoComponent = 0,
        Scene,
        Button,
        RadioButton,
        CheckBox,
        KeyBoard,
        TextField,
        Label,
        Image,
        Rectangle,
        RichText,
        Box,
        ComboBox,
        LabelBox,
        ListBox,
        // The names the signing dialog uses.
        SDFW_BUTTON = Button,
        SDFW_CHECKBOX = CheckBox,
        SDFW_RADIOBUTTON = RadioButton,
        SDFW_TEXTFIELD = TextField,
        SDFW_LABEL = Label,
        SDFW_IMAGE = Image,
        SDFW_RECTANGLE = Rectangle,
        SDFW_RICHTEXT = RichText,
        SDFW_BOX = Box,
        SDFW_COMBOBOX = ComboBox,
        SDFW_LIST = ListBox,
        SDFW_KEYBOARD = KeyBoard,
    }

    /// <summary>
    /// Values run from 0, so One is 0 and Three is 2. They are not the count of buttons.
    /// </summary>
    public enum NumberOfMessageBoxButtons
    {
        One, Two, Three,
        SDFW_OK = One
    }

    /// <summary>
    /// The explicit values tie up and down to 0 and 1.
    /// </summary>
    public enum PenEventType
    {
        PenUp = 0,
        PenDown = 1
    }

    /// <summary>
    /// Says whether the previous image is kept (0) or cleared (1) before the next one is shown.
    /// </summary>
    public enum DispalyOPtion
    {
        RetainPreviousImage = 0,
        ClearPreviousImage = 1,
        SDFW_NoTrigger = RetainPreviousImage,
        SDFW_Trigger = ClearPreviousImage
    }

    public enum DispalyBuffer
    { Shadow, Current }

    /// <summary>
    /// The values are explicit, from 0 to 3. Keep them if they are stored or compared as numbers.
    /// </summary>
    public enum ComponentTouchState
    {
        None = 0,
        Pressed = 1,
        Valid = 2,
        Released = 3
    }
    
    
    /// <summary>
    /// @enum SimpleDialog system errors
    /// </summary>
    public enum Error
    {
        /// <summary>
        /// SUCCESS is 0 and every later error takes the next number in declaration order. New codes
        /// belong at the end so existing numbers stay the same.
        /// </summary>
        SUCCESS = 0,
        GENERAL_FAILURE,
        FileNotFound,
        SceneNotInitialized,
        ComponentNotInitialized,
        SceneAlreadyExists,
        ComponentNameAlreadyExists,
        ComponentDoesNotExists,
        SimpledialogFrameWorkNotInitialized,
        InvalidRadioButtonGroup,
        InvalidSceneName,
        InvalidComponentName,
        InvalidComponentType,
        NoSignBoxIsActive,
        SignatureCaptureActive,
        UnknownPad,
        OK = SUCCESS
    }

    /// <summary>
    /// @enum FontStyle
    /// @brief Font Attributes used by SimpleDialog
    /// </summary>
    [Flags]
    public enum FontStyle
    {
        Normal,
        Italic,
        Bold,
        Underline = 4
    }

    internal delegate SKImage RedrawButton(SimpleDialogFWButton button, bool pressed);
}
