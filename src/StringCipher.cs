using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace com.renranex.MoneyMessage.OutlookAddin
{
    /// <summary>
    /// AES with a key derived from the secret and a random salt; the text is stored as Base64 of
    /// salt, IV and cipher text.
    /// </summary>
    internal static class StringCipher
    {
        private const int SaltSize = 16;
        private const int Iterations = 10000;

        public static string Encrypt(string plainText, string secret)
        {
            var salt = new byte[SaltSize];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }

            using (var aes = CreateAes(secret, salt))
            {
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                {
                    var plain = Encoding.UTF8.GetBytes(plainText);
                    var cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                    return Convert.ToBase64String(salt.Concat(aes.IV).Concat(cipher).ToArray());
                }
            }
        }

        /// <summary>
        /// Throws CryptographicException when the secret is not the one the text was encrypted with.
        /// </summary>
        public static string Decrypt(string cipherText, string secret)
        {
            var all = Convert.FromBase64String(cipherText);
            using (var aes = CreateAes(secret, all.Take(SaltSize).ToArray()))
            {
                aes.IV = all.Skip(SaltSize).Take(aes.BlockSize / 8).ToArray();
                var offset = SaltSize + aes.IV.Length;
                using (var decryptor = aes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(all, offset, all.Length - offset));
                }
            }
        }

        private static Aes CreateAes(string secret, byte[] salt)
        {
            var aes = Aes.Create();
            using (var kdf = new Rfc2898DeriveBytes(secret, salt, Iterations))
            {
                aes.Key = kdf.GetBytes(32);
            }

            return aes;
        }
    }
}
