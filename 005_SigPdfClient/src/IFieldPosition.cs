namespace Sig.PdfClient
{
    /// <summary>
    /// Provides rectangle holding a field in units of points, starting at left edge, top edge of a document page
    /// (horizontally zero offset, vertically 0).
    /// A negative x direction is to the left of page, a negative y direction is above page.
    /// <dl>
    /// <dt> Point </dt> <dd> 1/72 of an inch, circa 1/28 centimeter</dd>
    ///<dt> US Letter, default document dimensions  </dt> <dd>612 x 792 points, 8 1/2 x 11 inches, circa 21 x 28 centimeter</dd>
    ///<dt> A4, iso dimensions</dt><dd> 595.3 x 841.9 points, circa 21 x 30 centimeter</dd>
    ///<dt> Common dimension A4 </dt> <dd> 593 x 840 points, circa 21 x 30 centimeter</dd>
    ///<dt> Portrait orientation </dt> <dd> 8.5 inches left/right first, vertical dimension last, A4: 21 x 30 </dd>
    ///<dt> Landscape orientation</dt> <dd> vertical dimension first </dd>
    /// </dl>
    /// </summary>
    public interface IFieldPosition
    {
        /// <summary>
        /// Row0 and Column0 are the top-left corner and Row1 and Column1 the bottom-right, in
        /// points.
        /// </summary>
        double Row0 { get; }
        double Column0 { get; }
        double Row1 { get; }
        double Column1 { get; }
        double Width { get; }
        double Height { get; }
    }
}
