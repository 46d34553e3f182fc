/*
 * Outcome codes; Ok comes first and so is the enum's default value, 0.
 */
namespace Sig.PdfClient
{
    enum Error
    {
        Ok,
        InvalidId,
        InvalidField,
        InvalidSignature,
        MissingBioData,
        General,
        TextSearch,
        InvalidPageNumber,
        CouldNotAddSignatureField,
        HasNoSignature
    }
}
