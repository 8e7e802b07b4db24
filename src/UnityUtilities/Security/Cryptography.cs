/*
 * Encrypts and decrypts whole byte arrays in one call with a fixed 32-byte key (AES-256) and a
 * fixed 16-byte IV; AesDecrypt reverses AesEncrypt.
 */
using System.Security.Cryptography;
using System.Text;

namespace UnityUtilities.Security
{
    /// <summary>
    /// AES (CBC, PKCS7) with the library's own key and IV.
    /// </summary>
    public static class Cryptography
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("UnityUtilities.Storage.AesKey.32");
        private static readonly byte[] Iv = Encoding.ASCII.GetBytes("UnityUtilitiesIV");

        public static byte[] AesEncrypt(byte[] data)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                // Padding is always added, so 20 bytes give 32, and 16 give 32.
                return aes.EncryptCbc(data, Iv);
            }
        }

        public static byte[] AesDecrypt(byte[] data)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Key;
                // Throws CryptographicException when the data is not whole blocks or its padding
                // is invalid.
                return aes.DecryptCbc(data, Iv);
            }
        }
    }
}
