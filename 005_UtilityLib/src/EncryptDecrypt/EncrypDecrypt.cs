using System;
using System.Security.Cryptography;
using System.Text;

namespace UtilityLib.EncryptDecrypt
{
    /// <summary>
    /// AES with a key and IV drawn from the configured secret: the same text always encrypts to
    /// the same value, so a login can compare stored and entered passwords, and Decrypt gives the
    /// text back.
    /// </summary>
    public class EncrypDecrypt : IEncrypDecrypt
    {
        private readonly byte[] _key;
        private readonly byte[] _iv;

        public EncrypDecrypt(string secret)
        {
            _key = SHA256.HashData(Encoding.UTF8.GetBytes(secret));
            _iv = MD5.HashData(Encoding.UTF8.GetBytes(secret));
        }

        public string Encrypt(string text)
        {
            using var aes = Aes.Create();
            aes.Key = _key;
            return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), _iv));
        }

        public string Decrypt(string text)
        {
            using var aes = Aes.Create();
            aes.Key = _key;
            return Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(text), _iv));
        }
    }
}
