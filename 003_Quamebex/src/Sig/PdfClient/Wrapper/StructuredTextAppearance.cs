/*
 * Flattens an ITextAppearance into a fixed-layout struct of font, size and color values for
 * marshaling.
 */
using System.Runtime.InteropServices;

namespace Sig.PdfClient.Wrapper;

/// <summary>
/// Sequential layout keeps the fields in declared order, so the unmanaged side sees them in this
/// sequence.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct StructuredTextAppearance
{
    private readonly int Font;
    private readonly int FontSize;
    private readonly double Red;
    private readonly double Green;
    private readonly double Blue;
    private readonly double Gray;
    private readonly int IsGray;

    private StructuredTextAppearance(ITextAppearance textAppearance)  
    {
        this.Font = (int) textAppearance.Font;
        this.FontSize = textAppearance.FontSize;
        this.Red = textAppearance.Red;
        this.Green = textAppearance.Green;
        this.Blue = textAppearance.Blue;
        this.Gray = textAppearance.Gray;
        // The flag is stored as an int: 1 for gray and 0 otherwise.
        this.IsGray = textAppearance.IsGray ? 1 : 0;
    }

    internal static StructuredTextAppearance Of(ITextAppearance textAppearance) => new(textAppearance);
    
} 
