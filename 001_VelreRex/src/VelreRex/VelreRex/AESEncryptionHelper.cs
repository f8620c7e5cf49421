/*
 * Decrypts AES-CBC data whose first 16 bytes are the IV, with a Base64 key, and reads the
 * plaintext as UTF-8.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace VelreRex
{
    public static class AESEncryptionHelper
    {
        public static string Decrypt(byte[] data, string key)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = Convert.FromBase64String(key);
                return Encoding.UTF8.GetString(aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16)));
            }
        }
    }
}
