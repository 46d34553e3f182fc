/*
 * Wraps a gRPC PDF service, so a caller can connect, load a PDF, read its pages, form fields and
 * text, update fields, draw images, sign, print and extract text. Every instance gets a random
 * GUID at construction, and its bytes travel as Id in each request so the service can keep each
 * client's document apart, while all instances share one static channel that ConnectAsync sets up.
 * Connecting probes the port first; if that fails it starts the local service and retries, and TLS
 * is accepted only for a chain ending in the certificate read from the service package. Large
 * payloads go up in chunks of at most 64 KiB with a running Count, and streamed replies are joined
 * into a MemoryStream. Signing passes through PrepareSignatureAsync (image up, message digest
 * back), SignDetachedAsync (encoded CMS SignedData up) and GetSignatureAsync (CMS and digest
 * back). Most RPC failures are caught, logged and turned into null, false, -1 or None rather than
 * thrown.
 */
using Google.Protobuf;
using Grpc.Core;
using Grpc.Net.Client;
using LanguageExt;
using NLog;
using Sig.Crypto;
using Quamebex.PdfService;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using static LanguageExt.Prelude;
using static Sig.Crypto.CmsHelper;

namespace Sig.PdfClient
{
    using Com.So.PdfService;
    using ServiceClient = Com.So.PdfService.PdfService.PdfServiceClient;
    using static TaskExtensions;

    internal partial class Client : IClient, IDisposable
    {
        /// <summary>
        /// Port used by the public ConnectAsync when the caller gives none; it is also the port
        /// handed to Connector.StartService on that path.
        /// </summary>
        public const int DefaultPort = 50051;
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Consulted by DemoStampIfDemoLicense; as set here it always returns true, so each
        /// signature image goes through DemoStamper.Stamp.
        /// </summary>
        static Func<bool> DemoStamp = () => true;

        #region public Property(ies)
        /// <summary>
        /// Only this class can change it, through the private setter.
        /// </summary>
        public bool IsConnected { get; private set; }
        #endregion public Property(ies)

        /// <summary>
        /// Static, so it is shared by every Client; each successful connect through the public
        /// ConnectAsync replaces it, and clients made earlier then send their calls over the new
        /// channel too.
        /// </summary>
        static GrpcChannel channel;
        /// <summary>
        /// Upper bound for each streamed request chunk in LoadPdfAsync, PrepareSignatureAsync,
        /// SignDetachedAsync and DrawImage; a 150000-byte payload goes as chunks of 65536, 65536
        /// and 18928 bytes with Count 0, 1 and 2.
        /// </summary>
        const int chunkSize = 65536; // 64kB
        /// <summary>
        /// Set in the constructor, so it holds a value for the object's whole life.
        /// </summary>
        Guid? guid;
        /// <summary>
        /// The 16 bytes of guid, built once and reused as the Id of every request this instance
        /// sends.
        /// </summary>
        ByteString guidByteString;

        /// <summary>
        /// Sends a synchronous Free for this client's Id; any exception is logged and turned into
        /// false, so callers such as Dispose never see it throw.
        /// </summary>
        bool TryFree()
        {
            try
            {
                var client = new ServiceClient(channel);
                var req = new FreeRequest { Id = guidByteString };
                client.Free(req);
                logger.Info("Freeing successful.");
                return true;
            }
            catch (Exception e)
            {
                logger.Error(e, "Freeing failed.");
                return false;
            }
        }

        /// <summary>
        /// Frees only this client's session on the service; the shared static channel is left open
        /// for other instances.
        /// </summary>
        public void Dispose()
        {
            TryFree();
        }


        void GenerateGuid()
        {
            guid = Guid.NewGuid();
            // guid was assigned on the line before, so the conditional access always yields the
            // GUID's 16 bytes here.
            guidByteString = ByteString.CopyFrom(guid?.ToByteArray());
        }

        /// <summary>
        /// Private, so outside code gets instances only through ConnectAsync, whose InitClient
        /// delegate calls this.
        /// </summary>
        Client()
        {
            GenerateGuid();
        }
        /// <summary>
        /// The step ConnectAsync runs once a port has answered; it makes the channel and the Client
        /// for that address and port.
        /// </summary>
        delegate Client InitClient(string address, int port);
        /// <summary>
        /// Chosen when no channel options could be built, so ConnectAsync returns null even when
        /// the port is reachable.
        /// </summary>
        static InitClient Null = (address, port) => null;

        /// <summary>
        /// Probes the port up to count times and stops at the first success. With timeout 7000 and
        /// count 4 it makes at most four probes, each failed one followed by a 7-second wait.
        /// </summary>
        async static Task<bool>
        DoConnectionAttempts(string address, int port, int timeout, int count)
        {
            // count of zero or less means no probe at all, and the recursion ends here.
            if (count <= 0)
                return false;

            if (await Connector.IsSocketConnectable(address, port, timeout).NoSync())
                return true;

            // A refused connect fails at once, so each probe waits out its timeout before the next.
            await Task.Delay(timeout).NoSync();

            // The pre-decrement passes count minus one, so the recursion depth equals the starting
            // count.
            return await DoConnectionAttempts(address, port, timeout, --count);
        }

        /// <summary>
        /// Public entry point: builds TLS options, picks the init step, then hands over to the
        /// overload that probes and possibly starts the service.
        /// </summary>
        internal async static Task<Client>
        ConnectAsync(string address = "localhost", int port = DefaultPort)
        {
            // Null when the service certificate cannot be read, which selects the Null init step
            // below.
            GrpcChannelOptions channelOptions = GetChannelOptions();
            var initClient = channelOptions is null
                ? Null
                : new InitClient((address, port) =>
                    {
                        // The static channel is only assigned when this delegate runs, that is
                        // after a probe succeeded, and it always uses the https scheme.
                        channel = GrpcChannel.ForAddress($"https://{address}:{port}", channelOptions);
                        return new Client();
                    }
                    );
            
            // A null address falls back to localhost; port has no such fallback.
            return await ConnectAsync(address ?? "localhost", port, initClient);
        }

        /// <summary>
        /// Returns the Client from initClient, or null when no probe succeeds or initClient itself
        /// yields null.
        /// </summary>
        async static Task<Client>
        ConnectAsync(string address, int port, InitClient initClient)
        {
            logger.Info("checking IsSocketConnectable");
            // First check: one 3-second probe at the address the caller gave.
            if (await Connector.IsSocketConnectable(address, port, 3000).NoSync())
            {
                logger.Info("IsSocketConnectable successful");
                return initClient(address, port);
            }
            else
            {
                // When the given address does not answer, the service is started with this port
                // and all later probes and the connect go to localhost, whatever address was asked
                // for.
                Connector.StartService(port);
                logger.Info("DoConnectionAttempts with 4 counts");
                // Up to four probes with 7-second waits, so roughly half a minute or more before
                // giving up.
                if (await DoConnectionAttempts("localhost", port, 7000 /*7secs*/, 4).NoSync())
                {
                    logger.Info("DoConnectionAttempts Successful");
                    return initClient("localhost", port);
                }
                else
                {
                    logger.Error("DoConnectionAttempts Failed");
                    // Callers must check for null; no exception reports the failed connect.
                    return null;
                }
            }
        }

       /// <summary>
       /// Builds the channel options whose HTTP handler pins the service's root certificate;
       /// returns null when the certificate cannot be parsed.
       /// </summary>
       static GrpcChannelOptions GetChannelOptions()
        {
            var pemStr = Quamebex.PdfService.Certificate.Read();
            // The PEM text is turned into bytes with the platform's default encoding before
            // parsing.
            var octets = Encoding.Default.GetBytes(pemStr);
            var cert = PemHelper.GetCertificate(octets);

            // A null certificate makes ConnectAsync use the Null init step, so no client is made.
            if (cert is null)
            {
                logger.Error("Service certificate not found.");
                return null;
            }
                
            // Server certificates on this channel are judged only by the callback from
            // GetValidator.
            var httpClientHandler = new HttpClientHandler();
            httpClientHandler.ServerCertificateCustomValidationCallback = Client.GetValidator(cert);
            return new GrpcChannelOptions { HttpHandler = httpClientHandler };
        }

        /// <summary>
        /// Makes the TLS callback around rootCert: a server passes when the last certificate of the
        /// chain it sees has rootCert's thumbprint and the chain then builds with revocation checks
        /// off and unknown authorities allowed.
        /// </summary>
        private static Func<HttpRequestMessage, X509Certificate2, X509Chain, System.Net.Security.SslPolicyErrors, bool> GetValidator(X509Certificate2 rootCert)
        {
            return (message, cert, chain, policy) =>
            {
                // ChainElements runs from the end-entity certificate to the root, so the last
                // entry is the root; an empty chain gives a null thumbprint and the comparison
                // fails.
                var result = GetChainCerts(chain).LastOrDefault()?.Thumbprint == rootCert.Thumbprint;
                // The policy is changed before Build below, so the rebuild skips revocation
                // lookups and accepts a root that is not in the system store.
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                chain.ChainPolicy.VerificationFlags = X509VerificationFlags.AllowUnknownCertificateAuthority;
                // Because of the short-circuit, Build runs only when the thumbprint already
                // matched.
                return result && chain.Build(cert);
            };
        }

        /// <summary>
        /// Copies the chain elements in their own order into an immutable list, so LastOrDefault
        /// above sees the root.
        /// </summary>
        private static ImmutableList<X509Certificate2> GetChainCerts(X509Chain chain)
        {
            var certs = new List<X509Certificate2>();
            foreach (var chainElement in chain.ChainElements)
                certs.Add(chainElement.Certificate);
            return ImmutableList.ToImmutableList(certs);
        }

        /// <summary>
        /// Client-streaming upload from the stream's current position to its end, one
        /// LoadPdfRequest per chunk with Count from 0; returns the reply's Ok flag, and RPC
        /// exceptions are not caught here but reach the caller.
        /// </summary>
        public async Task<Boolean>
        LoadPdfAsync(Stream stream)
        {
            // Integer division, so a document under 1024 bytes is logged as 0 KiB.
            logger.Debug($"Size of pdf is {stream.Length / 1024}kiB");
            var client = new ServiceClient(channel);
            int count = 0;
            var call = client.LoadPdf();

            while (stream.Position < stream.Length)
            {
                // The last chunk is shorter; for a 100000-byte stream this gives 65536 then 34464.
                int bytesIn = Math.Min(chunkSize, (int)(stream.Length - stream.Position));
                var chunk = new byte[bytesIn];
                stream.Read(chunk, 0, bytesIn);
                #region read from stream
                // Every chunk carries the client Id so the service can join chunks from this
                // client.
                var request = new LoadPdfRequest { Id = guidByteString, Count = count, Chunk = ByteString.CopyFrom(chunk) };
                await call.RequestStream.WriteAsync(request);
                count++;
                #endregion read from stream
            }
            // Ends the request stream; the single reply is only awaited after that.
            await call.RequestStream.CompleteAsync();
            var reply = await call.ResponseAsync;
            // After the decrement count is the index of the last chunk sent: three chunks log
            // Reply_2, an empty stream logs Reply_-1.
            count--;
            if (!reply.Ok)
            {
                logger.Error($"Reply_{count} contains {reply.Ok}");
                return false;
            }
            else
            {
                logger.Info($"Reply_{count} contains {reply.Ok}");
                return true;
            }
        }

        /// <summary>
        /// Wraps the array in a stream and uploads it through the Stream overload.
        /// </summary>
        public async Task<Boolean>
        LoadPdfAsync(System.Byte[] document)
        {
            MemoryStream memoryStream = new MemoryStream(document);
            // Starting at position 0 makes the Stream overload send the whole array.
            memoryStream.Seek(0, SeekOrigin.Begin);

            return await LoadPdfAsync(memoryStream);
        }

        /// <summary>
        /// Server-streaming download of this client's document; chunks are appended in arrival
        /// order and returned as one array, or null when anything throws.
        /// </summary>
        public async Task<byte[]>
        DownloadPdfAsync()
        {
            #region asynchronous call
            logger.Info("Initiating DownloadPdfAsync");

            try
            {
                var client = new ServiceClient(channel);
                var req = new DownloadPdfRequest { Id = guidByteString };
                var call = client.DownloadPdf(req);
                var stream = new MemoryStream();
                var responseStream = call.ResponseStream;

                while (await responseStream.MoveNext())
                {
                    byte[] chunk = responseStream.Current.Chunk.ToByteArray();
                    stream.Write(chunk, 0, chunk.Length);
                }

                var downloadedDocument = stream.ToArray();
                // Size is logged in whole KiB by integer division.
                logger.Info("Download Pdf of {downloadedDocument} KiB", downloadedDocument.Length / 1024);
                return downloadedDocument;
            }
            catch (Exception e)
            {
                logger.Error(e, "Download Pdf failed.");
                return null;
            }
            #endregion asynchronous call
        }

        /// <summary>
        /// Renders into a MemoryStream, then decodes it with System.Drawing; failure at either step
        /// gives None, which becomes a null Bitmap.
        /// </summary>
        public Task<Bitmap> RenderPageAsync(int page, int dpi) =>
            RenderPageToMemoryStreamAsync(page, dpi)
                .BindAsync(BitmapFromOctets)
                .IfNoneUnsafe(() => null);

        /// <summary>
        /// Decodes the PNG or other image bytes into a Bitmap; a decode exception is logged and
        /// yields None instead of throwing.
        /// </summary>
        internal static Option<Bitmap> BitmapFromOctets(MemoryStream stream)
        {
            try
            {
                return new Bitmap(stream);
            }
            catch (Exception e)
            {
                logger.Error(e, "Rendering this page failed.");
                return None;
            }
        }

        /// <summary>
        /// Takes a factory so the image is produced exactly once on either branch. On the stamping
        /// branch the unstamped image is disposed on leaving the block and the result of
        /// DemoStamper.Stamp is returned; a null image stays null.
        /// </summary>
        internal static SKImage DemoStampIfDemoLicense(Func<SKImage> signatureImage)
        {
            if (DemoStamp())
            {
                logger.Warn("Demo license in use.");
                using var image = signatureImage();
                return image is null ? null : DemoStamper.Stamp(image);
            }

            return signatureImage();
        }

        /// <summary>
        /// Server-streaming render of one page at the given dpi into a MemoryStream; a reply with a
        /// non-zero Error, or any exception, yields None and drops what was already received.
        /// </summary>
        internal async Task<Option<MemoryStream>>
        RenderPageToMemoryStreamAsync(Int32 page, Int32 dpi)
        {
            try
            {
                logger.Info("Initiating RenderPageToMemoryStreamAsync");
                var client = new ServiceClient(channel);
                // The using block disposes the call on every exit, including the early return on a
                // reply error.
                using (var call = client.RenderPage(new RenderPageRequest { Id = guidByteString, Page = page, Dpi = dpi }))
                {
                    var stream = new MemoryStream();
                    var responseStream = call.ResponseStream;

                    while (await responseStream.MoveNext())
                    {
                        var current = responseStream.Current;
                        // Checked on every reply, not just the first, so an error late in the
                        // stream still aborts.
                        if (current.Error != 0)
                        {
                            logger.Error(" Rendering  MoveNext failed with error = {error}", current.Error);
                            return None;
                        }

                        byte[] chunk = current.Chunk.ToByteArray();
                        stream.Write(chunk, 0, chunk.Length);
                    }

                    logger.Info("Rendering this page Successfull");
                    // The image is read from the start.
                    stream.Position = 0;
                    return stream;
                }
            }
            catch (Exception e)
            {
                logger.Error(e, "Rendering this page failed.");
                return None;
            }
        }

        /// <summary>
        /// Returns the page count, or -1 when the RPC fails, so callers can tell failure from a
        /// real count; ExtractTextRpc relies on this method.
        /// </summary>
        async public Task<Int32>
        GetNumberOfPagesAsync()
        {
            try
            {
                logger.Info("Attempting to GetNumberOfPagesAsync");
                var client = new ServiceClient(channel);
                var req = new GetNumberOfPagesRequest { Id = guidByteString };
                var reply = await client.GetNumberOfPagesAsync(req);
                logger.Info("GetNumberOfPagesAsync successful");
                return reply.NumberOfPages;
            }
            catch (Exception e)
            {
                logger.Error(e, "Failed, to get the number of pages.");
                return -1;
            }
        }

        /// <summary>
        /// Maps each page of the reply to a PageDimension whose PageNumber is its zero-based index
        /// in the list; returns null when the RPC fails.
        /// </summary>
        async public Task<IEnumerable<IPageDimension>>
        GetPagesAsync()
        {
            try
            {
                logger.Info("Attempting to GetPagesAsync");
                var client = new ServiceClient(channel);
                var req = new GetPagesRequest { Id = guidByteString };
                var reply = await client.GetPagesAsync(req);
                logger.Info("GetPagesAsync successful");
                // Select is lazy, so new PageDimension objects are built each time the caller
                // enumerates the result.
                return reply.Pages.Select((comPage, index) => new PageDimension(comPage) { PageNumber = index });
            }
            catch (Exception e)
            {
                logger.Error(e, "GetPages RPC did not succed.");
                return null;
            }
        }

        /// <summary>
        /// Blocking twin of GetNumberOfPagesAsync with the same -1 on failure.
        /// </summary>
        public Int32 GetNumberOfPages()
        {
            try
            {
                logger.Info("Attempting to GetNumberOfPages");
                var client = new ServiceClient(channel);
                var req = new GetNumberOfPagesRequest { Id = guidByteString };
                var reply = client.GetNumberOfPages(req);
                logger.Info("GetNumberOfPages successful");
                return reply.NumberOfPages;
            }
            catch (Exception e)
            {
                logger.Error(e, "Failed, to get the number of pages.");
                return -1;
            }
        }

        /// <summary>
        /// Blocking twin of GetPagesAsync; the same zero-based PageNumber and lazy projection
        /// apply.
        /// </summary>
        public IEnumerable<IPageDimension>
        GetPages()
        {
            try
            {
                logger.Info("Attempting to GetPages");
                var client = new ServiceClient(channel);
                var req = new GetPagesRequest { Id = guidByteString };
                GetPagesReply reply = client.GetPages(req);
                logger.Info("GetPages Successfull");
                return reply.Pages.Select((comPage, index) => new PageDimension(comPage) { PageNumber = index });
            }
            catch (Exception e)
            {
                logger.Error(e, "GetPages RPC did not succed.");
                return null;
            }
        }

        /// <summary>
        /// Sends Terminate for this client's Id; true means only that the RPC returned without an
        /// exception.
        /// </summary>
        async public Task<bool>
        TerminateServiceAsync()
        {
            try
            {
                logger.Info("Attempting to terminate RPC Async");
                var client = new ServiceClient(channel);
                var req = new TerminateRequest { Id = guidByteString };
                await client.TerminateAsync(req);
                logger.Info("Terminate RPC Async Successfull");
                return true;
            }
            catch (Exception e)
            {
                logger.Error(e, "Terminate RPC did not succeed.");
                return false;
            }
        }

        /// <summary>
        /// Blocking twin of TerminateServiceAsync with the same true/false meaning.
        /// </summary>
        public bool
        TerminateService()
        {
            try
            {
                logger.Info("Attempting to terminate RPC");
                var client = new ServiceClient(channel);
                var req = new TerminateRequest { Id = guidByteString };
                client.Terminate(req);
                logger.Info("Terminate RPC successful");
                return true;
            }
            catch (Exception e)
            {
                logger.Error(e, "Terminate RPC did not succeed.");
                return false;
            }
        }

        /// <summary>
        /// Returns the raw FindText reply for this client's document, or null when the call throws.
        /// </summary>
        async Task<FindTextReply>
        FindTextPrivateAsync(String text)
        {
            try
            {
                logger.Info("Attempting FindText RPC async");
                var client = new ServiceClient(channel);
                logger.Info("FindText RPC async successfull");
                return await client.FindTextAsync(new FindTextRequest { Id = guidByteString, Text = text });
            }
            catch (Exception e)
            {
                logger.Error(e, "FindText RPC failed.");
                return null;
            }
        }

        /// <summary>
        /// Blocking twin of FindTextPrivateAsync, also null on failure.
        /// </summary>
        FindTextReply
        FindTextPrivate(String text)
        {
            try
            {
                logger.Info("Attempting FindText RPC");
                var client = new ServiceClient(channel);
                logger.Info("FindText RPC successfull");
                return client.FindText(new FindTextRequest { Id = guidByteString, Text = text });
            }
            catch (Exception e)
            {
                logger.Error(e, "FindText RPC failed.");
                return null;
            }
        }

        /// <summary>
        /// Turns each search hit's Position into a FieldPosition; a null reply from
        /// FindTextPrivateAsync is passed on as null.
        /// </summary>
        async public Task<IEnumerable<FieldPosition>>
        FindTextAsync(String text)
        {
            try
            {
                var response = await FindTextPrivateAsync(text).ConfigureAwait(false);

                if (response is null)
                    return null;

                // The projection is lazy, so FieldPosition objects are built when the caller
                // enumerates.
                return response.Results.Select(result => new FieldPosition(result.Position));
            }
            catch (Exception e)
            {
                logger.Error(e, "Finding the text failed.");
                return null;
            }
        }

        /// <summary>
        /// Blocking twin of FindTextAsync with the same null handling and lazy projection.
        /// </summary>
        public IEnumerable<FieldPosition>
        FindText(String text)
        {
            try
            {
                var response = FindTextPrivate(text);

                if (response is null)
                    return null;

                return response.Results.Select(result => new FieldPosition(result.Position));
            }
            catch (Exception e)
            {
                logger.Error(e, "Finding the text failed.");
                return null;
            }
        }

        /// <summary>
        /// Fetches the form description and turns it into an IAcroForm through BuildAcroForm; null
        /// when the RPC throws.
        /// </summary>
        async public Task<IAcroForm>
        GetAcroFormAsync()
        {
            #region asynchronous call
            try
            {
                logger.Info("Attempting GetAcroFormAsync");
                var client = new ServiceClient(channel);
                var req = new GetAcroFormRequest { Id = guidByteString };
                var response = await client.GetAcroFormAsync(req);
                logger.Info("GetAcroFormAsync successful");
                return BuildAcroForm(response);
            }
            catch (Exception e)
            {
                logger.Error(e, "Retrieving the AcroForm failed.");
                return null;
            }
            #endregion asynchronous call
        }

        /// <summary>
        /// Blocking twin of GetAcroFormAsync.
        /// </summary>
        public IAcroForm
        GetAcroForm()
        {
            #region synchrounous call
            try
            {
                logger.Info("Attempting GetAcroForm");
                var client = new ServiceClient(channel);
                var req = new GetAcroFormRequest { Id = guidByteString };
                var response = client.GetAcroForm(req);
                logger.Info("GetAcroForm successful");
                return BuildAcroForm(response);
            }
            catch (Exception e)
            {
                logger.Error(e, "Retrieving the AcroForm failed.");
                return null;
            }
            #endregion synchrounous call
        }

        /// <summary>
        /// Wraps the reply's fields in an AcroForm; Fields is a lazy Select over FieldSelector, so
        /// each enumeration builds new field objects.
        /// </summary>
        IAcroForm
        BuildAcroForm(GetAcroFormReply reply)
        {
            logger.Info("Attempting BuildAcroForm");

            var fields = reply.Fields.Select(FieldSelector);
            logger.Info("BuildAcroForm successful");

            return new AcroForm() { Fields = fields };
        }

        /// <summary>
        /// Chooses the field class from the common FieldType, fills its type-specific state, then
        /// sets name, first position and read-only flag on whichever object was chosen. Types that
        /// match no branch stay a plain Field.
        /// </summary>
        IField
        FieldSelector(Com.So.PdfService.Field field)
        {
            // Default for field types none of the branches below handle; they still get name,
            // position and read-only flag.
            Field f = new Field(this);
            var fieldType = field.CommonFlags.FieldType;

            if (fieldType.Equals(FieldType.Button))
            {
                // Buttons are split further into push button, radio button and check box.
                f = BuildButtonField(field);
            }
            else if (fieldType.Equals(FieldType.Text))
            {
                // Text fields copy every text flag, MaxLen and the font and color of the field's
                // TextAppearance.
                var messageField = field.TextState;
                var textField = new TextField(this) 
                { 
                    Text = messageField.Text,
                    IsMultiLine = messageField.MultiLine,
                    IsPassword = messageField.Password,
                    IsFileSelect = messageField.FileSelect,
                    DoNotSpellCheck = messageField.DoNotSpellCheck,
                    DoNotScroll = messageField.DoNotScroll,
                    MaxLen = messageField.MaxLen,
                    TextAppearance = new TextAppearance(field.TextAppearance.FontIndex)
                    {
                        FontSize = field.TextAppearance.FontSize,
                        Red = field.TextAppearance.Red,
                        Green= field.TextAppearance.Green,
                        Blue= field.TextAppearance.Blue,
                        IsGray= field.TextAppearance.IsGray
                    }
                };

                f = textField;

            }
            else if(fieldType.Equals(FieldType.Choice))
            {
                // Choice fields first get a ChoiceField with all choice flags, options, selection
                // and appearance; the combo flag decides the final class below.
                var messageField = field.ChoiceState;
                ChoiceField choiceField = new ChoiceField(this)
                {
                    IsSort = messageField.Sort,
                    IsMultiSelect = messageField.MultiSelect,
                    DoNotSpellCheck = messageField.DoNotSpellCheck,
                    IsCommitOnSetChange = messageField.CommitOnSetChange,
                    Choices = messageField.Choices,
                    Selection = messageField.Selection,
                    TextAppearance = new TextAppearance(field.TextAppearance.FontIndex)
                    {
                        FontSize = field.TextAppearance.FontSize,
                        Red = field.TextAppearance.Red,
                        Green = field.TextAppearance.Green,
                        Blue = field.TextAppearance.Blue,
                        IsGray = field.TextAppearance.IsGray
                    }
                };

                // check wether the field is there
                if (ChoiceState.Descriptor.FindFieldByNumber(ChoiceState.OptionDisplayValuesFieldNumber) is not null)
                    choiceField.DisplayValues = messageField.OptionDisplayValues;


                // The wrapper is built from the ChoiceField filled above, after DisplayValues has
                // been set, so those values are present when the ComboBox or ListBox is made.
                if (messageField.Combo)
                    choiceField = new ComboBox(choiceField);
                else
                    choiceField = new ListBox(choiceField);

                f = choiceField;
            }
            else if(fieldType.Equals(FieldType.Signature))
            {
                // Signature fields keep a SignatureInfo built from the message.
                f = new SignatureField(this) { signatureInfo = new SignatureInfo(field.SignatureInfo) };
            }

            f.Name = field.Name;
            var positions = field.Positions;
            // Only the first position is kept here; an empty list gives a new Position message
            // with default values, while radio buttons also keep all positions in their own
            // Positions.
            f.Position = new FieldPosition(positions.FirstOrDefault(new Com.So.PdfService.Position()));
            // Read-only comes from the common flags, so it applies to every field type.
            f.IsReadOnly = field.CommonFlags.FieldFlags.ReadOnly;

            return f;
        }

        /// <summary>
        /// The push-button flag is tested before the radio flag; a button with neither becomes a
        /// check box carrying the message's Checked state.
        /// </summary>
        private Field BuildButtonField(Com.So.PdfService.Field field)
        {
            Field f;
            
            if (field.ButtonFlags.PushButton)
                f = new PushButton(this);
            else if (field.ButtonFlags.Radio)
            {
                // The radio selection goes to the constructor, while choices and all positions are
                // set on the new object.
                var radioSelection = field.ButtonFlags.RadioState.Selection;
                f = new RadioButton(this, radioSelection)
                {
                    Choices = field.ButtonFlags.RadioState.Choices,
                    Positions = field.Positions.Select(comPosition => new FieldPosition(comPosition)),
                };
            }
            else
            {
                bool isChecked = field.ButtonFlags.Checked;
                f = new CheckBox(this, isChecked);
            }
            return f;
        }

        /// <summary>
        /// Builds a Field message from the field's current state and sends UpdateField; true means
        /// the RPC returned without an exception. Check boxes, radio buttons, choice fields and
        /// text fields add their own state, other ButtonField kinds send empty ButtonFlags, and
        /// fields matching none of the branches send only name, type and read-only flag.
        /// </summary>
        async internal Task<bool>
        UpdateFieldAsync(IField field)
        {
            try
            {
                var client = new ServiceClient(channel);
                Com.So.PdfService.Field f = new Com.So.PdfService.Field
                {
                    Name = field.Name,
                    CommonFlags = new CommonFlags
                    {
                        FieldType = field.FieldType,
                        FieldFlags = new FieldFlags { ReadOnly = field.IsReadOnly }
                    }
                };
                
                // Tested before ChoiceField and TextField, so a button never takes the other
                // branches.
                if (field is ButtonField)
                {
                    var buttonFlags = f.ButtonFlags = new ButtonFlags();
                    if (field is CheckBox checkBox)
                    {
                        buttonFlags.Checked = checkBox.IsChecked;
                    }
                    else if (field is RadioButton radioButton)
                    {
                        var radioState = new RadioState();
                        radioState.Choices.AddRange(radioButton.Choices);
                        radioState.Selection.AddRange(radioButton.Selection);
                        buttonFlags.RadioState = radioState;
                    }
                }
                else if (field is ChoiceField choiceField)
                {
                    var choiceState = f.ChoiceState = new ChoiceState()
                    {
                        Sort = choiceField.IsSort,
                        MultiSelect = choiceField.IsMultiSelect,
                        DoNotSpellCheck = choiceField.DoNotSpellCheck,
                        CommitOnSetChange = choiceField.IsCommitOnSetChange
                    };
                    choiceState.Choices.AddRange(choiceField.Choices);
                    choiceState.Selection.AddRange(choiceField.Selection);
                    // Display values are sent alongside choices and selection.
                    choiceState.OptionDisplayValues.AddRange(choiceField.DisplayValues);
                }
                else if (field is TextField textField)
                {
                    f.TextState = new TextState()
                    {
                        Text = textField.Text,
                        MultiLine = textField.IsMultiLine,
                        Password = textField.IsPassword,
                        FileSelect = textField.IsFileSelect,
                        DoNotSpellCheck = textField.DoNotSpellCheck,
                        DoNotScroll = textField.DoNotScroll,
                    };
                }


                // The request binds the update to this client's document through the Id.
                var request = new UpdateFieldRequest { Id = guidByteString, Field = f };
                await client.UpdateFieldAsync(request);
                return true;
            }
            catch (Exception e)
            {
                logger.Error(e, "Updating a field failed.");
                return false;
            }
        }

        /// <summary>
        /// Shared by the blocking and async AddSignatureField so both send the same shape; Row0 and
        /// Column0 of the FieldPosition become Row and Column of the message.
        /// </summary>
        AddSignatureFieldRequest
        BuildAddSignatureFieldRequest(String fieldName, FieldPosition position) =>
        new AddSignatureFieldRequest
        {
            Id = guidByteString,
            FieldName = fieldName,
            Position = new Com.So.PdfService.Position
            {
                Row = position.Row0,
                Column = position.Column0,
                Width = position.Width,
                Height = position.Height,
                Page = position.PageNumber
            }
        };

        /// <summary>
        /// Adds a signature field at the given place; true means the RPC returned without an
        /// exception.
        /// </summary>
        async public Task<bool>
        AddSignatureFieldAsync(String fieldName, FieldPosition position)
        {
            try
            {
                logger.Info("Attempting AddSignatureFieldAsync");

                var client = new ServiceClient(channel);
                var request = BuildAddSignatureFieldRequest(fieldName, position);
                await client.AddSignatureFieldAsync(request);

                logger.Info("AddSignatureFieldAsync successfull");
                return true;
            }
            catch (Exception e)
            {
                logger.Error(e, "Failed to add the signature field.");
                return false;
            }
        }

        /// <summary>
        /// Blocking twin of AddSignatureFieldAsync with the same true/false meaning.
        /// </summary>
        public bool
        AddSignatureField(String fieldName, FieldPosition position)
        {
            try
            {
                logger.Info("Attempting AddSignatureField");

                var client = new ServiceClient(channel);
                var request = BuildAddSignatureFieldRequest(fieldName, position);
                client.AddSignatureField(request);

                logger.Info("AddSignatureField successful");
                return true;
            }
            catch (Exception e)
            {
                logger.Error(e, "Failed to add the signature field.");
                return false;
            }


        }

        /// <summary>
        /// Encodes the Skia image as PNG; the stream is built from the array, so it starts at
        /// position 0.
        /// </summary>
        static MemoryStream ToOctets(SKImage image) =>
            new MemoryStream(image.Encode(SKEncodedImageFormat.Png, 100).ToArray());

        /// <summary>
        /// Saves the Bitmap as PNG into a new stream; an exception from Save becomes None through
        /// Try.
        /// </summary>
        static Option<MemoryStream> ToOctets(Bitmap image) =>
            Try(() =>
            {
                var output = new MemoryStream();
                image.Save(output, ImageFormat.Png);
                // Rewinds so DrawImage, which reads from the current position, sends the whole
                // image.
                output.Seek(0, SeekOrigin.Begin);
                return output;
            })
            .ToOption();

        /// <summary>
        /// Stamps the signature image when DemoStamp says so, encodes it as PNG and streams it in
        /// chunks; every chunk carries the field name, size and digest algorithm, and only the
        /// first also carries the SignatureInfo. Returns the message digest from the reply, or null
        /// when the image is missing or the RPC fails.
        /// </summary>
        async internal Task<byte[]>
        PrepareSignatureAsync(SignatureField signatureField)
        {
            logger.Info("Attempting PrepareSignatureAsync");

            // The using declaration disposes the image when the method ends, after its PNG bytes
            // have been copied into stream.
            using var image = DemoStampIfDemoLicense(() => signatureField.signatureImage);
            var stream = image is null ? null : ToOctets(image);
            if (image is null || stream is null)
            {
                logger.Error("Something is wrong with the signature image.");
                return null;
            }

            try
            {
                #region asynchronous call
                var client = new ServiceClient(channel);
                var call = client.PrepareSignature();

                var fieldName = signatureField.Name;
                stream.Seek(0, SeekOrigin.Begin);


                int count = 0;
                while (stream.Position < stream.Length)
                {
                    int bytesIn = Math.Min(chunkSize, (int)(stream.Length - stream.Position));
                    byte[] chunk = new byte[bytesIn];
                    stream.Read(chunk, 0, bytesIn);
                    var request = new PrepareSignatureRequest
                    {
                        Id = guidByteString,
                        FieldName = fieldName,
                        Count = count,
                        ImageChunk = ByteString.CopyFrom(chunk),
                        Size = signatureField.size,
                        DigestAlgorithm = signatureField.digestAlgoId
                    };                 

                    // SignatureInfo is sent once, with the chunk whose Count is 0.
                    if (count == 0)
                        request.SignatureInfo = signatureField.signatureInfo.ToComSignatureInfo();

                    await call.RequestStream.WriteAsync(request);
                    count++;
                }
                await call.RequestStream.CompleteAsync();
                // The digest comes back as the only payload the caller receives.
                var messageDigest = (await call.ResponseAsync).MessageDigest.ToByteArray();
                logger.Info("PrepareSignatureAsync complete");
                return messageDigest;
                #endregion asynchronous call
            }
            catch (Exception e)
            {
                logger.Error(e, "Failed to prepare the signature.");
                return null;
            }
        }

        /// <summary>
        /// Streams the field's encoded CMS SignedData to the service in chunks; returns false
        /// without any RPC when signedCms is null, and true when the call finishes without an
        /// exception.
        /// </summary>
        async internal Task<Boolean>
        SignDetachedAsync(SignatureField signatureField)
        {
            if (signatureField.signedCms is null)
            {
                logger.Error("The CMS-SignedData structure for this field is missing");
                return false;
            }

            try
            {
                logger.Info("Attempting SignDetachedAsync");
                var client = new ServiceClient(channel);
                var call = client.SignDetached();

                var stream = new MemoryStream(signatureField.signedCms.Encode());
                stream.Seek(0, SeekOrigin.Begin);

                int index = 0;
                while (stream.Position < stream.Length)
                {
                    int bytesIn = Math.Min(chunkSize, (int)(stream.Length - stream.Position));
                    byte[] chunk = new byte[bytesIn];
                    stream.Read(chunk, 0, bytesIn);
                    var request = new SignDetachedRequest
                    {
                        Id = guidByteString,
                        Count = index,
                        CmsSignedDataChunk = ByteString.CopyFrom(chunk)
                    };

                    await call.RequestStream.WriteAsync(request);
                    index++;
                }

                await call.RequestStream.CompleteAsync();
                // The reply is awaited only so that a service error surfaces as an exception; its
                // content is not used.
                await call.ResponseAsync;

                logger.Info("SignDetachedAsync successful");
                return true;
            }
            catch (Exception e)
            {
                logger.Error(e, "Failed to sign.");
                return false;
            }
        }

        /// <summary>
        /// Server-streaming read of a field's signature: the CMS chunks are concatenated and
        /// decoded, and the digest is taken from the message with Count 0. A reply with a non-zero
        /// Error or any exception gives null.
        /// </summary>
        async internal Task<Signature>
        GetSignatureAsync(SignatureField signatureField)
        {
            try
            {
                logger.Info("Attempting GetSignatureAsync");

                var client = new ServiceClient(channel);

                var request = new GetSignatureRequest { Id = guidByteString, FieldName = signatureField.Name };

                var call = client.GetSignature(request);

                var streamReader = call.ResponseStream;

                // Used only to cast and log the service's error code.
                var result = Error.Ok;
                // Replaced by the digest of the message with Count 0; if none arrives, this
                // 32-byte array is what Signature.Of receives.
                var messageDigest = new byte[32];
                var cmsStream = new MemoryStream();

                while (await streamReader.MoveNext())
                {
                    var response = streamReader.Current;
                    if (response.Error != 0)
                    {
                        result = (Error)response.Error;
                        logger.Error("Error: {error}", result);
                        return null;
                    }

                    if (response.Count == 0)
                        messageDigest = response.MessageDigest.ToByteArray();

                    byte[] chunk = response.CmsSignedData.ToByteArray();
                    cmsStream.Write(chunk, 0, chunk.Length);
                }

                // Decoding happens after the whole stream is read, so the CMS bytes are parsed
                // only once complete.
                var signature = Signature.Of(DecodeSignedCms(cmsStream.ToArray()), messageDigest);

                logger.Info("GetSignatureAsync successfull");
                return signature;
            }
            catch (Exception e)
            {
                logger.Error(e, "Could not get the signature.");
                return null;
            }
        }

       /// <summary>
       /// Streams image bytes from the stream's current position, repeating the position and an
       /// empty field name in every chunk; true when the reply's Error is 0. Exceptions from the
       /// RPC are not caught here.
       /// </summary>
       async private Task<bool>
       DrawImage(FieldPosition position, MemoryStream stream) 
        {
            logger.Info("Attempting DrawImage");

            var client = new ServiceClient(channel);
            var call = client.DrawImage();

            int count = 0;
            
            while (stream.Position < stream.Length)
            {
                int bytesIn = Math.Min(chunkSize, (int)(stream.Length - stream.Position));
                var chunk = new byte[bytesIn];
                stream.Read(chunk, 0, bytesIn);

                var request = new DrawImageRequest
                {
                    Id = guidByteString,
                    FieldName = string.Empty,
                    Position = position.ToMessagePosition(),
                    Count = count,
                    ImageChunk = ByteString.CopyFrom(chunk)
                    
                };

                await call.RequestStream.WriteAsync(request);
                count++;
            }

            await call.RequestStream.CompleteAsync();
            var reply = await call.ResponseAsync;
            logger.Info("DrawImage reply {Error}", reply.Error);
            return reply.Error == 0;
        }

        /// <summary>
        /// Encodes the Bitmap as PNG first; if that fails the result is false and no RPC is made.
        /// </summary>
        public Task<Boolean>
        DrawImageAsync(FieldPosition position, System.Drawing.Bitmap image) => 
        ToOctets(image)
            .Match(
            s => DrawImage(position, s),
            () => Task.FromResult(false));

        /// <summary>
        /// Skia overload: PNG-encodes the image and draws it through the stream overload.
        /// </summary>
        internal Task<bool> DrawImage(FieldPosition position, SKImage image) => DrawImage(position, ToOctets(image));

        /// <summary>
        /// Raw bytes are sent as they are, with no encoding step.
        /// </summary>
        internal Task<bool> DrawImage(FieldPosition position, byte[] image) => DrawImage(position, new MemoryStream(image));

        /// <summary>
        /// Asks the service for the path that toProcessStartInfo runs as the executable; null on a
        /// non-zero Error or any exception.
        /// </summary>
        async internal Task<string>
        PrintPathRpc()
        {
            try
            {
                var pdfClient = new ServiceClient(channel);
                var request = new PrintPathRequest { Id = guidByteString };
                var reply = await pdfClient.PrintPathAsync(request).ResponseAsync.NoSync();
                return reply.Error == 0 ? reply.Path : null;
            }
            catch (Exception e)
            {
                logger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Downloads the loaded document and writes it to a new temporary file; None when the
        /// download returned null or the file write throws.
        /// </summary>
        async Task<Option<string>>
        toTmpPathAsync()
        {
            byte[] document = await DownloadPdfAsync().NoSync();
            if (document is null)
            {
                logger.Error("Failed to get the document. Is a document loaded?");
                return None;
            }

            return LanguageExt.Prelude
                .Try(() =>
                {
                    var tmpPath = Path.GetTempFileName();
                    File.WriteAllBytes(tmpPath, document);
                    return tmpPath;
                })
                .ToOption();
        }

        /// <summary>
        /// The path the print args name, else a temporary copy of the loaded document.
        /// </summary>
        Task<Option<string>>
        toDocPathAsync(PrintArgs printArgs) =>
            printArgs.path.Match(path => Task.FromResult(Some(path)), () => toTmpPathAsync());

        /// <summary>
        /// Resolves the document path and the print program path, runs the program with the built
        /// arguments and waits for it; returns its exit code, or null when either path is missing.
        /// </summary>
        async internal Task<int?>
        PrintDocAs(PrintArgs printArgs)
        {
            var mayDocPath = await toDocPathAsync(printArgs);
            var mayPrintPath = await PrintPathRpc().NoSync();
            var mayStartInfo = toProcessStartInfo(printArgs, mayDocPath, mayPrintPath);
            if (mayStartInfo.IsNone)
                return null;
            // Cannot be null here, because the None case returned just above.
            var process = new Process { StartInfo = mayStartInfo.IfNoneUnsafe(() => null) };
            process.Start();
            process.WaitForExit();
            return process.ExitCode;
        }

        /// <summary>
        /// Wraps an argument in double quotes and backslash-escapes inner quotes: C:\a "b".pdf
        /// becomes "C:\a \"b\".pdf".
        /// </summary>
        static string quote(string arg) => "\"" + arg.Replace("\"", "\\\"") + "\"";

        /// <summary>
        /// Gives a ProcessStartInfo only when both the document path and the print path are
        /// present. With docPath C:\t\x.pdf, dialog false and no service the arguments are -p
        /// "C:\t\x.pdf" --dialog false followed by a space; with dialog true the middle part is
        /// empty, and a service adds --service with its quoted name.
        /// </summary>
        internal static Option<ProcessStartInfo>
        toProcessStartInfo(PrintArgs printArgs, Option<string> mayDocPath, Option<string> mayPrintPath) 
        =>
        mayDocPath
            .SelectMany(docPath => mayPrintPath, (docPath, printPath) => (docPath, printPath))
            .Select(tuple => (tuple, clArgs: $"-p {quote(tuple.docPath)} {(!printArgs.dialog ? "--dialog false" : "")} " +
                $"{printArgs.printService.Match(x => "--service " + quote(x), "")}"))
            .Select(e => new ProcessStartInfo(e.tuple.printPath, e.clArgs) { UseShellExecute = false, CreateNoWindow = true });

        internal Task<int?> PrintDocAtPath(String path) => PrintDocAs(PrintArgs.Default.DocPath(path));

        /// <summary>
        /// Lists the service's print services; an exception or a non-zero Error gives an empty
        /// list, the same as a service with no names.
        /// </summary>
        async internal Task<ImmutableList<string>>
        PrintServicesRpc()
        {
            var pdfClient = new ServiceClient(channel);
            var mayPrintServicesReply = await TryAsync(() => pdfClient.PrintServicesAsync(new PrintServicesRequest { Id = guidByteString }).ResponseAsync)
                .Match(reply => Some(reply), e => { logger.Error(e); return None; })
                .NoSync();

            return mayPrintServicesReply
                .Match(
                    reply => reply.Error == 0 ? ImmutableList.ToImmutableList(reply.Names) : ImmutableList<string>.Empty,
                    ImmutableList<string>.Empty);
        }

        /// <summary>
        /// Gets the page count first so StartOrFirst and EndOrLast can fill a missing range; when
        /// that count call fails it is -1, and that is the value they receive.
        /// </summary>
        async internal Task<Text>
        ExtractTextRpc(TextArgs textArgs)
        {
            var pages = await GetNumberOfPagesAsync().NoSync();
            var pdfClient = new ServiceClient(channel);

            var request = new ExtractTextRequest
            {
                Id = guidByteString,
                Start = textArgs.StartOrFirst(pages),
                End = textArgs.EndOrLast(pages),
                SortByPosition = textArgs.sortByPosition
            };

            // Server-streaming call; each reply holds the text of one page.
            var call = pdfClient.ExtractText(request);
            var replyStream = call.ResponseStream;

            List<(int page, string text)> pageTexts = new();

            while (await replyStream.MoveNext())
            {
                ExtractTextReply reply = replyStream.Current;
                // Any error reply aborts with Text.Failed, and pages already received are dropped.
                if (reply.Error != 0)
                {
                    logger.Error("Error: {error}", (Error)reply.Error);
                    return Text.Failed;
                }

                pageTexts.Add(new(reply.Page, reply.Text));
            }

            // The pairs become a map keyed by page number before being wrapped in Text.
            return Text.Of(pageTexts.ToMap());
        }
    }
}
