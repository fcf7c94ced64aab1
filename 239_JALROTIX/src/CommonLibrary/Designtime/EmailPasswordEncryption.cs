/*
 * Encrypts a password held in a SecureString with AES and returns the ciphertext as an uppercase
 * hex string. The AES key is the SHA-256 hash of the sn field, so every instance gives the same
 * output for the same password.
 */
using System.Security;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System;

namespace JALROTIX.CommonLibrary.Designtime
{
	internal class EmailPasswordEncryption : IPaswordEncryption
	{
		readonly byte[] sn = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00,
			0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		public string Encrypt(SecureString plainText)
		{
			// SHA-256 yields 32 bytes, which makes this an AES-256 key.
			byte[] hash = getHash(sn);
			byte[] iv = new byte[16];

			byte[] input = EncrypInput(hash, iv, plainText);

			// Bytes 0x1A 0x2B become "1A2B". A 5-character ASCII password is 5 UTF-8 bytes, which
			// PKCS7 pads to one 16-byte block, giving 32 hex characters; a 16-character password
			// gains a full padding block, giving 64.
			return BitConverter.ToString(input, 0).Replace("-", "");
		}

		private byte[] EncrypInput(byte[] hash, byte[] iv, SecureString plainText)
		{
			using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
			{
				aes.Key = hash;
				aes.IV = iv;
				aes.Padding = PaddingMode.PKCS7;

				ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

				using (MemoryStream ms = new MemoryStream())
				{
					using (CryptoStream cs = new CryptoStream(ms, encryptor, CryptoStreamMode.Write))
					{
						using (StreamWriter sw = new StreamWriter(cs))
						{
							IntPtr stringPointer = IntPtr.Zero;
							stringPointer = System.Runtime.InteropServices.Marshal.SecureStringToCoTaskMemAnsi(plainText);

							// SecureStringToCoTaskMemAnsi yields one byte per character, so Length
							// bytes cover the whole string without its terminator.
							byte[] rgbPlainPasswd = new byte[plainText.Length];
							Marshal.Copy(stringPointer, rgbPlainPasswd, 0, plainText.Length);

							Marshal.ZeroFreeCoTaskMemAnsi(stringPointer);

							sw.Write(Encoding.Default.GetChars(rgbPlainPasswd));

							for (int i = 0; i < rgbPlainPasswd.Length; i++)
							{
								rgbPlainPasswd[i] = 0;
							}
						}

						// Read only after disposing the StreamWriter has closed the CryptoStream,
						// which writes the final padded block; reading earlier would lose that
						// block.
						return ms.ToArray();
					}
				}
			}
		}

		private static byte[] getHash(byte[] snCode)
		{
			SHA256Managed sha = new SHA256Managed();
			byte[] hash = sha.ComputeHash(snCode);

			return hash;
		}
	}
}
