/*
 * Immutable value struct holding a rectangle's row and column bounds, its page number and the page
 * size, built from a FieldPosition or a page dimension. Size gives its unmanaged byte size through
 * Marshal.SizeOf, and the implicit operator converts it back into a FieldPosition.
 */
using System.Runtime.InteropServices;

namespace Sig.PdfClient.Wrapper;

public struct StructuredFieldPosition
{
    public readonly double Row0, Column0, Row1, Column1;
    public readonly int PageNumber;
    public readonly double PageWidth, PageHeight;

    private StructuredFieldPosition(
        double row0, double column0, double row1, double column1, int pageNumber, double pageWidth, double pageHeight)
    {
        this.Row0 = row0;
        this.Column0 = column0;
        this.Row1 = row1;
        this.Column1 = column1;
        this.PageNumber = pageNumber;
        this.PageWidth = pageWidth;
        this.PageHeight = pageHeight;
    }

    static private StructuredFieldPosition Of(
        double row0, double column0, double row1, double column1, int pageNumber,  double pageWidth, double pageHeight)
    {
        return new StructuredFieldPosition(row0, column0, row1, column1, pageNumber, pageWidth, pageHeight);
    }

    /// <summary>
    /// Page width and height are left at 0.0 when they are not supplied.
    /// </summary>
    static private StructuredFieldPosition Of(
        double row0, double column0, double row1, double column1, int pageNumber)
    {
        return new StructuredFieldPosition(row0, column0, row1, column1, pageNumber, 0.0, 0.0);
    }
    
    internal static StructuredFieldPosition Of(FieldPosition fieldPos)
    {
        return new StructuredFieldPosition(
            fieldPos.Row0, fieldPos.Column0, fieldPos.Row1, fieldPos.Column1, fieldPos.PageNumber,
            fieldPos.PageWidth, fieldPos.PageHeight);
    }

    /// <summary>
    /// Covers the whole page: Row1 takes the height and Column1 the width, so a 595 by 842 page
    /// gives rows 0 to 842 and columns 0 to 595.
    /// </summary>
    internal static StructuredFieldPosition Of(IPageDimension pageDimension)
    { 
        return new StructuredFieldPosition(
            0, 0, pageDimension.Height, pageDimension.Width, pageDimension.PageNumber,
            pageDimension.Width, pageDimension.Height);    }

    internal static int Size => Marshal.SizeOf<StructuredFieldPosition>(); 
    
    /// <summary>
    /// Only the bounds and page number carry over, so PageWidth and PageHeight are dropped.
    /// </summary>
    public static implicit operator FieldPosition(StructuredFieldPosition x)
    {
        return new (x.Row0, x.Column0, x.Row1, x.Column1) { PageNumber = x.PageNumber };
    }
}
