using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Alvavel.Libs.Utilities
{
    /// <summary>
    /// AES (CBC) encryption of short texts such as a cached password. The key is derived from the
    /// pass phrase and salt with PBKDF2 (the named hash, the given iterations), keySize is in bits,
    /// and initVector holds the 16 bytes of the initial vector as ASCII. The cipher text is Base64.
    /// </summary>
    public static class SymmetricEncryption
    {
        public static string Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            using (ICryptoTransform encryptor = CreateAes(passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize).CreateEncryptor())
            {
                byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plainBytes, 0, plainBytes.Length));
            }
        }

        public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            using (ICryptoTransform decryptor = CreateAes(passPhrase, saltValue, hashAlgorithm, passwordIterations, initVector, keySize).CreateDecryptor())
            {
                byte[] cipherBytes = Convert.FromBase64String(cipherText);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipherBytes, 0, cipherBytes.Length));
            }
        }

        private static Aes CreateAes(string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            using (Rfc2898DeriveBytes password = new Rfc2898DeriveBytes(passPhrase, Encoding.ASCII.GetBytes(saltValue), passwordIterations, new HashAlgorithmName(hashAlgorithm)))
            {
                Aes aes = Aes.Create();
                aes.Mode = CipherMode.CBC;
                aes.Key = password.GetBytes(keySize / 8);
                aes.IV = Encoding.ASCII.GetBytes(initVector);
                return aes;
            }
        }
    }
}
