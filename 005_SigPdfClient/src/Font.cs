/*
 * The fourteen standard PDF base fonts, each with an explicit value from 0 to 13, so a value's
 * meaning does not depend on declaration order.
 */
namespace Sig.PdfClient
{
    public enum Font
    {
        COURIER_BOLD_OBLIQUE = 0,
        COURIER_BOLD = 1,

        COURIER_OBLIQUE = 2,

        COURIER = 3,

        HELVETICA_BOLD_OBLIQUE = 4,

        HELVETICA_BOLD = 5,

        HELVETICA_OBLIQUE = 6,

        HELVETICA = 7,

        // ReSharper disable once InconsistentNaming
        SYMBOL = 8,

        TIMES_BOLD_ITALIC = 9,

        TIMES_BOLD = 10,

        TIMES_ITALIC = 11,

        TIMES_ROMAN = 12,

        ZAPF_DINGBATS = 13
    }
}
