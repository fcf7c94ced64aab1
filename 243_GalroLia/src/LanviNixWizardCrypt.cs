/*
 * Encrypts a string to bytes and back with Rijndael, using a key and IV built from the computer
 * name, so only a machine reporting the same name can reverse the bytes. Encrypt and Decrypt each
 * repeat the same derivation, which must stay identical in both methods.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace GalroLia
{
    public class LanviNixWizardCrypt
    {
        public LanviNixWizardCrypt()
        {
        }

        public byte[] Encrypt(string plainText)
        {
            UTF8Encoding textConverter = new UTF8Encoding();
            RijndaelManaged rijndael = new RijndaelManaged();
            string temp = SystemInformation.ComputerName;
            temp += SystemInformation.ComputerName;
            int len = temp.Length;
            // ToCharArray(0, 32) needs at least 32 characters. A name such as PC1 doubles to
            // PC1PC1, only 6 characters, so the filler text is appended. A 16-character name
            // doubles to exactly 32 and needs no filler.
            if (len < 32)
            {
                temp += "Lorem ipsum dolor sit amet, consectetuer adipiscing elit";
            }
            // The key is the UTF-8 bytes of characters 0 to 31 and the IV those of characters 16
            // to 31. With single-byte characters that gives a 32-byte key and a 16-byte IV.
            byte[] key = (textConverter.GetBytes(temp.ToCharArray(0, 32), 0, 32));
            byte[] IV = (textConverter.GetBytes(temp.ToCharArray(0, 32), 16, 16));

            ICryptoTransform encryptor = rijndael.CreateEncryptor(key, IV);

            System.IO.MemoryStream msEncrypt = new System.IO.MemoryStream();
            CryptoStream csEncrypt = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write);

            byte[] toEncrypt;
            toEncrypt = textConverter.GetBytes(plainText);

            csEncrypt.Write(toEncrypt, 0, toEncrypt.Length);
            csEncrypt.FlushFinalBlock();

            return msEncrypt.ToArray();
        }

        public string Decrypt(byte[] encrypted)
        {
            UTF8Encoding textConverter = new UTF8Encoding();
            RijndaelManaged rijndael = new RijndaelManaged();
            string temp = SystemInformation.ComputerName;
            temp += SystemInformation.ComputerName;
            int len = temp.Length;
            if (len < 32)
            {
                temp += "Lorem ipsum dolor sit amet, consectetuer adipiscing elit";
            }
            byte[] key = (textConverter.GetBytes(temp.ToCharArray(0, 32), 0, 32));
            byte[] IV = (textConverter.GetBytes(temp.ToCharArray(0, 32), 16, 16));

            ICryptoTransform decryptor = rijndael.CreateDecryptor(key, IV);

            System.IO.MemoryStream ms = new System.IO.MemoryStream(encrypted);
            CryptoStream csDecrypt = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);

            // Padded ciphertext is never shorter than its plaintext, so a buffer of the
            // ciphertext's length holds every decrypted byte. The loop reads until the stream
            // returns 0, and total ends as the real plaintext length.
            byte[] fromEncrypt = new Byte[encrypted.Length];

            //Read the data out of the crypto stream.
            int total = 0;
            int read;
            while ((read = csDecrypt.Read(fromEncrypt, total, fromEncrypt.Length - total)) > 0)
            {
                total += read;
            }

            //Convert the byte array back into a string.
            return textConverter.GetString(fromEncrypt, 0, total);

        }

        /// <summary>
        /// Round-trips a string containing non-ASCII characters and shows the original and the
        /// result together in a message box for comparison.
        /// </summary>
        public void TestIt()
        {
            string original = "This Unicode string contains two characters with " +
               "codes outside the traditional ASCII code range, Pi (\u03a0) and Sigma (\u03a3).";

            byte[] encrypted = Encrypt(original);

            string roundtrip = Decrypt(encrypted);

            MessageBox.Show(string.Format("Original:    {0}\n\nRound Trip:  {1}",
                original, roundtrip));
        }
    }
}
