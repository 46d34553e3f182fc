/*
 * Holds the font, size and color for text; a gray level has no field of its own and is read from
 * the Green component.
 */
namespace Sig.PdfClient {
  internal class TextAppearance: ITextAppearance {
    public Font Font { get; internal set; }
    public int FontSize { get; internal set; }

    public double Red { get; internal set; }
    public double Green { get; internal set; }
    public double Blue { get; internal set; }
    public bool IsGray { get; internal set; }
    public double Gray => this.Green;

    internal TextAppearance(Font font) {
      this.Font = font;
    }
    internal TextAppearance(int fontIndex) {
      // An index that matches no named Font member falls back to HELVETICA instead of being cast
      // to an unnamed enum value.
      if (typeof(Font).IsEnumDefined(fontIndex)) {
        this.Font = (Font)fontIndex;
      } else {
        this.Font = Font.HELVETICA;
      }
    }
  }
}
