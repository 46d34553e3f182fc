using System;
using System.Collections.Immutable;
using System.Threading.Tasks;
using LanguageExt;

namespace Sig.PdfClient
{
    public static class IClientEx
    {
        /// <summary>
        /// Yields an empty array when the client is not the built-in Client or when rendering
        /// returns None.
        /// </summary>
        public static Task<byte[]> RenderPageToOctets(this IClient client, int page, int dpi) =>
            (client as Client)
            ?.RenderPageToMemoryStreamAsync(page, dpi)
            .MapAsync(x => x.ToArray())
            .IfNone(new byte[0])
            ?? Task.FromResult(new byte[0]);

        /// <summary>
        /// Other IClient implementations get false without any drawing.
        /// </summary>
        public static Task<bool> DrawImageFromOctets(this IClient client, FieldPosition position, byte[] image)
            => (client as Client)?.DrawImage(position, image) ?? Task.FromResult(false);

        [Obsolete("For testing.")]
        public static Task<string?> PrintPath(this IClient client)
            => (client as Client)?.PrintPathRpc() ?? Task.FromResult<string?>(null);

        /// <summary>
        ///  When the parameter <code>path</code> is null, the document currently loaded from the service will be used.
        /// The call requests the service the print the document at path. The call will show
        /// a printer dialog.
        /// </summary>
        /// <returns>Upon success, cbPrinterReturnOk else cbPrinterReturnCancel</returns>
        public static Task<int?> Print(this IClient client, string? path = null)
            => (client as Client)?.PrintDocAtPath(path) ?? Task.FromResult((int?) null);

        /// <summary>
        /// When the parameter <code>path</code> is null, the document currently loaded from the service will be used.
        /// The call requests the service the print the document at path. The call will print
        /// using the printer as specified.
        /// </summary>
        /// <returns>Upon success, cbPrinterReturnOk</returns>
        public static Task<int?> Print(this IClient client, PrintArgs printArgs)
            => (client as Client)?.PrintDocAs(printArgs) ?? Task.FromResult((int?) null);

        [Obsolete("For testing")]
        public static Task<ImmutableList<string>> PrintServices(this IClient client)
            => (client as Client)?.PrintServicesRpc() ?? Task.FromResult(ImmutableList<string>.Empty);

        /// <summary>
        /// Returns Text.Failed, with Invalid set, when the client is not the built-in Client.
        /// </summary>
        public static Task<Text> ExtractText(this IClient client, TextArgs textArgs)
            => (client as Client)?.ExtractTextRpc(textArgs) ?? Task.FromResult(Text.Failed);

        public static Task<Text> ExtractText(this IClient client)
            => client.ExtractText(TextArgs.Default);
    }
}
