using System;
using System.IO;
using System.Text;

namespace LORLEVEX.Utilities.ComMfc
{
    /// <summary>
    /// Reads and writes MFC-style BSTRs and CStrings. Byte layouts must match the files exactly, so
    /// the prefix formats below must not change.
    /// </summary>
    public static class MfcSerializeExtensions
    {
        // base encodings
        static Encoding s_westEuropeEncoding = Encoding.GetEncoding(28591);
        static Encoding s_utf16Encoding = Encoding.GetEncoding(1200);

        /// <summary>
        /// Reads the next BSTR as a c# string.
        /// Note that the BSTR will read to, and includes the null
        /// terminator, however the returned C# stromg will not have
        /// a null terminator at the end.
        /// </summary>
        public static string ReadBstr(this BinaryReader reader)
        {
            // The prefix counts bytes including a two-byte terminator. For "AB" it is 6, so 3
            // chars are read and the last one is dropped. A prefix below 2 leaves nothing to drop.
            var byteCount = reader.ReadInt32();
            var characterCount = byteCount / 2;
            var buffer = reader.ReadChars(characterCount);
            // we want to ignore the last character since we will
            // just translate back to a c# string
            return new string(buffer, 0, buffer.Length - 1);
        }

        /// <summary>
        /// Writes a c# string to the writer in the form of a bstr.
        /// Ob wondrous day, unicode characters are saved to the
        /// writer in unicode format.
        /// </summary>
        public static void WriteBstr(this BinaryWriter writer, string text)
        {
            // For "AB" this writes 6, then 'A','B','\0'. The char bytes follow the writer's own
            // encoding, so the prefix matches only when that encoding is UTF-16.
            writer.Write(text.Length * 2 + 2); // +2 for the null terminating character
            writer.Write(text.ToCharArray());
            writer.Write('\0');
        }

        /// <summary>
        /// This function is really for binary safety.
        /// </summary>
        public static byte[] ReadBstrAsByteArray(this BinaryReader reader)
        {
            // Reads the prefix minus 2 as payload, then consumes the 2-byte terminator. A prefix
            // of 6 gives 4 bytes.
            var byteCount = reader.ReadInt32();

            // we want to ignore the last character since we will
            // just translate back to a c# string
            var bytes = reader.ReadBytes(byteCount - 2);
            // null terminator
            reader.ReadUInt16();
            return bytes;
        }

        /// <summary>
        /// This function is really for binary safety.
        /// </summary>
        public static void WriteByteArrayAsBstr(this BinaryWriter writer, Byte[] data)
        {
            // Mirror of ReadBstrAsByteArray: prefix is data length + 2, then the data, then a
            // terminator char.
            writer.Write(data.Length + 2); // +2 for the null terminating character
            writer.Write(data);
            writer.Write('\0');
        }

        /// <summary>
        /// Reads the next CString as a c# string.
        /// </summary>
        public static string ReadCString(this BinaryReader reader)
        {
            var unicode = false; // default for cstring
            var length = ReadCStringLength(reader);
            // UInt32.MaxValue is the 0xFFFE marker, meaning UTF-16 text follows with a second
            // length prefix. A second marker is invalid.
            if (length == UInt32.MaxValue)
            {
                unicode = true;
                length = ReadCStringLength(reader);
                if (length == UInt32.MaxValue)
                {
                    throw new ArgumentException();
                }
            }

            if (length == 0)
            {
                return String.Empty;
            }
            // The length counts characters. In UTF-16 each takes two bytes, so 5 chars read 10
            // bytes.
            var byteLength = (int) length;

            // we have to double it if we are unicode
            if (unicode)
            {
                byteLength *= 2;
            }

            var bytes = reader.ReadBytes(byteLength);

            // Decode byte stream into character stream
            if (unicode)
            {
                return s_utf16Encoding.GetString(bytes);
            }
            return s_westEuropeEncoding.GetString(bytes);
        }

        /// <summary>
        /// Writes a c# string to the writer in the form of a CString, but
        /// CString character encoding mode is determined based on the characters
        /// within the string.
        /// </summary>
        public static void WriteCString(this BinaryWriter writer, string text)
        {
            // Uses the single-byte West European form when every character fits, otherwise UTF-16.
            // The prefix marks which one was used.
            var unicode = false;
            byte[] bytes;

            // Springboard into another code module to determine
            // whether or not the text meets the West European codepage requirement
            // and get the encoded bytes
            if (OtherEncoding.WestEurope.MeetsEncoding(text))
            {
                // Encode the text as West European
                unicode = false;
                bytes = OtherEncoding.WestEurope.GetBytes(text);
            }
            else
            {
                // Encode the text as UTF-16
                unicode = true;
                bytes = Encoding.Unicode.GetBytes(text);
            }
            // Writes the character count, not the byte count. This matches ReadCString, which
            // doubles it for UTF-16.
            WriteCStringLength(writer, text.Length, unicode);
            writer.Write(bytes);
        }

        /// <summary>
        /// Reads the next prefix of a CString and returns the character length
        /// of the string.
        /// </summary>
        static uint ReadCStringLength(BinaryReader reader)
        {
            // Prefix forms: one byte below 255; else 0xFF then a ushort; ushort 0xFFFE marks
            // UTF-16; ushort 0xFFFF means a uint32 follows. 300 chars encode as FF 2C 01.
            var length8 = reader.ReadByte();
            if (length8 < 255)
            {
                return length8;
            }
            var length16 = reader.ReadUInt16();
            if (length16 == 0xFFFE)
            {
                return UInt32.MaxValue;
            }
            if (length16 == 0xFFFF)
            {
                return reader.ReadUInt32();
            }
            return length16;
        }

        /// <summary>
        /// Writes the prefix of a CString to indicate the following string
        /// and will not write the text itself.
        /// </summary>
        static void WriteCStringLength(BinaryWriter writer, int length, bool unicode)
        {
            // A UTF-16 string first gets FF FE FF and then its own length prefix.
            if (unicode)
            {
                writer.Write((byte) 0xFF);
                writer.Write((ushort) 0xFFFE);
            }
            // 254 fits in one byte; 255 needs FF plus a ushort. Lengths of 65534 or more use FF FF
            // FF plus a uint32.
            if (length < 0xFF)
            {
                writer.Write((byte) length);
                return;
            }
            writer.Write((byte) 0xFF);
            if (length < 0xFFFE)
            {
                writer.Write((ushort) length);
                return;
            }
            writer.Write((ushort) 0xFFFF);
            writer.Write((uint) length);
        }
    }
}
