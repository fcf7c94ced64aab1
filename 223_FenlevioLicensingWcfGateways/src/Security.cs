/*
 * Encrypts and decrypts strings with Triple DES and returns a CryptoResults whose StatusCode
 * reports a bad key length, empty input or a cryptographic failure instead of throwing. Both
 * methods derive the 24-byte key and then the 8-byte IV from the 24-character key string with
 * PasswordDeriveBytes and the same one-byte salt array. Text from Encrypt therefore only decrypts
 * when Decrypt gets the identical key string. Encrypt produces Base64, and Decrypt expects Base64.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Fenlevio.LicensingWcf.Gateways
{
    /// <summary>
    /// Uses Triple DES to encrypt data using a 24 character key.
    /// </summary>
    public class Security
    {
        /// <summary>
        /// Encrypt the passed string
        /// </summary>
        /// <param name="sPlainText">string to encrypt</param>
        /// <param name="sKey24">string key to encrypt with</param>
        /// <returns>Encrypted string</returns>
        public static CryptoResults Encrypt(string sPlainText, string sKey24)
        {
            var objResult = new CryptoResults { StatusCode = CryptoCodes.Success };

            // Key length is checked first, then input length. A null key or null text throws
            // NullReferenceException, because Length is read before any guard.
            if (sKey24.Length < 24) {
                objResult.StatusCode = CryptoCodes.KeyLengthTooShort;
                return objResult;
            }

            if (sKey24.Length > 24) {
                objResult.StatusCode = CryptoCodes.KeyLengthTooLong;
                return objResult;
            }

            if (sPlainText.Length == 0) {
                objResult.StatusCode = CryptoCodes.InputStringNotSupplied;
                return objResult;
            }

            using (var objDES = new TripleDESCryptoServiceProvider()) {
                var objUTF16 = new UnicodeEncoding();
                // UTF-16 little-endian uses two bytes per character. For example, "abc" gives 6
                // bytes, PKCS7 padding fills one 8-byte block, and Base64 turns those 8 bytes into
                // 12 characters.
                var arPlainText = objUTF16.GetBytes(sPlainText);

                using (var objMemoryStream = new MemoryStream()) {
                    var arByte = new byte[1];
                    var objEMD5 = new PasswordDeriveBytes(sKey24, arByte);
                    var arKey = objEMD5.GetBytes(24);

                    objDES.Key = arKey;
                    // The IV is taken from the same generator after the key, so call order
                    // matters; swapping these lines changes both values and breaks decryption of
                    // earlier output.
                    objDES.IV = objEMD5.GetBytes(8);

                    try {
                        var objCryptoStream = new CryptoStream(objMemoryStream, objDES.CreateEncryptor(), CryptoStreamMode.Write);
                        objCryptoStream.Write(arPlainText, 0, arPlainText.Length);
                        // FlushFinalBlock writes the padded last block; without it objMemoryStream
                        // would miss the final bytes.
                        objCryptoStream.FlushFinalBlock();

                        objResult.Text = Convert.ToBase64String(objMemoryStream.ToArray());
                    }
                    catch (Exception) {
                        // On failure Text stays null, and only the status reports the error.
                        objResult.StatusCode = CryptoCodes.CryptographyError;
                    }
                }
            }

            return objResult;
        }

        /// <summary>
        /// Decrypt the passed string
        /// </summary>
        /// <param name="sCipherText">string to decrypt</param>
        /// <param name="sKey24">string key to decrypt with</param>
        /// <returns>Decrypted string</returns>
        public static CryptoResults Decrypt(string sCipherText, string sKey24)
        {
            var objResult = new CryptoResults { StatusCode = CryptoCodes.Success };

            if (sKey24.Length < 24) {
                objResult.StatusCode = CryptoCodes.KeyLengthTooShort;
                return objResult;
            }

            if (sKey24.Length > 24) {
                objResult.StatusCode = CryptoCodes.KeyLengthTooLong;
                return objResult;
            }

            if (sCipherText.Length == 0) {
                objResult.StatusCode = CryptoCodes.InputStringNotSupplied;
                return objResult;
            }

            using (var objDES = new TripleDESCryptoServiceProvider()) {
                var objUTF16 = new UnicodeEncoding();

                try {

                    // This call sits inside the try, so input that is not valid Base64 ends as
                    // CryptographyError instead of an exception.
                    var arCipherText = Convert.FromBase64String(sCipherText);

                    using (var objMemoryStream = new MemoryStream()) {
                        using (var objCipherMemoryStream = new MemoryStream(arCipherText)) {
                            var arByte = new byte[1];
                            var objEMD5 = new PasswordDeriveBytes(sKey24, arByte);
                            var arKey = objEMD5.GetBytes(24);

                            objDES.Key = arKey;
                            // Must follow the same order as Encrypt, key bytes first and IV bytes
                            // second, to rebuild the same key and IV.
                            objDES.IV = objEMD5.GetBytes(8);

                            var objCryptoStream = new CryptoStream(objCipherMemoryStream, objDES.CreateDecryptor(), CryptoStreamMode.Read);

                            var objStreamWriter = new StreamWriter(objMemoryStream);
                            var objStreamReader = new StreamReader(objCryptoStream);

                            // A wrong key or corrupted data usually fails padding removal during
                            // this read, and the catch turns that into CryptographyError.
                            objStreamWriter.Write(objStreamReader.ReadToEnd());
                            // Flush moves the writer's buffered characters into objMemoryStream;
                            // without it ToArray below would return too few bytes.
                            objStreamWriter.Flush();
                            objCryptoStream.Clear();
                        }

                        objDES.Clear();

                        objResult.Text = objUTF16.GetString(objMemoryStream.ToArray());
                    }
                }
                catch (Exception) {
                    objResult.StatusCode = CryptoCodes.CryptographyError;
                }
            }

            return objResult;
        }
    }
}
