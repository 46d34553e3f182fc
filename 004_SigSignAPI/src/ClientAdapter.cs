/*
 * Adapts a PDF client to the signing flow, turning null results and false flags into Either
 * failures taken from Failed. Every lookup goes through GetSignatureField, which reads the
 * AcroForm. GetOrAddSignatureField creates a field only when that lookup fails and a position was
 * supplied, and then looks the field up again.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using LanguageExt;
using Sig.PdfClient;
using static LanguageExt.Prelude;

namespace Sig.SignAPI
{
  internal static class ClientAdapter
  {
    internal static uint GetArgb32Color(this ITextAppearance ta)
    {
      // Scales a channel by 255, truncates and wraps. For example, 0.5 gives 127, 1.0 gives 255
      // and 2.0 gives 510 % 256 = 254, and Math.Abs drops any sign. Alpha is fixed at 0xff.
      static int To255Fraction(double color) => (int)(255.0 * Math.Abs(color)) % 256;
      return (uint)(0xff000000 | (To255Fraction(ta.Red) << 16)
          | (To255Fraction(ta.Green) << 8) | To255Fraction(ta.Blue));
    }

    internal static async Task<Either<Fail, SignatureField>> GetOrAddSignatureField(
      this IClient client, string name, Option<FieldPosition> fieldPosition)
    {
      Either<Fail, SignatureField> signatureField = 
        await client.GetSignatureField(name).NoSync();
      // Any lookup failure, not only a missing field, leads to the add path. With no position the
      // result is ToAddSignatureField.
      return signatureField.IsRight 
        ? signatureField 
        : await fieldPosition.ToEither<Fail>(Failed.ToAddSignatureField)
          .BindAsync(theFieldPosition => 
            ClientAdapter.AddSignatureField(client, name, theFieldPosition))
          .BindAsync(_ => client.GetSignatureField(name)).NoSync();
    }
    
    internal static async Task<Either<Fail, FieldPosition>> 
      GetSignatureFieldPosition(this IClient client, string signFieldName) =>
      await client.GetSignatureField(signFieldName).MapAsync(
        signatureField => signatureField.Position).NoSync();

    private static async Task<Either<Fail, SignatureField>> GetSignatureField(
      this IClient client, string signFieldName) =>
      Optional(await client.GetAcroFormAsync().NoSync()).ToEither<Fail>(
          Failed.ToGetAcroForm).Bind(
          acroForm => 
            Optional(acroForm.Fields.Where(field => field is SignatureField)
              .Where(field => field.Name.Equals(signFieldName))
              .Cast<SignatureField>().FirstOrDefault()).ToEither<Fail>(Failed.ToGetSignatureField)
      );

    private static async Task<Either<Fail, Unit>> AddSignatureField(
      this IClient client, string name, FieldPosition position) => 
      name.Contains('.')
        ? Failed.ToAddSignatureField
        : await client.AddSignatureFieldAsync(name, position).NoSync()
          ? Unit.Default
          : Failed.ToAddSignatureField;

    internal static async Task<Option<IPageDimension>> GetPageDimension(
      this IClient client, int pageNumber) => 
      Optional((await client.GetPagesAsync().NoSync())?.ElementAtOrDefault(pageNumber));
  }
}
