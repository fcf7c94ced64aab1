using System;
using System.Collections.Generic;
using System.Linq;
using telvoTor.ECIP.CIP;

namespace ixmeRex.IXMS
{
    /// <summary>
    /// <b>CIP short String</b>
    /// <para>CIP data type SHORT_STRING</para>
    /// <para>SHORT_STRINGs (SSTRING) are primitive data types with 1 byte in length.</para>
    /// <para>The data type is one- dimensional and is a length specific
    /// string type of length zero to 255 intended for smaller string lengths.
    /// </para>
    /// <para>A SHORT_STRING data is specified as is: |LENGTH|ARRAY</para>
    /// <para>Where:</para>
    /// <list type="bullet">
    /// 	<item>
    ///         <description>
    ///             LENGTH = Length indicator - USINT
    ///             ARRAY of USINT to the number value of the array.
    ///         </description>
    ///     </item>
    /// 	<item>
    ///         <description>
    ///             ARRAY  = characters
    ///         </description>
    ///     </item>
    /// </list>
    /// </summary>
    /// <remarks>
    /// This string type can NOT have a leading byte-number.
    /// </remarks>
    public struct Cip_SHORT_STRING
    {
        /// <summary>
        /// The struct only holds its length and bytes in private members and has no parser, so
        /// nothing outside it can read or set them.
        /// </summary>
        private byte _charsCount;
        private byte[] _chars;

        /// <summary>
        /// Characters count
        /// </summary>
        private byte CharsCount { get { return _charsCount; } set { _charsCount = value; } }
        /// <summary>
        /// Characters array
        /// </summary>
        private byte[] Chars { get { return _chars; } set { _chars = value; } }
    }
    /// <summary>
    /// <b>CIP String</b>
    /// <para>String information data type STRING</para>
    /// <para>CIP Strings are primitive data types.</para>
    /// <para>The data type is one- dimensional and is a variable length type
    /// of length zero to 65535.
    /// </para>
    /// <para>A STRING data is specified as: |LENGTH|ARRAY</para>
    /// <para>Where:</para>
    /// <list type="bullet">
    /// 	<item><description>LENGTH = number of chanracters (2 bytes) - UINT array.</description></item>
    /// 	<item><description>ARRAY = characters of one byte, array order is low- byte first.</description></item>
    /// </list>
    /// </summary>
    /// <remarks>
    /// This is a NON-analyzed string type. Must be enclosed by another structure.
    /// </remarks>
    public struct Cip_STRING
    {
        private ushort _charsCount;
        private byte[] _chars;

        /// <summary>
        /// Characters count
        /// </summary>
        private ushort CharsCount { get { return _charsCount; } set { _charsCount = value; } }
        /// <summary>
        /// Characters array
        /// </summary>
        private byte[] Chars { get { return _chars; } set { _chars = value; } }
    }
    /// <summary>
    /// <b>CIP String 2</b>
    /// <para>String information data type STRING2</para>
    /// <para>CIP Strings are primitive data types.</para>
    /// <para>Strings are a collection of characters.</para>
    /// <para>The data type is one- dimensional and is a variable length type
    /// of length zero to 65535.
    /// </para>
    /// <para>A STRING2 data is specified as: |LENGTH|ARRAY</para>
    /// <para>Where:</para>
    /// <list type="bullet">
    /// 	<item><description>LENGTH = number of chanracters (2 bytes) - UINT array.</description></item>
    /// 	<item><description>ARRAY = characters of TWO bytes, array order is low- byte first.</description></item>
    /// </list>
    /// </summary>
    /// <remarks>
    /// This is a ANALYZED string type. Must be enclosed by another structure.
    /// </remarks>
    public struct Cip_STRING2
    {
        private ushort _charsCount;
        private ushort[] _chars;

        /// <summary>
        /// Characters count
        /// </summary>
        private ushort CharsCount { get { return _charsCount; } set { _charsCount = value; } }
        /// <summary>
        /// Characters array
        /// </summary>
        private ushort[] Chars { get { return _chars; } set { _chars = value; } }
    }
    /// <summary>
    /// <b>CIP STRINGN</b>
    /// <para>String information data type STRINGN</para>
    /// <para>CIP Strings are primitive data types.</para>
    /// <para>Strings are a collection of 1, 2 or 3 byte characters.</para>
    /// <para>The data type is one- dimensional and is a variable length type
    /// of length zero to 65535.
    /// </para>
    /// <para>A STRINGN data is specified as: |CHARS_CNT|CHAR_SIZE|ARRAY_CHAR[]</para>
    /// <para>Where:</para>
    /// <list type="bullet">
    /// 	<item><description>CHARS_CNT = number of chanracters (2 bytes) - UINT array.</description></item>
    /// 	<item><description>CHAR_SIZE = character size in bytes (2 bytes) - UINT.</description></item>
    /// 	<item><description>ARRAY_CHAR = character array of bytes with CHAR_SIZE size</description></item>
    /// </list>
    /// </summary>
    /// <remarks>
    /// This is a ANALYZED string type. Must be enclosed by another structure.
    /// </remarks>
    public struct Cip_STRINGN
    {
        /// <summary>
        /// The character count and character size are kept apart, so the byte length of the array
        /// is CharsCount times CharSize.
        /// </summary>
        private ushort _charsCount;
        private ushort _charSize;
        private byte[][] _chars;

        /// <summary>
        /// Characters count
        /// </summary>
        private ushort CharsCount { get { return _charsCount; } set { _charsCount = value; } }
        /// <summary>
        /// Characters size
        /// </summary>
        private ushort CharSize { get { return _charSize; } set { _charSize = value; } }
        /// <summary>
        /// Characters array
        /// </summary>
        private byte[][] Chars { get { return _chars; } set { _chars = value; } }
    }
    /// <summary>
    /// <b>CIP International string- Single</b>
    /// <para>String information data type STRINGI</para>
    /// <para>CIP Strings are primitive data types.</para>
    /// <para>Strings are a collection of 1, 2 or 3 byte characters.</para>
    /// <para>The data type is one- dimensional and is a variable length type.
    /// </para>
    /// <para>A STRINGI data is specified as: |STRINGS_CNT|ARRAY[]</para>
    /// <para>Where:</para>
    /// <list type="bullet">
    /// 	<item><description>STRINGS_CNT = single int string count (1 byte) - USINT.</description></item>
    /// 	<item><description>ARRAY = cip single int strings array cip_I_STRING_s.</description></item>
    /// </list>
    /// </summary>
    /// <remarks>
    /// This is a ANALYZED string type. Must be enclosed by another structure.
    /// </remarks>
    /// <seealso cref="cipStringI_Sgl"/>
    public struct CipSTRINGI
    {
        private byte _strCount;
        private cipStringI_Sgl[] _strings;

        /// <summary>
        /// Strings count
        /// </summary>
        public byte StringsCount { get { return _strCount; } set { _strCount = value; } }
        /// <summary>
        /// Strings array
        /// </summary>
        public cipStringI_Sgl[] Strings { get { return _strings; } set { _strings = value; } }

        /// <summary>
        /// Converts a byte array into a CipSTRINGI.
        /// </summary>
        /// <param name="raw">
        /// A byte array holding the STRINGI data.
        /// </param>
        /// <param name="offset">Position in the array, advanced past the decoded data.</param>
        public static CipSTRINGI GetFromByteArray(byte[] raw, ref int offset)
        {
            CipSTRINGI retSTRING = new CipSTRINGI();
            // At least 8 bytes must remain from the offset, otherwise a default value with no
            // strings comes back and the offset is left unchanged.
            if (raw.Length - offset < 8)
                return retSTRING;

            // The count byte is stored as read, and the loop below reads at most that many
            // single strings.
            retSTRING._strCount = raw[offset];
            offset += 1;

            List<cipStringI_Sgl> raw_str = new List<cipStringI_Sgl>();

            // The loop stops after the declared count, at the end of the buffer or when a single
            // string consumes nothing. The last case happens when fewer than 7 bytes remain, and
            // it keeps the loop from spinning forever. The default entry added on that last pass
            // stays in the array.
            while (offset < raw.Length && raw_str.Count < retSTRING._strCount)
            {
                int startOffset = offset;
                raw_str.Add(cipStringI_Sgl.GetFromByteArray(raw, ref offset));
                if (offset == startOffset)
                    break;
            }
            retSTRING._strings = raw_str.ToArray();
            return retSTRING;
        }
    }
    /// <summary>
    /// <b>CIP International String- Single</b>
    /// <para>SINGLE STRINGI Internal data</para>
    /// <para>CIP Strings are primitive data types.</para>
    /// <para>Strings are a collection of 1, 2 or 3 byte characters.</para>
    /// <para>The data type is one- dimensional and is a variable length type.
    /// </para>
    /// <para>A single STRINGI internal data is specified as: 
    /// |LANG_CHAR_1|LANG_CHAR_2|LANG_CHAR_3|CHAR_STR_STRUCT|CHAR_SET|INT_NAT_STRING</para>
    /// <para>Where:</para>
    /// <list type="bullet">
    /// 	<item><description>LANG_CHAR_1 = Latin alphabet language specifier - byte.</description></item>
    /// 	<item><description>LANG_CHAR_2 = Latin alphabet language specifier - byte.</description></item>
    /// 	<item><description>LANG_CHAR_3 = Latin alphabet language specifier - byte.</description></item>
    /// 	<item><description>CHAR_STR_STRUCT = Character String Structure - byte</description></item>
    /// 	<item><description>CHAR_SET = Encoded character set value - ushort</description></item>
    /// 	<item><description>INT_NAT_STRING = Internationalized component of the string - byte[]</description></item>
    /// </list>
    /// </summary>
    /// <seealso cref="CipSTRINGI"/>
    public struct cipStringI_Sgl
    {
        private byte _lngChr_1;
        private byte _lngChr_2;
        private byte _lngChr_3;
        private byte _strStruct;
        private ushort _charSet;
        private byte[] _intNatString;

        /// <summary>
        /// Latin Alphabet Language Specifier Character 1.
        /// </summary>
        public byte LanguageChar_1 { get { return _lngChr_1; } set { _lngChr_1 = value; } }
        /// <summary>
        /// Latin Alphabet Language Specifier Character 2.
        /// </summary>
        public byte LanguageChar_2 { get { return _lngChr_2; } set { _lngChr_2 = value; } }
        /// <summary>
        /// Latin Alphabet Language Specifier Character 3.
        /// </summary>
        public byte LanguageChar_3 { get { return _lngChr_3; } set { _lngChr_3 = value; } }
        /// <summary>
        /// Character String Structure byte.
        /// </summary>
        public byte CharStrStruct { get { return _strStruct; } set { _strStruct = value; } }
        /// <summary>
        /// Encoded character set value
        /// </summary>
        public ushort CharacterSet { get { return _charSet; } set { _charSet = value; } }
        /// <summary>
        /// Internationalized component of the string
        /// </summary>
        public byte[] InternationalString { get { return _intNatString; } set { _intNatString = value; } }

        /// <summary>
        /// Converts a byte array into an cipStringI_Sgl.
        /// </summary>
        /// <param name="raw">
        /// A byte array holding the single string data.
        /// </param>
        /// <param name="offset">Position in the array, advanced past the decoded data.</param>
        public static cipStringI_Sgl GetFromByteArray(byte[] raw, ref int offset)
        {
            cipStringI_Sgl retSTR = new cipStringI_Sgl();
            // The 7-byte minimum covers the 6-byte header plus at least one byte of the length
            // field. If fewer remain, a default value comes back and the offset does not move.
            if (raw.Length - offset < 7)
                return retSTR;

            retSTR._lngChr_1 = raw[offset]; offset += 1;
            retSTR._lngChr_2 = raw[offset]; offset += 1;
            retSTR._lngChr_3 = raw[offset]; offset += 1;
            retSTR._strStruct = raw[offset]; offset += 1;
            // Multi-byte fields are read with BitConverter, so they follow the host byte order,
            // which is little-endian on Windows.
            retSTR._charSet = BitConverter.ToUInt16(raw, offset); offset += 2;

            // The structure byte decides how the length of the string body is encoded. For any
            // other value only the 6-byte header is consumed and InternationalString stays null.
            switch (retSTR._strStruct)
            {
                case 0xD0:
                    // Skip and Take clamp to the data that is there, so a short buffer gives a
                    // shorter array. The offset still advances by the declared size and can end up
                    // past the end of raw.
                    ushort short_size = BitConverter.ToUInt16(raw, offset); offset += 2;
                    retSTR._intNatString = raw.Skip(offset)
                                            .Take(short_size)
                                            .ToArray();

                    offset += short_size;
                    break;
                case 0xD5:
                    // For this structure the length counts 2-byte characters. For example a length
                    // of 3 takes 6 bytes.
                    ushort long_size = BitConverter.ToUInt16(raw, offset); offset += 2;
                    retSTR._intNatString = raw.Skip(offset)
                                            .Take(long_size * 2)
                                            .ToArray();

                    offset += long_size * 2;
                    break;
                case 0xD9:       // STRING_N
                    // For STRING_N the body is the character count times the character size. For
                    // example 4 characters of 2 bytes take 8 bytes.
                    ushort time_size = BitConverter.ToUInt16(raw, offset); offset += 2;
                    ushort chr_size = BitConverter.ToUInt16(raw, offset); offset += 2;
                    retSTR._intNatString = raw.Skip(offset)
                                            .Take(time_size * chr_size)
                                            .ToArray();

                    offset += time_size * chr_size;
                    break;
                case 0xDA:       // SHORT_STRING
                    // For SHORT_STRING the length is a single byte, so the body is at most 255
                    // bytes.
                    byte size = raw[offset]; offset += 1;
                    retSTR._intNatString = raw.Skip(offset)
                                            .Take(size)
                                            .ToArray();

                    offset += size;
                    break;

            }

            return retSTR;
        }
    }
}
