using System;
using System.Collections.Generic;
using System.Globalization;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces.CIPDef;

namespace NORSAREX.Device.Configurations
{
    /// <summary>
    /// A CIP integer type (BYTE, USINT, ENUM, UINT, INT16, UDINT ...): a fixed number of
    /// little-endian bytes whose value reads as a decimal number.
    /// </summary>
    public class CIPElementaryType : CIPDataType
    {
        /// <summary>Size in bytes and signedness of each integer type name.</summary>
        private static readonly Dictionary<string, Tuple<int, bool>> Types = new Dictionary<string, Tuple<int, bool>>
        {
            { "BOOL", Tuple.Create(1, false) }, { "BYTE", Tuple.Create(1, false) }, { "USINT", Tuple.Create(1, false) },
            { "ENUM", Tuple.Create(1, false) }, { "SINT", Tuple.Create(1, true) },
            { "WORD", Tuple.Create(2, false) }, { "UINT", Tuple.Create(2, false) },
            { "INT", Tuple.Create(2, true) }, { "INT16", Tuple.Create(2, true) },
            { "DWORD", Tuple.Create(4, false) }, { "UDINT", Tuple.Create(4, false) }, { "DINT", Tuple.Create(4, true) },
            { "LWORD", Tuple.Create(8, false) }, { "ULINT", Tuple.Create(8, false) }, { "LINT", Tuple.Create(8, true) },
        };

        private readonly byte[] bytes_;
        private readonly bool signed_;

        public CIPElementaryType(string typeName)
            : base(typeName)
        {
            Tuple<int, bool> type;
            if (!Types.TryGetValue(typeName, out type))
            {
                throw new LcException(typeof(CIPElementaryType).ToString(), string.Format("Unsupported CIP type '{0}'.", typeName));
            }
            bytes_ = new byte[type.Item1];
            signed_ = type.Item2;
        }

        public static bool IsElementary(string typeName)
        {
            return Types.ContainsKey(typeName);
        }

        public override int BufferSize
        {
            get { return bytes_.Length; }
        }

        public override string Value
        {
            get { return RealValue.ToString(); }
            set
            {
                var buffer = BitConverter.GetBytes(Parse(value));
                Array.Resize(ref buffer, bytes_.Length);
                SetBuffer(buffer);
            }
        }

        public override object RealValue
        {
            get
            {
                var wide = new byte[8];
                Array.Copy(bytes_, wide, bytes_.Length);
                if (signed_ && (bytes_[bytes_.Length - 1] & 0x80) != 0)
                {
                    for (int i = bytes_.Length; i < 8; i++) wide[i] = 0xFF;
                }
                long value = BitConverter.ToInt64(wide, 0);
                return Convert.ChangeType(signed_ ? (object)value : BitConverter.ToUInt64(wide, 0), ValueType, CultureInfo.InvariantCulture);
            }
        }

        public override Type ValueType
        {
            get
            {
                switch (bytes_.Length)
                {
                    case 1: return signed_ ? typeof(sbyte) : typeof(byte);
                    case 2: return signed_ ? typeof(short) : typeof(ushort);
                    case 4: return signed_ ? typeof(int) : typeof(uint);
                    default: return signed_ ? typeof(long) : typeof(ulong);
                }
            }
        }

        /// <summary>Decimal or "0x" hex text, in the range of this type.</summary>
        private long Parse(string text)
        {
            if (text == null) throw new FormatException("No value.");
            text = text.Trim();
            long value;
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                value = (long)ulong.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else if (text.StartsWith("-", StringComparison.Ordinal))
            {
                value = long.Parse(text, CultureInfo.InvariantCulture);
            }
            else
            {
                value = (long)ulong.Parse(text, CultureInfo.InvariantCulture);
            }

            int bits = bytes_.Length * 8;
            if (bits < 64)
            {
                long min = signed_ ? -(1L << (bits - 1)) : 0;
                long max = signed_ ? (1L << (bits - 1)) - 1 : (1L << bits) - 1;
                if (value < min || value > max)
                {
                    throw new OverflowException(string.Format("{0} is out of the range of {1}.", text, TypeName));
                }
            }
            return value;
        }

        internal override int Read(byte[] data, int offset)
        {
            if (offset + bytes_.Length > data.Length)
            {
                throw new LcException(ToString(), string.Format("The data ends before {0}.", FullName));
            }
            bool changed = false;
            for (int i = 0; i < bytes_.Length; i++)
            {
                changed |= bytes_[i] != data[offset + i];
                bytes_[i] = data[offset + i];
            }
            if (changed) OnValueChanged();
            return offset + bytes_.Length;
        }

        public override byte[] GetBuffer()
        {
            return (byte[])bytes_.Clone();
        }

        public override ICIPBase Clone(ICIPBase parent)
        {
            return CloneInto(new CIPElementaryType(TypeName), parent);
        }
    }
}
