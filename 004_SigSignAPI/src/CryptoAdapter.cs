/*
 * Wraps CMS construction so the signature bytes can be supplied last. The internal BuildSignedCms
 * captures the certificate, hash algorithm and attributes. The function it returns passes these,
 * together with the signature, through two curried helpers to CmsHelper.Build, and a null result
 * becomes PrepareSignedCms.
 */
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using LanguageExt;
using Sig.Crypto;

namespace Sig.SignAPI
{
  internal static class CryptoAdapter
  {
    internal static Either<Fail, byte[]> GetMessageDigest(
      SignedAttributes signedAttributes, HashAlgorithmName hashAlgo)
    {
      byte[] messageDigest = signedAttributes.GetMessageDigest(hashAlgo);
      // A null digest from the attributes becomes ToGetMessageDigest.
      return messageDigest is null 
        ? Failed.ToGetMessageDigest 
        : messageDigest;
    }

    internal static System.Func<byte[], Either<Fail, System.Security.Cryptography.Pkcs.SignedCms>> 
      BuildSignedCms(X509Certificate2 cert, HashAlgorithmName hashAlgo, 
      SignedAttributes attrs) => 
      signature =>
      {
        System.Security.Cryptography.Pkcs.SignedCms signedCms =
          BuildSignedCms(cert, hashAlgo).Invoke(attrs, signature);
        return signedCms is null
          ? Failed.PrepareSignedCms 
          : signedCms;
      };
    
    private static
      System.Func<X509Certificate2, HashAlgorithmName, SignedAttributes, byte[], 
        System.Security.Cryptography.Pkcs.SignedCms> BuildSignedCms() => 
      (cert, hashAlgorithmName, signedAttributes, signature) => 
        CmsHelper.Build(
          cert, hashAlgorithmName, signedAttributes, 
          signature);
    
    /// <summary>
    /// Fixes the certificate and algorithm, leaving the attributes and signature to be supplied
    /// later.
    /// </summary>
    private static System.Func<
      SignedAttributes, byte[], System.Security.Cryptography.Pkcs.SignedCms
      > BuildSignedCms(X509Certificate2 cert, HashAlgorithmName hashAlgo) => 
      (signedAttributes, signature) => 
        BuildSignedCms().Invoke(cert, hashAlgo, signedAttributes, signature);
  }
}
