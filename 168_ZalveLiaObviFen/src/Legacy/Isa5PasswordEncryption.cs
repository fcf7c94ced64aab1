/*
 * Provides two separate ciphers. One is a TEA block cipher for passwords of up to eight
 * characters, keyed by the static LaCle array and returned as 16 hex digits. The other is a
 * byte-wise XOR stream for whole files. An encrypted file starts with one identifier byte in the
 * range 128-255, followed by a 20-byte block holding the password, which is itself masked with
 * fixed constants. Encrypting a file reads the body-stream parameters from the password's bytes
 * into static fields, and decrypting restores them from the header only when the stored password
 * matches. Because that state is static, Open or OpenWriteACryptedFile must run immediately before
 * each CopyContent.
 */
using System;
using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace ZalveLia.ObviFen.Legacy
{
    public sealed class Isa5PasswordEncryption
    {
	    /// <summary>
	    /// Size of the header's key block that follows the identifier byte; passwords of up to this
	    /// many ASCII characters fit in it.
	    /// </summary>
	    private const int CJC_CRYPTFILE_TOTAL_KEYSIZE = 20;

        /// <summary>
        /// Positions in the unmasked key block whose bytes, when nonzero, supply the initial mask,
        /// the per-byte increment and the modulo of the file body stream.
        /// </summary>
        private const int CJC_CRYPTFILE_INITIALVALUE_INDEX = 2;
        private const int CJC_CRYPTFILE_MULTIPLYING_INDEX = 5;
        private const int CJC_CRYPTFILE_MODULO_INDEX = 7;    
        
        /// <summary>
        /// Fixed stream parameters used only to mask and unmask the key block itself, so the header
        /// can be read back before the password is known.
        /// </summary>
        private const sbyte INITIAL_MASK  = (sbyte)15;
        private const sbyte DEFAULT_INCREMENTER = (sbyte)2;
        private const sbyte DEFAULT_MODULO = (sbyte)100;
        /// <summary>
        /// Body-stream state shared by every caller and kept between calls: InitCryptConstants sets
        /// it and CopyContent advances _m_cMask in place, so interleaved file operations share one
        /// mask.
        /// </summary>
        private static sbyte _m_cInitialValue;
    	private static sbyte _m_cMultiplying;
	    /// <summary>
	    /// Starts at 100 and is only ever replaced by a nonzero byte, so the % in
	    /// EncryptDecryptSource never divides by zero.
	    /// </summary>
	    private static sbyte _m_cModulo = DEFAULT_MODULO;
	    private static sbyte _m_cMask;
	    private static sbyte _m_cInitialMask;
        internal static string AutomaticPassword { get; set; }
        /// <summary>
        /// TEA key for the password methods; Encrypt and Decrypt read elements 0 to 3, and both
        /// password methods return an empty string while it is null.
        /// </summary>
        internal static uint[] LaCle { get; set; }
        
        /// <summary>
        /// Encrypt the Password
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static string EncryptPassword(char[] password)
        {
            string encryptedPassword = string.Empty;
            // The password must fit the two 32-bit words of one TEA block, so empty input or input
            // longer than eight characters yields an empty string.
            if (LaCle == null || password.Length > 8 || password.Length == 0) return encryptedPassword;
        
            uint[] dwBuff = new uint [8];
            char[] pwordZero = new char[8];
            for (int i = 0; i < 8; i++) pwordZero[i] = (char)0;
        
            // Shorter passwords keep trailing NUL characters, which DecryptPassword strips after
            // decryption.
            for (int i = 0; i < password.Length; i++)
                pwordZero[i] = password[i];

            // Each four-character half is UTF-8 encoded, and its first four bytes form one word in
            // platform byte order; for "abc" on a little-endian machine the words are 0x00636261
            // and 0.
            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(new string(pwordZero,0,4));
            byte[] bytes1 = System.Text.Encoding.UTF8.GetBytes(new string(pwordZero, 4, 4));

            dwBuff[0] = System.BitConverter.ToUInt32(bytes, 0);
            dwBuff[1] = System.BitConverter.ToUInt32(bytes1, 0);
        
            Encrypt(LaCle, ref dwBuff);

            // Each word is written as hex padded to eight digits, so the result is always 16
            // characters, the length DecryptPassword parses.
            string valueFirstConvert = String.Format("{0:X}", dwBuff[0]);
            encryptedPassword += valueFirstConvert.PadLeft(8, '0');

            string valueSecondConvert = String.Format("{0:X}", dwBuff[1]);
            encryptedPassword += valueSecondConvert.PadLeft(8, '0');
            
            encryptedPassword.ToUpper();
            return encryptedPassword;

        }

        /// <summary>
        /// Decrypt the password
        /// </summary>
        /// <param name="theEncryptedPassword"></param>
        /// <returns></returns>
        public static string DecryptPassword(char[] theEncryptedPassword)
        {
            if (LaCle == null || theEncryptedPassword.Length == 0 || theEncryptedPassword.Length > 16)
                return "";

            // Splits the input into two eight-digit hex halves, reversing the formatting done in
            // EncryptPassword.
            string theFirstPassword = new string(theEncryptedPassword, 0, 8);
            string theSecondPassword = new string(theEncryptedPassword, 8, 8);
            uint[] dwBuff = new uint[2];

            dwBuff[0] = Convert.ToUInt32(theFirstPassword, 16);
            dwBuff[1] = Convert.ToUInt32(theSecondPassword, 16); 
            Decrypt(LaCle, ref dwBuff);

            // The words are turned back into bytes in the same platform byte order used when
            // encrypting, then decoded as UTF-8.
            byte[] theFirstBytes = BitConverter.GetBytes(dwBuff[0]);
            byte[] theSecondBytes = BitConverter.GetBytes(dwBuff[1]);

            char[] theFirstChars = System.Text.Encoding.UTF8.GetChars(theFirstBytes);
            char[] theSecondChars = System.Text.Encoding.UTF8.GetChars(theSecondBytes);

            string thePassword = new string(theFirstChars);
            // Removes the NUL padding added by EncryptPassword, so "abc" comes back as three
            // characters.
            thePassword = thePassword.Replace("\0", "");
            
            string theSecondPasswordDecrypt = new string(theSecondChars);
            theSecondPasswordDecrypt = theSecondPasswordDecrypt.Replace("\0", "");

            return thePassword + theSecondPasswordDecrypt;
        }
        
        /// <summary>
        /// Encrypt File
        /// </summary>
        /// <param name="lpctstrFilePath"></param>
        /// <param name="lpcstrPassword"></param>
        /// <returns></returns>
        public static bool EncryptFile(string lpctstrFilePath, string lpcstrPassword)
        {
            bool isInitialized = false;
            // A missing source file returns false before any temporary file is created.
            if (!File.Exists(lpctstrFilePath))
                return isInitialized;

            // Copy the content of the original (if needed):
            string szTempFile = Path.GetTempFileName();
            // GetTempFileName already creates an empty file, so it is opened rather than created;
            // the encrypted result is built there and copied over the original only if the body
            // copy succeeds.
            FileStream tempFile = File.Open(szTempFile, FileMode.Open, FileAccess.Write);

            // Build the target filestream
            if ((isInitialized = OpenWriteACryptedFile(szTempFile, lpcstrPassword, tempFile)) == false)
            {
                // The header could not be written because the password was null, empty or longer
                // than 20 characters, so the temporary file is removed and the original is
                // untouched.
                tempFile.Close();
                File.Delete(szTempFile);
                return isInitialized;
            }

            // The original is read from its start and appended after the 21-byte header already in
            // the temporary file, using the mask state that OpenWriteACryptedFile has just set.
            FileStream sourceFile = File.Open(lpctstrFilePath, FileMode.Open, FileAccess.ReadWrite);
            bool copied = CopyContent(sourceFile, tempFile);
            sourceFile.Close();
            tempFile.Close();

            // Copy szTempFile to szFileName
            if (copied)
                File.  Copy(szTempFile, lpctstrFilePath, true);
            // The temporary file is removed in both outcomes; on failure the original keeps its
            // old content.
            File.Delete(szTempFile);

            return copied;
        }

        /// <summary>
        /// Decrypt File
        /// </summary>
        /// <param name="lpctstrFilePath"></param>
        /// <param name="lpcstrPassword"></param>
        /// <returns></returns>
        public static bool DecryptFile(string lpctstrFilePath, string lpcstrPassword)
        {
            if (lpcstrPassword == null)
                return false;

            // Copy the content of the original (if needed):
            string szTempFile = Path.GetTempFileName();
            // Open consumes the header and leaves sourceFile at the start of the body, or rewinds
            // it to offset 0 when the file is not encrypted.
            FileStream tempFile = File.Open(szTempFile, FileMode.Open, FileAccess.Write);

            // Build the target filestream
            FileStream sourceFile = File.Open(lpctstrFilePath, FileMode.Open, FileAccess.ReadWrite);

            bool isCryptedFile;
            // Open returns false when the file is empty, the header is short or the stored
            // password differs; it then closes sourceFile, and this method returns false.
            if (Open(ref sourceFile, FileAccess.Read, lpcstrPassword, out isCryptedFile))
            {
                bool copied = false;
                if (isCryptedFile)
                    copied = CopyContent(sourceFile, tempFile);

                sourceFile.Close();
                tempFile.Close();

                // Copy szTempFile to szFileName
                if (copied)
                    File.Copy(szTempFile, lpctstrFilePath, true);
                File.Delete(szTempFile);

                // A file without an identifier byte is left unchanged and still reported as
                // success.
                return (copied || (isCryptedFile == false));
            }

            return false;
        }
        
        /// <summary>
        /// Decrypt file and store its content in a string
        /// </summary>
        /// <param name="lpctstrFilePath"></param>
        /// <param name="lpcstrPassword"></param>
        /// <param name="decryptString"></param>
        /// <returns></returns>
        public static bool DecryptFile(string lpctstrFilePath, string lpcstrPassword, ref string decryptString)
        {
            if (lpcstrPassword == null)
                return false;

            // Copy the content of the original (if needed):
            string szTempFile = Path.GetTempFileName();
            // Handles the header the same way as the other overload, but returns the decrypted
            // body in decryptString and leaves the file on disk as it was.
            FileStream tempFile = File.Open(szTempFile, FileMode.Open, FileAccess.Write);

            // Build the target filestream
            FileStream sourceFile = File.Open(lpctstrFilePath, FileMode.Open, FileAccess.Read);

            bool isCryptedFile;
            if (Open(ref sourceFile, FileAccess.Read, lpcstrPassword, out isCryptedFile))
            {
                bool copied = false;
                if (isCryptedFile)
                    copied = CopyContent(sourceFile, tempFile);

                sourceFile.Close();
                tempFile.Close();

                // Decrypted text is read back from the temporary file; an unencrypted file is read
                // directly, as UTF-8, from its start.
                if (isCryptedFile)
                    decryptString = File.ReadAllText(szTempFile);
                else
                    decryptString = File.ReadAllText(lpctstrFilePath, Encoding.UTF8);

                File.Delete(szTempFile);

                return (copied || (isCryptedFile == false));
            }

            return false;
        }

        #region Methods

        /// <summary>
        /// Encrypt the Content of the TEA Key
        /// </summary>
        /// <param name="_dwTEAKey"></param>
        /// <param name="lpdwValue"></param>
        private static void Encrypt(uint[] _dwTEAKey, ref uint[] lpdwValue)
        {
            // One TEA block of 32 rounds over two 32-bit words; uint arithmetic wraps modulo 2^32,
            // and y is updated before z in every round.
            uint y = lpdwValue[0];
            uint z = lpdwValue[1];
            uint sum = 0;
            uint delta = 0x9E3779B9; //0x9E3779B9 = 2654435769 for UInt
            uint n = 32;

            while (n-- > 0)
            {
                // sum grows by delta each round, so after 32 rounds it equals delta << 5, the
                // starting value Decrypt uses.
                sum += delta;
                y += (((z << 4) + _dwTEAKey[0]) ^ (z + sum) ^ ((z >> 5) + _dwTEAKey[1]));
                z += (((y << 4) + _dwTEAKey[2]) ^ (y + sum) ^ ((y >> 5) + _dwTEAKey[3]));
            }
            lpdwValue[0] = y;
            lpdwValue[1] = z;
        }

        /// <summary>
        /// Decrypt  the Content of the TEA Key
        /// </summary>
        /// <param name="the128bitsTEAKey"></param>
        /// <param name="the64bitsValue"></param>
        private static void Decrypt(uint[] the128bitsTEAKey, ref uint[] the64bitsValue)
        {
            uint n = 32;
            uint y = the64bitsValue[0];
            uint z = the64bitsValue[1];
            uint delta = 0x9E3779B9;
            // Starts from the last round's sum, delta × 32 modulo 2^32, and undoes the rounds
            // backwards.
            uint sum = delta << 5;

            while (n-- > 0)
            {
                // Rounds are reversed in exact mirror order, z before y, using subtraction; any
                // change to Encrypt's round formula must be matched here.
                z -= (((y << 4) + the128bitsTEAKey[2]) ^ (y + sum) ^ ((y >> 5) + the128bitsTEAKey[3]));
                y -= (((z << 4) + the128bitsTEAKey[0]) ^ (z + sum) ^ ((z >> 5) + the128bitsTEAKey[1]));
                sum -= delta;
            }

            the64bitsValue[0] = y;
            the64bitsValue[1] = z;
        }

        /// <summary>
        /// Open a fileStream
        /// </summary>
        /// <param name="fileStream"></param>
        /// <param name="nOpenFlags"></param>
        /// <param name="lpcstrKey"></param>
        /// <param name="encrytedContent"></param>
        /// <returns></returns>
        private static bool Open(ref FileStream fileStream, FileAccess nOpenFlags, string lpcstrKey, out bool encrytedContent)
        {
            bool isInitialized = true;
            encrytedContent = true;
            byte[] pBuffer = new byte[CJC_CRYPTFILE_TOTAL_KEYSIZE];
            byte[] pUnCryptBuffer = new byte[CJC_CRYPTFILE_TOTAL_KEYSIZE];

                if(nOpenFlags == FileAccess.Read)
            {
                // The first byte decides the format: an identifier byte (128-255) means a masked
                // key block follows, and any other byte means a plain file.
                if (fileStream.Read(pBuffer, 0, 1) == 1)
                {
                    if (IsIdentifierOfCryptFile(pBuffer[0]))
                    {
                        if (fileStream.Read(pBuffer, 0, CJC_CRYPTFILE_TOTAL_KEYSIZE) ==
                            CJC_CRYPTFILE_TOTAL_KEYSIZE)
                        {
                            // Unmasks the block with the fixed key stream, which does not depend
                            // on the password.
                            UnCryptKey(pBuffer, ref pUnCryptBuffer, CJC_CRYPTFILE_TOTAL_KEYSIZE);

                            // Only the first 16 characters are compared, after trailing NUL
                            // padding is trimmed; "secret12", stored as eight bytes plus twelve
                            // NULs, compares equal to "secret12".
                            string lpcstrTestKey = Encoding.ASCII.GetString(pUnCryptBuffer).Substring(0, 16).TrimEnd('\0');
                            // Body parameters are loaded only after the password matches, so a
                            // wrong password leaves the static state from earlier calls as it was.
                            if (lpcstrKey.Equals(lpcstrTestKey))
                                InitCryptConstants(pUnCryptBuffer);
                            else
                                isInitialized = false;
                        }
                        else
                        {
                            isInitialized = false;
                        }
                    }
                    else
                    {
                        // A plain file is rewound so the caller sees all of its content, including
                        // the byte just read.
                        encrytedContent = false;
                        fileStream.Seek
                          (0, SeekOrigin.Begin);
                    }
                }
                else
                {
                    isInitialized = false;
                }
            }

            // The write branch emits a new identifier byte and a masked 20-byte block at the
            // stream's current position.
            if (nOpenFlags == FileAccess.Write)
            {
                // Prepare The Crypted Key with the Rights to Write
                InitCryptConstants(pUnCryptBuffer);
                UnCryptKey(pUnCryptBuffer, ref pBuffer, CJC_CRYPTFILE_TOTAL_KEYSIZE);
                byte[] writeBuffer = new byte[1]; 
                writeBuffer[0] = GenerateIdentifierOfCryptFile();

                fileStream.Write(writeBuffer, 0, 1);
                fileStream.Write(pBuffer, 0, CJC_CRYPTFILE_TOTAL_KEYSIZE);

            }

            // On failure the stream is closed here, so callers must not use it again.
            if (!isInitialized)
                fileStream.Close();

            return isInitialized;
        }
        
        /// <summary>
        /// Copy Content
        /// </summary>
        /// <param name="fileSource"></param>
        /// <param name="fileTarget"></param>
        /// <returns></returns>
        private static bool CopyContent(FileStream fileSource, FileStream fileTarget)
        {
            // Reads in chunks of 50 × 1024 = 51,200 bytes; the mask passed by ref carries over
            // between chunks, so the output matches a single pass over the whole file.
            int nDwordBufferSize = 50 * 1024;
            byte[] pDwordBuffer = new byte[nDwordBufferSize];
            int nBytesRead = fileSource.Read(pDwordBuffer, 0, nDwordBufferSize);

            while (nBytesRead > 0)
            {
                try
                {
                    byte[] outPutBuffer = new byte[pDwordBuffer.Length];
                    // The same XOR stream both encrypts and decrypts, because XOR with an
                    // identical mask sequence restores the original bytes.
                    EncryptDecryptSource(ref pDwordBuffer, ref outPutBuffer, // in, out
                            (long)nBytesRead, // content, size
                             ref _m_cMask, (sbyte)_m_cMultiplying, (sbyte)_m_cModulo);

                    fileTarget.Write(outPutBuffer, 0, nBytesRead);

                    nBytesRead = fileSource.Read(pDwordBuffer, 0, nDwordBufferSize);
                }
                catch (ArgumentNullException)
                {
                    // Any read, write or argument failure stops the copy and returns false,
                    // leaving the target partly written; the callers then do not replace the
                    // original.
                    return false;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
                catch (ArgumentException)
                {
                    return false;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (ObjectDisposedException)
                {
                    return false;
                }
            }

            fileTarget.Flush();
            return true;
        }
        
        /// <summary>
        /// Copy Content Stream
        /// </summary>
        /// <param name="fileSource"></param>
        /// <param name="fileTarget"></param>
        /// <returns></returns>
        private static bool CopyContent(StringReader fileSource, FileStream fileTarget)
        {
            int nDwordBufferSize = 50 * 1024;
            byte[] pDwordBuffer = new byte[nDwordBufferSize];

            char[] charsBuffer = new char[nDwordBufferSize];

            int nBytesRead = fileSource.Read(charsBuffer, 0, nDwordBufferSize);

            // The whole 51,200-character buffer is converted to ASCII and its full length is
            // passed as the size, so the mask advances by the full buffer on each chunk while only
            // nBytesRead bytes are written.
            pDwordBuffer = System.Text.Encoding.ASCII.GetBytes(charsBuffer);

            while (nBytesRead > 0)
            {
                try
                {
                    byte[] outPutBuffer = new byte[pDwordBuffer.Length];

                    EncryptDecryptSource(ref pDwordBuffer, ref outPutBuffer, // in, out
                        (long)pDwordBuffer.Length, // content, size
                        ref _m_cMask, (sbyte)_m_cMultiplying, (sbyte)_m_cModulo);

                    fileTarget.Write(outPutBuffer, 0, nBytesRead);

                    nBytesRead = fileSource.Read(charsBuffer, 0, nDwordBufferSize);
                    pDwordBuffer = System.Text.Encoding.ASCII.GetBytes(charsBuffer);     

                }
                catch (ArgumentNullException)
                {
                    return false;
                }
                catch (ArgumentOutOfRangeException)
                {
                    return false;
                }
                catch (ArgumentException)
                {
                    return false;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (ObjectDisposedException)
                {
                    return false;
                }
            }

            fileTarget.Flush();
            return true;
        }

        /// <summary>
        /// OpenWriteACryptedFile
        /// </summary>
        /// <param name="lpszFileName"></param>
        /// <param name="lpcstrKey"></param>
        /// <param name="fileTarget"></param>
        /// <returns></returns>
        private static bool OpenWriteACryptedFile(string lpszFileName, string lpcstrKey, FileStream fileTarget)
        {
            byte[] pUnCryptBuffer = new byte[CJC_CRYPTFILE_TOTAL_KEYSIZE];
            byte[] pCryptBuffer = new byte[CJC_CRYPTFILE_TOTAL_KEYSIZE]; 

            bool isInitialized = false;
            if (lpcstrKey != null)
            {
                int nKeyLength = lpcstrKey.Length;
                // Accepts passwords of 1 to 20 characters; their ASCII bytes fill the start of the
                // 20-byte block and the rest stays zero.
                if (nKeyLength > 0 && nKeyLength <= CJC_CRYPTFILE_TOTAL_KEYSIZE)
                {
                    System.Text.Encoding.ASCII.GetBytes(lpcstrKey.ToCharArray()).CopyTo(pCryptBuffer, 0);

                    isInitialized = true;
                }
            }
            // The unmasked key bytes at indices 2, 5 and 7 set the body stream: for "secret12"
            // they are 'c' = 99, 't' = 116 and '2' = 50, giving initial mask 99, increment 116 and
            // modulo 50.
            if (isInitialized)
            {
                // Prepare The Crypted Key with the Rights to Write
                InitCryptConstants(pCryptBuffer);
                // The block is then masked with the fixed stream and written after the identifier,
                // forming the 21-byte header that Open reads.
                UnCryptKey(pCryptBuffer, ref pUnCryptBuffer, CJC_CRYPTFILE_TOTAL_KEYSIZE);
                byte[] buffer = new byte[1];
                buffer[0] = GenerateIdentifierOfCryptFile();
                fileTarget.Write(buffer, 0, 1);
                fileTarget.Write(pUnCryptBuffer, 0, CJC_CRYPTFILE_TOTAL_KEYSIZE);
                isInitialized = true;
            }

            return isInitialized;
        }

        private static bool IsIdentifierOfCryptFile(byte ucChar)
        {
            return IsCryptFileIdentifier(ucChar);
        }

        private static bool IsCryptFileIdentifier(byte nByte)
        {
            // Any byte with the high bit set counts as an identifier, matching the 128-255 range
            // that MakeCryptFileIdentifier produces.
            return ((nByte >= 128) && !(nByte > 255));
        }

        private static void InitCryptConstants(byte[] pBuffer)
        {
            if (pBuffer == null)
                return;

            // A zero byte at a parameter index keeps the earlier static value; a password shorter
            // than eight characters has a zero at index 7, so the modulo stays at 100 or at
            // whatever an earlier call set.
            if (pBuffer[CJC_CRYPTFILE_INITIALVALUE_INDEX] != 0)
                _m_cInitialValue = (sbyte)pBuffer[CJC_CRYPTFILE_INITIALVALUE_INDEX];

            if (pBuffer[CJC_CRYPTFILE_MULTIPLYING_INDEX] != 0)
                _m_cMultiplying = (sbyte)pBuffer[CJC_CRYPTFILE_MULTIPLYING_INDEX];

            if (pBuffer[CJC_CRYPTFILE_MODULO_INDEX] != 0)
                _m_cModulo = (sbyte)pBuffer[CJC_CRYPTFILE_MODULO_INDEX];

            // Each file operation restarts the body mask from the initial value, so encryption and
            // decryption see the same mask sequence.
            _m_cMask = _m_cInitialValue;
            _m_cInitialMask = _m_cMask;
        }

        private static void UnCryptKey(byte[] pCryptBuffer, ref byte[] pUnCryptBuffer, long lBufferSize)
        {
            EncryptDecryptKey(pCryptBuffer, ref pUnCryptBuffer, lBufferSize);
        }

        private static void EncryptDecryptKey(byte[] pSourceBuffer, ref byte[] pTargetBuffer, long lBufferSize)
        {
            sbyte initalValue = 0;
            sbyte incrementValue = 0;
            sbyte moduloMaskValue = 0;
            /*Init The Crypt Key for Key Encryption/Decryption*/
            InitEncryptionMaskData(ref initalValue, ref incrementValue, ref moduloMaskValue);

            // The local mask values are reset on every call, so masking and unmasking a key block
            // use the same sequence and UnCryptKey is its own inverse.
            EncryptDecryptSource(ref pSourceBuffer, ref pTargetBuffer, // in, out
                    lBufferSize, // content, size
                     ref initalValue, incrementValue, moduloMaskValue);
        }

        private static void InitEncryptionMaskData(ref sbyte pcMask, ref sbyte pcIncrementer, ref sbyte pcModulo)
        {
            pcMask = INITIAL_MASK;
            pcIncrementer = DEFAULT_INCREMENTER;
            pcModulo = DEFAULT_MODULO;
        }

        private static void EncryptDecryptSource(ref byte[] pSourceBuffer, ref byte[] pTargetBuffer, long lBufferSize, ref sbyte pcMask, sbyte cIncrementer, sbyte cModulo)
        {
            if (pSourceBuffer == null || pTargetBuffer == null) return;

            long lIndex;
            for (lIndex = 0; lIndex < lBufferSize; lIndex++)
            {
                // For each byte, add the increment, reduce by the modulo, then XOR; with the fixed
                // key constants, the masks for the 20 header bytes run 17, 19, 21 up to 55. sbyte
                // addition wraps and % keeps the sign, so a negative mask sign-extends before the
                // XOR and only its low eight bits reach the output.
                pcMask += cIncrementer;
                pcMask %= cModulo;

                pTargetBuffer[lIndex] = (byte)(pSourceBuffer[lIndex] ^ pcMask);
            }
        }

        private static byte GenerateIdentifierOfCryptFile()
        {
            return MakeCryptFileIdentifier();
        }

        private static byte MakeCryptFileIdentifier()
        {
            // Seeds the generator with the low 32 bits of the current tick count and keeps the
            // second draw.
            Random random = new Random((int)DateTime.Now.Ticks);
            float m_unsignedRand_number_float = random.Next();
            m_unsignedRand_number_float = random.Next();

            // Next returns a non-negative value, so % 128 gives 0-127 and adding 128 puts the
            // identifier in the range 128-255.
            float fRes = (m_unsignedRand_number_float % 128) + 128;

            return (byte)fRes;
        }
        #endregion
    }
}
