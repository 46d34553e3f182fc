/*
 * Holds a field rectangle as its smaller corner (Row0, Column0) and larger corner (Row1, Column1)
 * on a page. It converts to and from the service Position message, which stores an origin plus
 * width and height.
 */
using System;

namespace Sig.PdfClient
{
    public class FieldPosition : IFieldPosition, IPageDimension
    {
        public double Row0 { get; set; }
        public double Column0 { get; set; }
        public double Row1 { get; set; }
        public double Column1 { get; set; }

        public double Width => Column1 - Column0;
        public double Height => Row1 - Row0;
        public int PageNumber { get; set; }
        public double PageWidth { get; }
        public double PageHeight { get; }

        public FieldPosition()
        {
        }

        /// <summary>
        /// Orders each pair so that Row0 &lt;= Row1 and Column0 &lt;= Column1. For example, (10, 5,
        /// 2, 20) gives rows 2..10 and columns 5..20, so Height is 8 and Width is 15.
        /// </summary>
        public FieldPosition(double row0, double column0, double row1, double column1)
        {
            Row0 = Math.Min(row0, row1);
            Column0 = Math.Min(column0, column1);

            Row1 = Math.Max(row0, row1);
            Column1 = Math.Max(column0, column1);
        }

        /// <summary>
        /// Only this constructor sets PageWidth and PageHeight; the other constructors leave them
        /// at 0.
        /// </summary>
        internal FieldPosition(Com.So.PdfService.Position position)
        {
            Row0 = position.Row;
            Column0 = position.Column;
            Row1 = Row0 + position.Height;
            Column1 = Column0 + position.Width;
            PageNumber = position.Page;
            PageWidth = position.PageWidth;
            PageHeight = position.PageHeight;
        }

        internal Com.So.PdfService.Position ToMessagePosition() => new Com.So.PdfService.Position
        {
            Row = Row0,
            Column = Column0,
            Height = Row1 - Row0,
            Width = Column1 - Column0,
            Page = PageNumber,
            PageWidth = PageWidth,
            PageHeight = PageHeight
        };
    }
}
