// Stand-in for a timestamp authority: answers RFC 3161 requests over HTTP on this machine with
// tokens from BouncyCastle's generator, signed by a key and certificate made at start.
using System.Net;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Tsp;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;

namespace Tsa;

public sealed class TimeStampAuthority : IDisposable
{
    readonly HttpListener listener = new();
    readonly TimeStampResponseGenerator generator;
    long serial;

    /// <summary>Listens at the prefix, e.g. http://localhost:50070/.</summary>
    public TimeStampAuthority(string prefix)
    {
        var keys = new RsaKeyPairGenerator();
        keys.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
        var key = keys.GenerateKeyPair();
        var certificates = new X509V3CertificateGenerator();
        var name = new X509Name("CN=Stand-in timestamp authority");
        certificates.SetSerialNumber(BigInteger.One);
        certificates.SetIssuerDN(name);
        certificates.SetSubjectDN(name);
        certificates.SetNotBefore(DateTime.UtcNow.AddDays(-1));
        certificates.SetNotAfter(DateTime.UtcNow.AddYears(10));
        certificates.SetPublicKey(key.Public);
        certificates.AddExtension(X509Extensions.ExtendedKeyUsage, true, new ExtendedKeyUsage(KeyPurposeID.id_kp_timeStamping));
        var certificate = certificates.Generate(new Asn1SignatureFactory("SHA256WithRSA", key.Private));

        var tokens = new TimeStampTokenGenerator(key.Private, certificate, TspAlgorithms.Sha256, "1.2.3.4.1");
        tokens.SetCertificates(CollectionUtilities.CreateStore(new[] { certificate }));
        generator = new TimeStampResponseGenerator(tokens, TspAlgorithms.Allowed);

        listener.Prefixes.Add(prefix);
        listener.Start();
        _ = Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = await listener.GetContextAsync(); }
            catch (HttpListenerException) { return; }
            catch (ObjectDisposedException) { return; }
            using var body = new MemoryStream();
            await context.Request.InputStream.CopyToAsync(body);
            var request = new TimeStampRequest(body.ToArray());
            // Serial numbers start again at 1 in each instance, whereas a lasting authority keeps
            // them unique across restarts. Here that is enough only because each instance signs
            // with a new key and certificate.
            var response = generator.Generate(request, BigInteger.ValueOf(Interlocked.Increment(ref serial)), DateTime.UtcNow);
            var bytes = response.GetEncoded();
            context.Response.ContentType = "application/timestamp-reply";
            await context.Response.OutputStream.WriteAsync(bytes);
            context.Response.Close();
        }
    }

    public void Dispose() => listener.Close();
}
