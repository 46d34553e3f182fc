/*
 * Class holders, each wrapping one Text or TextArgs value so it can be shared and reassigned.
 */
namespace Sig.PdfClient.Wrapper;

internal class BoxedText
{
    public Text text;
}

internal class BoxedTextArgs
{
    public TextArgs textArgs;
}
