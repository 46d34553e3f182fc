using LanguageExt;
using Sig.DeviceAPI.Config;
using Sig.PdfClient;
using Sig.SignAPI.Stamp;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;

namespace Sig.SignAPI.Dialog
{
    /// <summary>
    /// Abstract so callers cannot construct it directly; GetDefault returns the only concrete type,
    /// whose constructor is internal.
    /// </summary>
    public abstract class Properties
    {
        /// <summary>
        /// Space between content (keyboard and display) and the left device screen border.
        /// </summary>
        public int LeftMargin { get; set; }

        /// <summary>
        /// Space between content (keyboard and display) and the right device screen border.
        /// </summary>
        public int RightMargin { get; set; }

        /// <summary>
        /// Space between content (keyboard and display) and the top device screen border.
        /// </summary>
        public int TopMargin { get; set; }

        /// <summary>
        /// Space between content (keyboard and display) and the bottom device screen border.
        /// </summary>
        public int BottomMargin { get; set; }

        /// <summary>
        /// The horizontal and vertical scroll value that is used in the display when scroll-button pressed.
        /// </summary>
        public int ScrollValue { get; set; } = 100;

        /// <summary>
        /// The Scroll button's icon (triangle) color.
        /// </summary>
        public Color ScrollButtonIconColor { get; set; } = Color.White;

        /// <summary>
        /// The Scroll button's background color.
        /// </summary>
        public Color ScrollButtonBackgroundColor { get; set; } = Color.Blue;

        /// <summary>
        /// The Scroll button's background color when pressed.
        /// </summary>
        public Color ScrollButtonBackgroundPressedColor { get; set; } = Color.DarkBlue;

        /// <summary>
        /// The check boxes info presentation color when clicked.
        /// </summary>
        public Color CheckBoxColor { get; set; } = Color.Blue;

        /// <summary>
        /// The radio buttons info presentation color when clicked.
        /// </summary>
        public Color RadioButtonColor { get; set; } = Color.Blue;

        /// <summary>
        /// The text fields info presentation color when clicked.
        /// </summary>
        public Color TextFieldColor { get; set; } = Color.Blue;

        /// <summary>
        /// The signature fields info presentation color when clicked.
        /// </summary>
        public Color SignatureFieldColor { get; set; } = Color.Blue;

        /// <summary>
        /// The text the user has entered with the desired keyboard-layout will be stored into the Text field after one of the following actions:
        /// <para>- 3 sec waiting on input hold when one any characters button are held.</para>
        /// <para>- being click on the check button.</para>
        /// <para>- being deliver/press on following buttons : Space, Tabulator, or Enter.</para>
        /// </summary>
        public TextCapture DefaultTextCapture { get; set; } = TextCapture.Keyboard;

        /// <summary>
        /// Keyboard names are matched as plain strings, so each default should be one of the
        /// entries in AvailableDefaultKeyboards, spelled exactly, including the ß in DeutschGroß.
        /// </summary>
        public string DefaultKeyboard { get; set; } = "Deutsch";
        public string DefaultCapsKeyBoard { get; set; } = "DeutschGroß";
        public string DefaultSymbolsAndNumbersKeyBoard { get; set; } = "NumericNSymbolsKeyBoard";

        /// <summary>
        /// Get-only, yet the array itself can still be changed in place, and every instance gets
        /// its own copy of the list.
        /// </summary>
        public string[] AvailableDefaultKeyboards { get; } = new[] { "Deutsch", "DeutschGroß", "English", "EnglishCaps", "NumericNSymbolsKeyBoard" };

        /// <summary>
        /// Off by default, so the save button only appears when a caller turns it on.
        /// </summary>
        public bool EnableSaveButton { get; set; } = false;

        /// <summary>
        /// Off by default; ViewDocumentAsync can override this per call through
        /// startSignatureButtonEnabled.
        /// </summary>
        public bool EnableStartSignButton { get; set; } = false;

        /// <summary>
        /// An instance method, so an existing Properties object is needed to reach it; each call
        /// returns a fresh object carrying only the initializer defaults and ignores this
        /// instance's settings.
        /// </summary>
        public Properties GetDefault() => new PropertiesImpl();
    }

    /// <summary>
    /// The sole concrete subclass, kept internal so GetDefault stays the public way to obtain
    /// settings.
    /// </summary>
    internal class PropertiesImpl : Properties
    {
        internal PropertiesImpl()
        {
        }
    }
}
