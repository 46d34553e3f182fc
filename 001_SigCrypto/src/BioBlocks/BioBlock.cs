/*
 * Packs eight 16-bit values into a 16-byte BioBlock, so each block is exactly one AES block.
 * DecodeBioBlocks cuts raw bytes into a queue of blocks. TransformBioBlocks passes every block
 * through an IBioBlockTransform: AES-ECB decrypt, AES-ECB encrypt, or the identity BioBlockReturn.
 * EncodeBioBlocks writes the blocks out in a wider integer layout. The encryptor can also encrypt
 * its own AES key under a preliminary document hash.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Security.Cryptography;
using Sig.Crypto.Extensions;

namespace Sig.Crypto.BioBlocks
{
    /// <summary>
    /// Pack = 1 with eight UInt16 fields gives exactly 16 bytes, which matches bioBlockSize and the
    /// AES block size. The field order here is the byte order of a marshalled block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [CLSCompliant(false)]
    public struct BioBlock
    {
        public UInt16 LineNumber1;
        public UInt16 X1;
        public UInt16 Y1;
        public UInt16 Z1;
        public UInt16 LineNumber2;
        public UInt16 X2;
        public UInt16 Y2;
        public UInt16 Z2;

        /// <summary>
        /// Each int is cast to UInt16. In the default unchecked context, a value outside 0..65535
        /// keeps only its low 16 bits, so 70000 becomes 4464.
        /// </summary>
        public BioBlock(int lineNumber1, int x1, int y1, int z1, int lineNumber2, int x2, int y2, int z2)
        {
            LineNumber1 = (UInt16)lineNumber1;
            X1 = (UInt16)x1;
            Y1 = (UInt16)y1;
            Z1 = (UInt16)z1;
            LineNumber2 = (UInt16)lineNumber2;
            X2 = (UInt16)x2;
            Y2 = (UInt16)y2;
            Z2 = (UInt16)z2;
        }
    }

    public class BioBlockHelper
    {
        private const int bioBlockSize = 16; // Marshal.SizeOf(new BioBlock())

        public static Queue<BioBlock> DecodeBioBlocks(byte[] bioBlocks)
        {
            // Integer division drops a trailing partial block: 40 bytes yield 2 blocks, and the
            // last 8 bytes are ignored.
            var count = bioBlocks.Length / bioBlockSize;
            var queue = new Queue<BioBlock>();
            for (int i = 0; i < count; i++)
            {
                IntPtr ptr = Marshal.AllocHGlobal(bioBlockSize);
                Marshal.Copy(bioBlocks, i * bioBlockSize, ptr, bioBlockSize);
                var bioBlock = Marshal.PtrToStructure<BioBlock>(ptr);
                Marshal.FreeHGlobal(ptr);
                queue.Enqueue(bioBlock);
            }
            return queue;
        }

        /// <summary>
        /// This is not the inverse of DecodeBioBlocks. Each block becomes two 24-byte records of
        /// six 32-bit ints (X, Y, Z, index, line number, 0), which is 48 bytes per block.
        /// BitConverter writes them in platform byte order.
        /// </summary>
        public static byte[] EncodeBioBlocks(Queue<BioBlock> bioBlocks)
        {
            var stream = new System.IO.MemoryStream();
            int index = 0;
            foreach (var block in bioBlocks)
            {
                // block 1
                stream.Write(BitConverter.GetBytes((int)block.X1), 0, 4);
                stream.Write(BitConverter.GetBytes((int)block.Y1), 0, 4);
                stream.Write(BitConverter.GetBytes((int)block.Z1), 0, 4);
                // Both records of a block carry the same value, the block's position in the queue.
                stream.Write(BitConverter.GetBytes(index), 0, 4);
                stream.Write(BitConverter.GetBytes((int)block.LineNumber1), 0, 4);
                stream.Write(BitConverter.GetBytes(0), 0, 4);

                // block 2
                stream.Write(BitConverter.GetBytes((int)block.X2), 0, 4);
                stream.Write(BitConverter.GetBytes((int)block.Y2), 0, 4);
                stream.Write(BitConverter.GetBytes((int)block.Z2), 0, 4);
                stream.Write(BitConverter.GetBytes(index), 0, 4);
                stream.Write(BitConverter.GetBytes((int)block.LineNumber2), 0, 4);
                stream.Write(BitConverter.GetBytes(0), 0, 4);

                index++;
            }
            return stream.ToArray();
        }

        public static Queue<BioBlock> TransformBioBlocks(Queue<BioBlock> bioBlocks, IBioBlockTransform transform)
        {
            var newBioBlocks = new Queue<BioBlock>();
            // Dequeuing empties the caller's queue. The returned queue keeps the original order.
            while (0 < bioBlocks.Count)
            {
                var bioBlock = bioBlocks.Dequeue();
                newBioBlocks.Enqueue(transform.Transform(bioBlock));
            }
            return newBioBlocks;
        }
    }

    public interface IBioBlockTransform
    {
        BioBlock Transform(BioBlock bioBlock);
    }

    [CLSCompliant(false)]
    public class BioBlockDecryptor : IBioBlockTransform
    {
        private readonly Aes aes;
        private readonly ICryptoTransform decryptor;

        public BioBlockDecryptor(byte[] key)
        {
            aes = AesMode.Create();
            // The key must be a valid AES length, or the setter throws.
            aes.Key = key;
            decryptor = aes.CreateDecryptor();
        }

        public BioBlock Transform(BioBlock bioBlock)
        {
            var msg = bioBlock.ToByteArray();
            var output = new byte[16];

            // Each call handles one block on its own, as ECB with no padding allows, so blocks do
            // not depend on each other.
            decryptor.TransformBlock(msg, 0, 16, output, 0);

            return output.ToStructure<BioBlock>();
        }
    }

    public class BioBlockEncryptor : IBioBlockTransform
    {
        private readonly Aes aes;
        private readonly ICryptoTransform encryptor;

        /// <summary>
        /// Without a key argument, the encryptor uses the key that the Aes instance generates
        /// itself.
        /// </summary>
        public BioBlockEncryptor()
        {
            aes = AesMode.Create();
            encryptor = aes.CreateEncryptor();
        }

        public BioBlockEncryptor(byte[] key) : this()
        {
            // The encryptor made by this() used the generated key, so it is created again after
            // the supplied key is set.
            aes.Key = key;
            encryptor = aes.CreateEncryptor();
        }

        public BioBlock Transform(BioBlock bioBlock)
        {
            var msg = bioBlock.ToByteArray();
            var output = new byte[16];

            encryptor.TransformBlock(msg, 0, 16, output, 0);

            return output.ToStructure<BioBlock>();
        }

        /// <summary>
        /// Encrypts the current AES key with AES-ECB, using the preliminary hash as the key. The
        /// hash must therefore be a valid AES key length, and aes.Key must hold at least 32 bytes.
        /// A 32-byte key gives 32 bytes of output, which is two blocks.
        /// </summary>
        public byte[] GetPreHashEncryptedRandomNumber(byte[] preliminaryDocumentHash)
        {
            // key is the preliminaryDocumentHash
            using (var preHashEncrypter = AesMode.Create())
            {
                preHashEncrypter.Key = preliminaryDocumentHash;
                return preHashEncrypter.CreateEncryptor().TransformFinalBlock(aes.Key, 0, keySize);
            }
        }

        private const int keySize = 32;
    }

    public class BioBlockReturn : IBioBlockTransform
    {
        /// <summary>
        /// Identity transform, for passing blocks through TransformBioBlocks unchanged.
        /// </summary>
        public BioBlock Transform(BioBlock bioBlock)
        {
            return bioBlock;
        }
    }
}
