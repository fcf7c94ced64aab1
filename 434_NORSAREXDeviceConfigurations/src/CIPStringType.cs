using System;
using System.Collections.Generic;
using System.Text;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Configurations
{
    /// <summary>
    /// A CIP text: SHORT_STRING (one length byte), STRING (two length bytes) or STRINGI (one
    /// international string: count 1, language "eng", SHORT_STRING type 0xDA, character set 4,
    /// then the SHORT_STRING).
    /// </summary>
    public class CIPStringType : CIPDataType
    {
        private static readonly byte[] StringIHeader = { 1, (byte)'e', (byte)'n', (byte)'g', 0xDA, 4, 0 };

        private string text_ = string.Empty;

        public CIPStringType(string typeName)
            : base(typeName)
        {
            if (!IsString(typeName))
            {
                throw new LcException(typeof(CIPStringType).ToString(), string.Format("Unsupported CIP type '{0}'.", typeName));
            }
        }

        public static bool IsString(string typeName)
        {
            return typeName == "SHORT_STRING" || typeName == "STRING" || typeName == "STRINGI";
        }

        public override int BufferSize
        {
            get { return GetBuffer().Length; }
        }

        public override string Value
        {
            get { return text_; }
            set
            {
                string text = value ?? string.Empty;
                int max = TypeName == "STRING" ? ushort.MaxValue : byte.MaxValue;
                if (Encoding.ASCII.GetByteCount(text) > max)
                {
                    throw new ArgumentException(string.Format("The text is longer than {0} characters.", max));
                }
                if (text == text_) return;
                text_ = text;
                OnValueChanged();
            }
        }

        internal override int Read(byte[] data, int offset)
        {
            try
            {
                if (TypeName == "STRINGI")
                {
                    // No string at all reads as empty text.
                    if (data[offset] == 0)
                    {
                        Value = string.Empty;
                        return offset + 1;
                    }
                    offset += StringIHeader.Length;
                }

                int length = data[offset++];
                if (TypeName == "STRING") length |= data[offset++] << 8;
                if (offset + length > data.Length) throw new IndexOutOfRangeException();
                Value = Encoding.ASCII.GetString(data, offset, length);
                return offset + length;
            }
            catch (IndexOutOfRangeException)
            {
                throw new LcException(ToString(), string.Format("The data ends before {0}.", FullName));
            }
        }

        public override byte[] GetBuffer()
        {
            var text = Encoding.ASCII.GetBytes(text_);
            var buffer = new List<byte>();
            if (TypeName == "STRINGI") buffer.AddRange(StringIHeader);
            buffer.Add((byte)text.Length);
            if (TypeName == "STRING") buffer.Add((byte)(text.Length >> 8));
            buffer.AddRange(text);
            return buffer.ToArray();
        }

        public override ICIPBase Clone(ICIPBase parent)
        {
            return CloneInto(new CIPStringType(TypeName), parent);
        }
    }
}
