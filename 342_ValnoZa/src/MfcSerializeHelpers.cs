using System;
using System.IO;
using System.Text;

using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;

namespace ValnoZa
{
    /// <summary>
    /// Helpers for serializing/deserializing MFC values.
    /// </summary>
    internal class MfcSerializeHelpers
    {
        /// <summary>
        /// Reads a rectangle with the sizing of archive.
        /// </summary>
        /// <param name="archive">Archive to read from which indicates versioning.</param>
        /// <param name="reader">Stream to read from.</param>
        /// <returns>Rectangle read from the stream.</returns>
        public static Rectangle ReadArchiveRectangle(CArchive archive, BinaryReader reader)
        {
            int left = ReadArchiveInt(archive, reader);
            int top = ReadArchiveInt(archive, reader);
            // Stored as left, top, right, bottom; width and height are derived, for example
            // (10,20,110,70) gives 100 by 50.
            return new Rectangle(left, top,
                ReadArchiveInt(archive, reader) - left,
                ReadArchiveInt(archive, reader) - top);
        }

        /// <summary>
        /// Reads a color value from a serialized stream.
        /// </summary>
        /// <param name="reader">Stream Reader to read from underlying stream.</param>
        /// <returns>A Color representing the value read.</returns>
        public static Color ReadColor(BinaryReader reader)
        {
            return System.Drawing.ColorTranslator.FromWin32(reader.ReadInt32());
        }

        /// <summary>
        /// Reads a sized, pacakaged unsigned integer.
        /// </summary>
        /// <param name="archive">Info on versioning.</param>
        /// <param name="reader">Stream to read from.</param>
        /// <returns>The value read from the stream.</returns>
        public static uint ReadArchiveUInt(CArchive archive, BinaryReader reader)
        {
            // DrawDocVersion is 18 unless changed elsewhere; the archive must be a DiagramArchive
            // or this throws.
            int version = ((archive as DiagramArchive).DiagramAccess).DrawDocVersion;

            // Version 8 the version is very different the archives are
            // still stored with packaged sizing but the same size variable
            // can hold 32 bits.
            if (version == 8)
                return reader.ReadUInt32();

            ushort packagedVal = reader.ReadUInt16();
            // Versions below 8 always use 16 bits; from 9 up, 0xFFFF is an escape followed by a
            // 32-bit value.
            if (packagedVal != 0xffff || version < 8)
                return packagedVal;
            return reader.ReadUInt32();
        }

        /// <summary>
        /// Reads a sized, pacakaged integer.
        /// </summary>
        /// <param name="archive">Info on versioning.</param>
        /// <param name="reader">Stream to read from.</param>
        /// <returns>The value read from the stream.</returns>
        public static int ReadArchiveInt(CArchive archive, BinaryReader reader)
        {
            int version = ((archive as DiagramArchive).DiagramAccess).DrawDocVersion;

            // Version 8 the version is very different the archives are
            // still stored with packaged sizing but the same size variable
            // can hold 32 bits.
            if (version == 8)
                return reader.ReadInt32();

            ushort packagedVal = reader.ReadUInt16();
            // Same scheme with 0x8000 as the escape. The 16-bit value is sign-extended, so
            // negative short values come back negative.
            if (packagedVal != 0x8000 || version < 8)
                return (short)packagedVal;
            return reader.ReadInt32();
        }

        /// <summary>
        /// Reads a BSTR object (that is, a string prefixed with length in bytes).
        /// </summary>
        /// <param name="reader">Stream to read from.</param>
        /// <returns>The string encoded in reader.</returns>
        public static string ReadBstr(BinaryReader reader)
        {
            // The prefix is a byte count; halved to get UTF-16 characters, the reader being
            // Unicode. The last character read is dropped as the terminator, so a zero length
            // leaves chars empty and the substring length -1 throws.
            int iLen = reader.ReadInt32() / 2;
            char[] chars = reader.ReadChars(iLen);
            return new string(chars, 0, chars.Length - 1);
        }

        /// <summary>
        /// Reads a string in the MFC CString format.
        /// </summary>
        /// <param name="reader">Stream to read from.</param>
        /// <returns>The string that was read.</returns>
        public static string ReadCString(BinaryReader reader)
        {
            bool bWideChar = false;
            uint stringLength = ReadCStringLength(reader);
            // MaxValue marks a wide-character string; the real length follows. A second marker is
            // invalid.
            if (stringLength == UInt32.MaxValue)
            {
                bWideChar = true;
                stringLength = ReadCStringLength(reader);
                if (stringLength == UInt32.MaxValue)
                {
                    throw new ArgumentException();
                }
            }
            if (stringLength == 0)
            {
                return String.Empty;
            }
            int byteLength = (int)stringLength;
            if (bWideChar)
            {
                // Wide lengths count characters, two bytes each.
                byteLength *= 2;
            }
            byte[] abString = reader.ReadBytes(byteLength);
            if (bWideChar)
            {
                StringBuilder wideBuilder = new StringBuilder();
                for (int i = 0; i < byteLength - 1; i += 2)
                {
                    // Little-endian UTF-16 code unit assembled by hand; for example bytes 0x41,
                    // 0x00 give 'A'.
                    wideBuilder.Append((char)(abString[i] + abString[i + 1] * 256));
                }
                return wideBuilder.ToString();
            }
            else
            {
                StringBuilder narrowBuilder = new StringBuilder();
                for (int i = 0; i < byteLength; i++)
                {
                    // Narrow bytes map straight to chars 0-255, with no code page applied.
                    narrowBuilder.Append((char)abString[i]);
                }
                return narrowBuilder.ToString();
            }
        }

        /// <summary>
        /// Tries to read a packaged unicode string length. A packaged unicode
        /// string has length less than 255 characters represented as a BYTE,
        /// or length less than 65534 characters represented by 0xff followed by
        /// a USHORT, of length 65535 and greater represented as 0xff, 0xffff
        /// followed by a UINT.
        /// </summary>
        /// <param name="reader">Stream to read from.</param>
        /// <returns>Length of string read, or UInt32.MaxValue if the unicode marker is encoded.</returns>
        private static uint ReadCStringLength(BinaryReader reader)
        {
            byte abyte = reader.ReadByte();
            if (abyte < 255)
            {
                return abyte;
            }
            ushort ashort = reader.ReadUInt16();
            // 0xFF then 0xFFFE is the Unicode marker; 0xFF then 0xFFFF escapes to a 32-bit length.
            if (ashort == 65534)
            {
                return UInt32.MaxValue;
            }
            else if (ashort == 65535) // Packaged large string
            {
                return reader.ReadUInt32();
            }
            return ashort;
        }
    }
}
