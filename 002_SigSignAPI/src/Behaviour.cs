namespace Sig.SignAPI
{
    using System;
    using System.Drawing;
    using LanguageExt;
    using Sig.DeviceAPI;
    using SkiaSharp;
    using Stamp;
    using static LanguageExt.Prelude;

    /// <summary>
    /// How a signature is made. The setters change this instance and return it for chaining; the
    /// SetPreliminaryHash, SetEncryptedAesKey and SetBioTextCompressed steps of a signing run
    /// return a changed copy.
    /// </summary>
    public abstract class Behaviour
    {

        internal bool swSign = true;

        internal Action<byte[]> digestAction;

        internal bool useTSA = false;

        internal string addressTSA = null;

        internal DocSign.Rectangle docSignRectangle = null;

        internal bool crop = true;

        internal TextBuilder stampTextBuilder = DefaultTextBuilder.Build;
        
        internal Font stampTextFont = SystemFonts.DefaultFont;

        internal Brush stampTextBrush = Brushes.Gray;

        internal bool stampDesired = false;

        internal Option<Rectangle> rectangle = None;

        internal SKTypeface stampTextTypeFace = SKTypeface.Default;

        internal SKColor stampTextColor = SKColors.Gray;

        internal SKImage externalSignatureImage = null;

        internal int imageQFactor = 1;

        internal byte[] preliminaryHash;

        internal byte[] encryptedAesKey;

        internal string bioTextCompressed;

        /// <summary>
        /// Raised by Click; a signing run waits for it as for a pad button.
        /// </summary>
        internal event UiClick uiClick;

        public static Behaviour GetDefault() => new DefaultBehaviour();

        public Behaviour DoHardwareSign()
        {
            swSign = false;
            return this;
        }

        public Behaviour DoDigestAction(Action<byte[]> digestAction)
        {
            this.digestAction = digestAction;
            return this;
        }

        public Behaviour UseTSA(string address = null)
        {
            useTSA = true;
            addressTSA = address;
            return this;
        }

        public Behaviour SignInDocument(DocSign.Rectangle docSignRectangle, bool crop = true)
        {
            this.docSignRectangle = docSignRectangle;
            this.crop = crop;

            return this;
        }

        public Behaviour Stamp(Brush brush = null, Font font = null, TextBuilder textBuilder = null)
        {
            stampDesired = true;
            if (font != null)
            {
                stampTextFont = font;
                stampTextTypeFace = SKTypeface.FromFamilyName(font.FontFamily.Name);
            }
            if (brush != null)
            {
                stampTextBrush = brush;
                if (brush is SolidBrush solidBrush)
                {
                    stampTextColor = new SKColor((uint)solidBrush.Color.ToArgb());
                }
            }
            if (textBuilder != null)
            {
                stampTextBuilder = textBuilder;
            }
            return this;
        }

        /// <summary>
        /// The signature rectangle on the pad.
        /// </summary>
        public Behaviour UseRectangle(Rectangle rectangle)
        {
            this.rectangle = Optional(rectangle);
            return this;
        }

        /// <summary>
        /// An image used in place of the one the pad captures.
        /// </summary>
        public Behaviour SetSignatureImage(SKImage signatureImage)
        {
            externalSignatureImage = signatureImage;
            return this;
        }

        /// <summary>
        /// The signature image is made this many times the field's size in points.
        /// </summary>
        public Behaviour SetImageQualityFactor(int imageQFactor)
        {
            this.imageQFactor = imageQFactor;
            return this;
        }

        /// <summary>
        /// Clicks a button for the signing run that waits on this behaviour.
        /// </summary>
        public Behaviour Click(ButtonKind kind)
        {
            uiClick?.Invoke(kind);
            return this;
        }

        internal Behaviour SetPreliminaryHash(byte[] preliminaryHash) =>
            With(b => b.preliminaryHash = preliminaryHash);

        internal Behaviour SetEncryptedAesKey(byte[] encryptedAesKey) =>
            With(b => b.encryptedAesKey = encryptedAesKey);

        internal Behaviour SetBioTextCompressed(string bioTextCompressed) =>
            With(b => b.bioTextCompressed = bioTextCompressed);

        private Behaviour With(Action<Behaviour> change)
        {
            var copy = (Behaviour)MemberwiseClone();
            change(copy);
            return copy;
        }
    }

    internal class DefaultBehaviour : Behaviour
    {
    }
}
