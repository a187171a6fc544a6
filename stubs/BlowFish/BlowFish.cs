// Stand-in for BlowFishCS.BlowFish, the outside Blowfish class that EncryptionService (018) calls
// and that no registry serves. Only the called members: ctor(key), IV, Encrypt_CBC, Decrypt_CBC.
// The cipher itself is BouncyCastle's BlowfishEngine in CBC mode; data is padded with zero bytes
// to the 8-byte block (the caller trims the '\0's after decrypting).
using System;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace BlowFishCS
{
    public class BlowFish
    {
        private const int BlockSize = 8;
        private readonly byte[] key;
        private byte[] iv = new byte[BlockSize];

        public BlowFish(byte[] key)
        {
            this.key = (byte[])key.Clone();
        }

        public byte[] IV
        {
            get { return (byte[])iv.Clone(); }
            set { iv = (byte[])value.Clone(); }
        }

        public byte[] Encrypt_CBC(byte[] data)
        {
            return Crypt(data, true);
        }

        public byte[] Decrypt_CBC(byte[] data)
        {
            return Crypt(data, false);
        }

        private byte[] Crypt(byte[] data, bool encrypt)
        {
            var engine = new BlowfishEngine();
            engine.Init(encrypt, new KeyParameter(key));
            var length = (data.Length + BlockSize - 1) / BlockSize * BlockSize;
            var input = new byte[length];
            Buffer.BlockCopy(data, 0, input, 0, data.Length);
            var output = new byte[length];
            var chain = (byte[])iv.Clone();
            var block = new byte[BlockSize];
            for (int offset = 0; offset < length; offset += BlockSize)
            {
                if (encrypt)
                {
                    for (int i = 0; i < BlockSize; i++)
                        block[i] = (byte)(input[offset + i] ^ chain[i]);
                    engine.ProcessBlock(block, 0, output, offset);
                    Buffer.BlockCopy(output, offset, chain, 0, BlockSize);
                }
                else
                {
                    engine.ProcessBlock(input, offset, output, offset);
                    for (int i = 0; i < BlockSize; i++)
                        output[offset + i] ^= chain[i];
                    Buffer.BlockCopy(input, offset, chain, 0, BlockSize);
                }
            }
            return output;
        }
    }
}
