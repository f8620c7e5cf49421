/*
 * Decrypts Base64 text with a key read once per instance from the embedded resource
 * VelreRex.css_key; null text gives null.
 */
using System;
using System.IO;
using System.Reflection;

namespace VelreRex
{
    public class EncryptDecryptService
    {
        readonly string key = new StreamReader(typeof(App).GetTypeInfo().Assembly.GetManifestResourceStream("VelreRex.css_key")).ReadToEnd();

        public string Decrypt(string text)
        {
            return text == null ? null : AESEncryptionHelper.Decrypt(Convert.FromBase64String(text), key);
        }
    }
}
