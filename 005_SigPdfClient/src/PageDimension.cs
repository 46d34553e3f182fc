/*
 * Page size taken from a service Page message. PageNumber is not set here and stays 0 until
 * assigned internally.
 */
namespace Sig.PdfClient
{
    internal class PageDimension : IPageDimension
    {
        public double Width { get; internal set; }
        public double Height { get; }
        public int PageNumber { get; internal set; }

        internal PageDimension(Com.So.PdfService.Page comPage)
        {
            Width = comPage.Width;
            Height = comPage.Height;
        }
    }
}
