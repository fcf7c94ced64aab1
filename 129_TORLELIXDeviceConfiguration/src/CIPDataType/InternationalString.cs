/*
 * Models a CIP international string made of a language code, a string structure type byte, a
 * character set and a string object of the matching CIPStringBase kind. The string object is
 * created lazily from the structure type, and its length limits and value pass straight through to
 * it. GetBuffer writes the header and then the string object's bytes. SetBuffer reads the same
 * header, replaces the string object with one matching the received type, keeps the old limits,
 * and hands the rest of the buffer to the new object.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    public class InternationalString
    {
        /// <summary>
        /// Number of bytes SetBuffer reads for the language code; GetBuffer instead writes as many
        /// bytes as the current code encodes to.
        /// </summary>
        public static readonly int LanguageLength = 3;

        private static GSRLogger logger_;


        private string language_;

        private StringStructType stringStructType_;

        private CharSet charSet_;

        private CIPStringBase string_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static GSRLogger Logger
        {
            get
            {
                // Loads the specified logger.
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }
                return logger_;
            }
        }

        public InternationalString(string value, uint min, uint max)
        {
            language_ = LanguageCode.Eng;
            charSet_ = CharSet.ISO_10646_UCS_2;
            stringStructType_ = StringStructType.String2;
            // Limits are placed on the String2 object before the value is assigned to it.
            CIPString.MinLength = min;
            CIPString.MaxLength = max;
            Value = value;
        }

        /// <summary>
        /// The string object is rebuilt for the given structure type, with the limits set before
        /// the value.
        /// </summary>
        public InternationalString(string value, uint min, uint max, string lang, StringStructType type, CharSet charSet)
            :this(value, min, max)
        {
            language_ = lang;
            charSet_ = charSet;
            stringStructType_ = type;
            // Discards the String2 object built by the chained constructor, including its value
            // and limits, so the next CIPString access creates one of the requested type.
            string_ = null;
            CIPString.MinLength = min;
            CIPString.MaxLength = max;
            Value = value;
        }

        private CIPStringBase CIPString
        {
            get
            {
                // The object is built on first access from the current structure type; for a type
                // CreateStringValue does not handle, it stays null and is retried on each access.
                if (string_ == null)
                {
                    string_ = CreateStringValue(stringStructType_);
                }

                return string_;
            }

        }

        public string Value
        {
            get
            {
                return CIPString.Value;
            }
            set
            {
                CIPString.Value = value;
            }

        }

        public int BufferSize
        {
            get
            {
                // Header size plus string size: a three-character code gives 3 + 1 type byte + 2
                // charset bytes = 6, so a string buffer of 10 bytes makes 16.
                Encoding asciiEncoding = new ASCIIEncoding();
                int data = asciiEncoding.GetByteCount(language_);
                data += 1;
                data += 2;
                data += CIPString.BuffSize;

                return data;
            }

        }

        public uint Min
        {
            get
            {
                return CIPString.MinLength;
            }
            set
            {
                CIPString.MinLength = value;
            }
        }

        public uint Max
        {
            get
            {
                return CIPString.MaxLength;
            }
            set
            {
                CIPString.MaxLength = value;
            }
        }

        private CIPStringBase CreateStringValue(StringStructType type)
        {
            switch (type)
            {
                case StringStructType.String:
                    return new CIPString(null);
                case StringStructType.String2:
                    return new CIPString2(null);
                case StringStructType.ShortString:
                    return new CIPShortString(null);
                case StringStructType.StringN:
                // StringN and any unlisted value return no object, so CIPString gives null for
                // them.
                default:
                    return null;
            }
        }

        public byte[] GetBuffer()
        {
            try
            {
                List<byte> data = new List<byte>();

                // The layout is the language bytes, one structure type byte, two charset bytes in
                // the machine's byte order from BitConverter, and then the string object's own
                // buffer.
                Encoding asciiEncoding = new ASCIIEncoding();

                //set language code
                data.AddRange(asciiEncoding.GetBytes(language_));
                //set language string structure type
                data.Add((byte)stringStructType_);
                //set character set
                data.AddRange(BitConverter.GetBytes((ushort)charSet_));
                //set char value
                data.AddRange(CIPString.GetBuffer());

                return data.ToArray();
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("GetBuffer exception: {0}.", ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public void SetBuffer(byte[] buffer)
        {
            try
            {
                // With a 10-byte buffer, bytes 0 to 2 are the language, byte 3 the type, bytes 4
                // and 5 the charset, and the remaining 4 go to the string object; a buffer shorter
                // than 6 bytes throws.
                int offset = 0;
                Encoding asciiEncoding = new ASCIIEncoding();

                //set language code
                language_ = asciiEncoding.GetString(buffer, offset, LanguageLength);

                offset += LanguageLength;

                //set language string structure type
                stringStructType_ = (StringStructType)buffer[offset];
                offset += 1;

                //set character set
                charSet_ = (CharSet)BitConverter.ToUInt16(buffer, offset);
                offset += 2;

                //set char value
                int length = buffer.Length - offset;

                byte[] strBuf = new byte[length];
                Buffer.BlockCopy(buffer, offset, strBuf, 0, length);
                // The string object is rebuilt from the received structure type, and limits set
                // earlier on the old object are carried over.
                CIPStringBase oldString = string_;
                // A type byte that CreateStringValue does not handle leaves string_ null, so the
                // following lines throw and the catch rethrows with only the message.
                string_ = CreateStringValue(stringStructType_);
                if (oldString != null)
                {
                    string_.MinLength = oldString.MinLength;
                    string_.MaxLength = oldString.MaxLength;
                }
                string_.SetBuffer(strBuf);
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("SetBuffer exception: {0}.", ex.Message);
                throw new Exception(ex.Message);
            }
        }

        public string Validate()
        {
            // Validation is left entirely to the current string object.
            return CIPString.Validate();
        }
    }
}
