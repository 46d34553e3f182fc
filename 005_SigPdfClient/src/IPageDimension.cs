namespace Sig.PdfClient
{
    /// <summary>
    /// Page dimensions in units of points (1/72 of an inch).
    /// </summary>
    public interface IPageDimension
    {
        double Width { get; }
        double Height { get; }

        /// <summary>
        /// Page number that the dimensions refer to.
        /// </summary>
        int PageNumber { get; }
    }
}
