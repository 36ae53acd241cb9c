/*
 * Encrypt draws a fresh 16-byte salt and derives a 256-bit AES key from the pass phrase with
 * PBKDF2-SHA256 over 10000 rounds. It then writes the salt, a random IV and the cipher text, and
 * returns all of it as base64. Decrypt reads back the same layout, so both sides must agree on
 * SaltSize, Iterations and the hash; changing any of them makes earlier output unreadable.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EoWCompanion.Core.Helpers
{
    // AES with a key derived from the pass phrase; the result is base64 of salt, IV and cipher text.
    public static class StringCipher
    {
        private const int SaltSize = 16;
        private const int Iterations = 10000;

        public static string Encrypt(string plainText, string passPhrase)
        {
            // A new salt on each call makes the same text and pass phrase give a different result
            // every time.
            var salt = RandomNumberGenerator.GetBytes(SaltSize);
            using (var aes = CreateAes(passPhrase, salt))
            {
                aes.GenerateIV();
                using (var stream = new MemoryStream())
                {
                    stream.Write(salt, 0, salt.Length);
                    stream.Write(aes.IV, 0, aes.IV.Length);
                    // The crypto stream must be disposed before ToArray so that the final padded
                    // block is written; MemoryStream.ToArray still works after the stream is
                    // closed.
                    using (var crypto = new CryptoStream(stream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        var bytes = Encoding.UTF8.GetBytes(plainText);
                        crypto.Write(bytes, 0, bytes.Length);
                    }
                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }

        public static string Decrypt(string cipherText, string passPhrase)
        {
            var data = Convert.FromBase64String(cipherText);
            var salt = new byte[SaltSize];
            // Input shorter than 16 bytes makes this copy throw.
            Array.Copy(data, salt, SaltSize);
            using (var aes = CreateAes(passPhrase, salt))
            {
                // AES blocks are 128 bits, so the IV is 16 bytes and the cipher text starts at
                // byte 32.
                var iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                using (var stream = new MemoryStream(data, SaltSize + iv.Length, data.Length - SaltSize - iv.Length))
                using (var crypto = new CryptoStream(stream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                using (var reader = new StreamReader(crypto, Encoding.UTF8))
                {
                    // A wrong pass phrase or damaged data can throw CryptographicException here.
                    return reader.ReadToEnd();
                }
            }
        }

        private static Aes CreateAes(string passPhrase, byte[] salt)
        {
            var aes = Aes.Create();
            aes.Key = Rfc2898DeriveBytes.Pbkdf2(passPhrase, salt, Iterations, HashAlgorithmName.SHA256, 32);
            return aes;
        }
    }
}
