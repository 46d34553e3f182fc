/*
 * Keeps a PrintArgs in a mutable holder; ChangePrintService replaces it and returns the holder for
 * chaining.
 */
namespace Sig.PdfClient.Wrapper;

internal class BoxedPrintArgs
{
    public PrintArgs printArgs;
    internal BoxedPrintArgs ChangePrintService(string printservice)
    {
        printArgs = printArgs!.PrintService(printservice);
        return this;
    }
}
