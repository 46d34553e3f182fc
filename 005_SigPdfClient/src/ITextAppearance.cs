/*
 * Read-only text styling for a field: font, integer font size, and red, green, blue and gray
 * components with an IsGray flag.
 */
namespace Sig.PdfClient
{
    public interface ITextAppearance
    {
        Font Font { get; }
  int FontSize { get; }
        double Red { get; }
        
        double Green { get; }
        
        double Blue { get; }
        
        double Gray { get; }
        
        bool IsGray { get; }
    }
}
