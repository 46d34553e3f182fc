/*
 * Obtains a time-stamp token for a given digest over HTTP. BuildTimeStampRequest makes a request
 * with a fresh nonce, DoHttpComAsync posts its encoding and returns the raw reply, and
 * RequestAsync parses and validates that reply. RequestAsync returns either the response or the
 * exception, never both. The obsolete constructor runs RequestAsync synchronously and stores both
 * results on the instance.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X9;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Asn1.Nist;
using System.Security.Cryptography;

namespace Sig.Crypto
{
    public class TsaClient
    {
        internal Exception httpException;

        private static readonly SecureRandom random = new SecureRandom();

        private static async Task<byte[]> DoHttpComAsync(string requestUri, TimeStampRequest timeStampRequest)
        {
            var httpClient = new HttpClient();
            var requestContent = new ByteArrayContent(timeStampRequest.GetEncoded());
            requestContent.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/timestamp-query");
            // The body is returned whatever the HTTP status. Content that is not a time-stamp
            // response is rejected later, when RequestAsync parses it.
            var responseMessage = await httpClient.PostAsync(requestUri, requestContent);
            return await responseMessage.Content.ReadAsByteArrayAsync();
        }


        [Obsolete("Deprecated by RequestAsync")]
        public TimeStampResponse TimeStampResponse { get; private set; }

        [Obsolete("Consider using RequestAsync")]
        public TsaClient(string requestUri, HashAlgorithmName hashAlgorithmName, byte[] digest)
        {
            // Task.Run runs RequestAsync's awaits off the caller's synchronization context while
            // Wait blocks. RequestAsync catches its own exceptions, so reading Result does not
            // throw for request failures.
            var task = Task.Run(() => RequestAsync(requestUri, hashAlgorithmName, digest));
            task.ConfigureAwait(false);
            task.Wait();

            TimeStampResponse = task.Result.Item1;
            httpException = task.Result.Item2;
        }

        public static async Task<(TimeStampResponse, Exception)> RequestAsync(string requestUri, HashAlgorithmName hashAlgorithmName, byte[] digest)
        {
            TimeStampRequest timeStampRequest = BuildTimeStampRequest(hashAlgorithmName, digest);
            try
            {
                var response = await DoHttpComAsync(requestUri, timeStampRequest);
                TimeStampResponse timeStampResponse = new TimeStampResponse(response);
                // Validate checks the response against this request, including its nonce and
                // message imprint, and throws if they disagree. The catch below turns that into
                // the returned exception.
                timeStampResponse.Validate(timeStampRequest);
                return (timeStampResponse, null);
            }
            catch (Exception e)
            {
                return (null, e);
            }
        }

        private static TimeStampRequest BuildTimeStampRequest(HashAlgorithmName hashAlgorithmName, byte[] digest)
        {
            var oid = new DerObjectIdentifier(HashAlgorithmNameToOid.Convert(hashAlgorithmName));
            // A random 128-bit nonce, in the range 0 to 2^128 - 1, ties the reply to this one
            // request.
            BigInteger nonce = new BigInteger(128, random);

            var tsq = new TimeStampRequestGenerator();
            // Asks the authority to include its signing certificate in the token.
            tsq.SetCertReq(true);

            return tsq.Generate(oid, digest, nonce);
        }
    }

}
