using System.Security.Cryptography;

namespace Sig.Crypto.BioBlocks
{
    public static class AesMode
    {
        public const int blockSize = 16;
        public const int keySize = 32;

        public static byte[] IV { get => new byte[blockSize]; }

        public static Aes Create()
        {
            Aes aes = Aes.Create();

            aes.IV = IV;

            // this cipher mode has been chosen for the bio block processing,
            // because this is how the bio block is created.
            aes.Mode = cipherMode;

            // no padding has been chosen for the sake of processing individual
            // block.
            aes.Padding = paddingMode;

            return aes;
        }

        public static CipherMode cipherMode = CipherMode.ECB;
        public static PaddingMode paddingMode = PaddingMode.None;
    }

}
