/*
 * Looks up a named signature field in a PDF's AcroForm through an IClient. If the field is not
 * found, it asks the client to add one at the given position and then looks it up again. Every
 * step returns Either with a Fail on the left, so the first failure ends the chain.
 */
using System.Linq;
using System.Threading.Tasks;
using LanguageExt;
using Sig.PdfClient;
using static LanguageExt.Prelude;
using static LanguageExt.TaskExtensions;

namespace Sig.SignAPI
{
    internal static class ClientAdapter
    {
        internal static async Task<Either<Fail, SignatureField>> GetOrAddSignatureField(this IClient client,
            string name, FieldPosition position)
        {
            var result = await GetSignatureField(client, name)
                .NoSync();

            // Any Left from the lookup leads to the add path, including a missing AcroForm.
            if (result.IsRight) return result;

            return await AddSignatureField(client, name, position)
                .Bind(_ => GetSignatureField(client, name)).NoSync();
        }

        private static async Task<Either<Fail, SignatureField>> GetSignatureField(this IClient client,
            string signFieldName)
        {
            // A null AcroForm becomes ToGetAcroForm. Otherwise the result is the first
            // SignatureField whose Name equals signFieldName exactly, or ToGetSignatureField if
            // there is none.
            return Optional(await client.GetAcroFormAsync().NoSync())
                .ToEither<Fail>(Failed.ToGetAcroForm)
                .Bind(acroForm => Optional(acroForm.Fields.Where(field => field is SignatureField)
                        .Where(field => field.Name.Equals(signFieldName))
                        .Cast<SignatureField>()
                        .FirstOrDefault())
                    .ToEither<Fail>(Failed.ToGetSignatureField));
        }

        private static async Task<Either<Fail, Unit>> AddSignatureField(this IClient client, string name,
            FieldPosition position)
        {
            // A name containing a dot is refused before the client is called.
            if (name.Contains('.'))
                return Failed.ToAddSignatureField;

            return await client.AddSignatureFieldAsync(name, position).NoSync()
                ? Unit.Default
                : Failed.ToAddSignatureField;
        }
    }
}
