using System;
using System.Security.Cryptography;
using System.Text;

namespace PelraVio
{
    /// <summary>
    /// AES with the game's one fixed key. Each result starts with its own random 16-byte IV.
    /// </summary>
    public class Sec
    {
        private static readonly byte[] key = Encoding.ASCII.GetBytes("game.save.and.form.fixed.key.256");

        public static byte[] encrypt(byte[] data)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                byte[] body = aes.EncryptCbc(data, aes.IV);
                byte[] result = new byte[aes.IV.Length + body.Length];
                aes.IV.CopyTo(result, 0);
                body.CopyTo(result, aes.IV.Length);
                return result;
            }
        }

        public static byte[] decrypt(byte[] data)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return aes.DecryptCbc(data.AsSpan(16), data.AsSpan(0, 16));
            }
        }

        /// <summary>
        /// The text's UTF-8 bytes, encrypted, as Base64.
        /// </summary>
        public static string encrypt(string text)
        {
            return Convert.ToBase64String(encrypt(Encoding.UTF8.GetBytes(text)));
        }
    }
}
