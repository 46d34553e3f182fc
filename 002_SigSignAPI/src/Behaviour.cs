namespace Sig.SignAPI
{
    using System;
    using System.Drawing;

    using Stamp;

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
            }
            if (brush != null)
            {
                stampTextBrush = brush;
            }
            if (textBuilder != null)
            {
                stampTextBuilder = textBuilder;
            }
            return this;
        }
    }

    internal class DefaultBehaviour : Behaviour
    {
    }
}
