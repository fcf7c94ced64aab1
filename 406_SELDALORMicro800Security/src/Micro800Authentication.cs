using System;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace SELDALOR.Micro800.Security
{
    /// <summary>
    /// The device pass-key algorithm. A pass key is derived from a password and the device's
    /// target id, so the same password gives another key on another device; the device stores only
    /// that key. A client proves it holds the key by answering the device's exchange key with a
    /// challenge key, and a new key travels encrypted under the current one.
    /// </summary>
    public class Micro800Authentication
    {
        /// <summary>
        /// The hash algorithm of these keys, as a device names it in a key exchange.
        /// </summary>
        public Micro800CryptographicCapability Capability
        {
            get { return Micro800CryptographicCapability.Sha256; }
        }

        /// <summary>
        /// Length in bytes of pass keys, challenge keys and exchange keys (SHA-256).
        /// </summary>
        public int KeySize
        {
            get { return 32; }
        }

        /// <summary>
        /// The key of a device that has no password: all zero bytes.
        /// </summary>
        public byte[] DefaultPassKey
        {
            get { return new byte[KeySize]; }
        }

        public SecureString GetTargetID(string targetID)
        {
            SecureString id = new SecureString();
            foreach (char c in targetID ?? string.Empty)
            {
                id.AppendChar(c);
            }
            id.MakeReadOnly();
            return id;
        }

        /// <summary>
        /// HMAC-SHA256 of the password (UTF-8), keyed with the target id.
        /// </summary>
        public byte[] GetPassKey(SecureString password, SecureString targetID)
        {
            byte[] key = ToBytes(targetID);
            byte[] text = ToBytes(password);
            try
            {
                using (HMACSHA256 hmac = new HMACSHA256(key))
                {
                    return hmac.ComputeHash(text);
                }
            }
            finally
            {
                Array.Clear(key, 0, key.Length);
                Array.Clear(text, 0, text.Length);
            }
        }

        /// <summary>
        /// HMAC-SHA256 of the device's exchange key, keyed with the pass key.
        /// </summary>
        public byte[] GetChallengeKey(byte[] passKey, byte[] exchangeKey)
        {
            using (HMACSHA256 hmac = new HMACSHA256(passKey))
            {
                return hmac.ComputeHash(exchangeKey);
            }
        }

        /// <summary>
        /// AES (ECB, no padding) of <paramref name="key"/> under <paramref name="encryptionKey"/>;
        /// the device, which holds the encryption key, decrypts it.
        /// </summary>
        public byte[] EncryptSafeToTransmitKey(byte[] key, byte[] encryptionKey)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.None;
                aes.Key = encryptionKey;
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    return encryptor.TransformFinalBlock(key, 0, key.Length);
                }
            }
        }

        private static byte[] ToBytes(SecureString text)
        {
            char[] chars = new char[text.Length];
            IntPtr buffer = Marshal.SecureStringToGlobalAllocUnicode(text);
            try
            {
                Marshal.Copy(buffer, chars, 0, chars.Length);
                return Encoding.UTF8.GetBytes(chars);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(buffer);
                Array.Clear(chars, 0, chars.Length);
            }
        }
    }
}
