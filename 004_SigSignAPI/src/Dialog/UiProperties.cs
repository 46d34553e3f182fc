/*
 * Holds dialog margins, colors, keyboard choices and button switches as an abstract base with
 * settable defaults. Each color is stored as a 32-bit ARGB unsigned integer seeded from a
 * SkiaSharp color. A paired System.Drawing.Color property converts to and from that integer, so
 * both views read and write one backing value. GetDefault returns a fresh PropertiesImpl, the only
 * subclass shown, whose internal constructor keeps code outside this assembly from creating it
 * directly.
 */
#nullable enable

using Sig.DeviceAPI;
using SkiaSharp;

using System;

namespace Sig.SignAPI.Dialog;

public abstract class Properties
{
    #region Export

    public int LeftMargin { get; set; }

    public int RightMargin { get; set; }

    public int TopMargin { get; set; }

    public int BottomMargin { get; set; }

    /// <summary>
    /// Defaults to 100; the setter places no range on it.
    /// </summary>
    public int ScrollValue { get; set; } = 100;

    /// <summary>
    /// uint is not CLS-compliant, hence the attribute; the Color property below gives a
    /// CLS-compliant view of the same value.
    /// </summary>
    [CLSCompliant(false)]
    public uint ScrollButtonIconColorArgb32 { get; set; } = (uint) SKColors.White;

    public System.Drawing.Color ScrollButtonIconColor
    {
        // In the default unchecked context the int cast keeps the bits: opaque white 0xFFFFFFFF
        // becomes -1, and FromArgb reads that back as alpha, red, green and blue all 255.
        get => System.Drawing.Color.FromArgb((int) ScrollButtonIconColorArgb32);
        set => ScrollButtonIconColorArgb32 = (uint) value.ToArgb();
    }

    [CLSCompliant(false)]
    public uint ScrollButtonBackgroundColorArgb32 { get; set; } = (uint) SKColors.Blue;
    public System.Drawing.Color ScrollButtonBackgroundColor
    {
        get => System.Drawing.Color.FromArgb((int) ScrollButtonBackgroundColorArgb32);
        set => ScrollButtonBackgroundColorArgb32 = (uint) value.ToArgb();
    }

    [CLSCompliant(false)]
    public uint ScrollButtonBackgroundPressedColorArgb32 { get; set; } = (uint) SKColors.DarkBlue;
    public System.Drawing.Color ScrollButtonBackgroundPressedColor
    {
        get => System.Drawing.Color.FromArgb((int) ScrollButtonBackgroundPressedColorArgb32);
        set => ScrollButtonBackgroundPressedColorArgb32 = (uint) value.ToArgb();
    }

    [CLSCompliant(false)]
    public uint CheckBoxColorArgb32 { get; set; } = (uint) SKColors.Blue;
    public System.Drawing.Color CheckBoxColor
    {
        get => System.Drawing.Color.FromArgb((int) CheckBoxColorArgb32);
        set => CheckBoxColorArgb32 = (uint) value.ToArgb();
    }

    [CLSCompliant(false)]
    public uint RadioButtonColorArgb32 { get; set; } = (uint) SKColors.Blue;
    public System.Drawing.Color RadioButtonColor
    {
        get => System.Drawing.Color.FromArgb((int) RadioButtonColorArgb32);
        set => RadioButtonColorArgb32 = (uint) value.ToArgb();
    }

    [CLSCompliant(false)]
    public uint TextFieldColorArgb32 { get; set; } = (uint) SKColors.Blue;
    public System.Drawing.Color TextFieldColor
    {
        get => System.Drawing.Color.FromArgb((int) TextFieldColorArgb32);
        set => TextFieldColorArgb32 = (uint) value.ToArgb();
    }

    [CLSCompliant(false)]
    public uint SignatureFieldFieldColorArgb32 { get; set; } = (uint) SKColors.Blue;
    public System.Drawing.Color SignatureFieldColor
    {
        get => System.Drawing.Color.FromArgb((int) SignatureFieldFieldColorArgb32);
        set => SignatureFieldFieldColorArgb32 = (uint) value.ToArgb();
    }

    public TextCapture DefaultTextCapture { get; set; }

    /// <summary>
    /// Keyboard names are plain strings, and the setters do not check them against
    /// AvailableDefaultKeyboards, so any name is stored as given.
    /// </summary>
    public string DefaultKeyboard { get; set; }   = "Deutsch";

    public string DefaultCapsKeyBoard { get; set; } = "DeutschGroß";

    public string DefaultSymbolsAndNumbersKeyBoard { get; set; } = "NumericNSymbolsKeyBoard";

    /// <summary>
    /// Each instance builds its own array, so replacing an entry in one instance's list leaves
    /// other instances unchanged.
    /// </summary>
    public string[] AvailableDefaultKeyboards { get; } = new [] { "Deutsch",
                                                                  "DeutschGroß",
                                                                  "English",
                                                                  "EnglishCaps",
                                                                  "NumericNSymbolsKeyBoard"};

    public bool EnableSaveButton { get; set; }

    public bool EnableStartSignButton { get; set; }
    #endregion // Export

    /// <summary>
    /// Instance method, so an existing Properties object is needed; each call returns a new object
    /// holding only the initializer defaults.
    /// </summary>
    public Properties GetDefault() => new PropertiesImpl();
}

class PropertiesImpl: Properties
{
    /// <summary>
    /// Internal constructor limits creation to this assembly.
    /// </summary>
    internal PropertiesImpl() {}
}
