/*
 * Encrypts and decrypts UTF-8 text with Blowfish in CBC mode under a caller-supplied key that is
 * checked to be 8 to 56 bytes long. Ciphertext comes back either as Base64 or as one character per
 * byte through code page 28591. Decrypt must be given the same key and the same flag to reverse
 * it. GetRealKey derives a key by XOR with a SHA-1 hash of this class's own type name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Media;
using BlowFishCS;
using Brushes=System.Windows.Media.Brushes;
using Torrimex.iBolt.Common;

namespace Torrimex.iBolt.Common.Services
{
    public class EncryptionService
    {

        public string Encrypt(string plainText, bool convert2base64, byte[] encryptionKey)
        {
            BlowFish bf = InitAlgorithm(encryptionKey);

            if (convert2base64)
            {
                return Convert.ToBase64String(bf.Encrypt_CBC(Encoding.UTF8.GetBytes(plainText)));
            }
            
            return Encoding.GetEncoding(28591).GetString(bf.Encrypt_CBC(Encoding.UTF8.GetBytes(plainText)));
            
        }


        /// <summary>
        /// Each call builds a new BlowFish instance, so Encrypt and Decrypt share no state between
        /// calls.
        /// </summary>
        private BlowFish InitAlgorithm(byte[] encryptionKey)
        {
            ValidateEncryptionKey(encryptionKey);

            byte[] iv = { 0, 0, 0, 0, 0, 0, 0, 0 };

            return new BlowFish(encryptionKey) {IV = iv};
        }

        public string Decrypt(string cipherText, bool isBase64, byte[] encryptionKey)
        {
            BlowFish bf = InitAlgorithm(encryptionKey);

            // Convert the ciphered text to bytes
            byte[] cipheredBytes;
            if (isBase64)
            {
                cipheredBytes = Convert.FromBase64String(cipherText);
            }
            else
            {
                cipheredBytes = Encoding.GetEncoding(28591).GetBytes(cipherText);
            }

            // Trim('\0') strips NUL characters from both ends of the decoded text, so plaintext
            // that starts or ends with NUL does not come back intact.
            return Encoding.UTF8.GetString(bf.Decrypt_CBC(cipheredBytes)).Trim('\0');
        }


        public void ValidateEncryptionKey(byte[] encryptionKey)
        {
            if (encryptionKey == null)
            {
                throw new ArgumentNullException("Key cant be NULL.");
            }

            // The bounds are inclusive and counted in bytes.
            if (encryptionKey.Length < 8 || encryptionKey.Length > 56)
            {
                throw new ArgumentException("Encryption key length must be between 8 and 56 characters.");
            }
            
        }


        private static byte[] HashGen()
        {
            // The hash input is the full type name, so renaming this class or moving it to another
            // namespace changes every key that GetRealKey derives.
            string tmp = MethodBase.GetCurrentMethod().DeclaringType.ToString();
            byte[] tmp2 = Encoding.UTF8.GetBytes(tmp);
            return SHA1.Create().ComputeHash(tmp2);
        }

        public static byte[] GetRealKey(byte[] tmpKey)
        {
            byte[] hash = HashGen();
            return GetRealKey(tmpKey, hash);
        }

        private static byte[] GetRealKey(byte[] tmpKey, byte[] hash)
        {
            //// Generate the real Key from the given Key and hash
            var realKey = new byte[tmpKey.Length];

            for (int i = 0; i < tmpKey.Length; i++)
            {
                // Each key byte is XORed with the hash byte at the same position, so the result is
                // as long as tmpKey.
                realKey[i] = (byte)(tmpKey[i] ^ hash[i]);
            }

            return realKey;
        }

        
    }
}
