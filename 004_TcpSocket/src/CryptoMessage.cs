using System;
using System.Security.Cryptography;

namespace CryptoMessage
{
    /// <summary>
    /// Encryption of the detail of frames of type -1: AES-CBC with PKCS7 padding. The plain text is a
    /// whole plain frame (header and detail); Decrypt hands it back padded with zeros to 2048 bytes,
    /// the layout TcpSocketConnClientClass gives plain frames.
    /// </summary>
    public static class CryptoMessageClass
    {
        private static readonly Byte[] Key = Convert.FromBase64String("q1Jm3vK8wZpT0rXc5YbN7eHdLs2uGfAo9iQ4jWkR6Cw=");
        private static readonly Byte[] IV = Convert.FromBase64String("Xr4pLw9sQ2nB7vTe1yKcHg==");

        public static Byte[] Encrypt(Byte[] plain)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                return aes.EncryptCbc(plain, IV, PaddingMode.PKCS7);
            }
        }

        public static Byte[] Decrypt(Byte[] cipher)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                Byte[] plain = aes.DecryptCbc(cipher, IV, PaddingMode.PKCS7);
                Byte[] frame = new Byte[Math.Max(2048, plain.Length)];
                Array.Copy(plain, frame, plain.Length);
                return frame;
            }
        }
    }
}
