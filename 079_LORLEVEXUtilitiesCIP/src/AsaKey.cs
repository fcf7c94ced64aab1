/*
 * Identifies a device by vendor, product type, product code and major and minor revision, held in
 * an immutable value type. The type gives equality, ordering, a hexadecimal text form and an
 * 8-byte form. Equality compares all five fields. Ordering compares the same fields in declaration
 * order, so keys sort by vendor first and by minor revision last. Only the constructors assign the
 * fields, so a key never changes once built.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;

namespace LORLEVEX.Utilities.CIP
{
	/// <summary>
	/// Sequential layout with 2-byte packing keeps the fields in declaration order in memory.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 2)]
	public struct AsaKey : IEquatable<AsaKey>, IComparable, IComparable<AsaKey>
	{
		public static AsaKey Empty
		{
			[DebuggerStepThrough]
			get;
			[DebuggerStepThrough]
			private set;
		}

		private ushort m_vendor;
		private ushort m_productType;
		private ushort m_productCode;
		private byte m_majorRevision;
		private byte m_minorRevision;

		static AsaKey()
		{
			// Empty is the key whose five fields are all zero.
			Empty = new AsaKey(0, 0, 0, 0);
		}

		/// <summary>
		/// Gives a minor revision of 0.
		/// </summary>
		public AsaKey(ushort vendor, ushort productType, ushort productCode, byte majorRevision)
			: this(vendor, productType, productCode, majorRevision, 0)
		{ }

		public AsaKey(ushort vendor, ushort productType, ushort productCode, byte majorRevision, byte minorRevision)
			: this()
		{
			m_vendor = vendor;
			m_productType = productType;
			m_productCode = productCode;
			m_majorRevision = majorRevision;
			m_minorRevision = minorRevision;
		}

		public ushort Vendor
		{
			[DebuggerStepThrough]
			get { return m_vendor; }
		}

		public ushort ProductType
		{
			[DebuggerStepThrough]
			get { return m_productType; }
		}

		public ushort ProductCode
		{
			[DebuggerStepThrough]
			get { return m_productCode; }
		}

		public byte MajorRevision
		{
			[DebuggerStepThrough]
			get { return m_majorRevision; }
		}

		public byte MinorRevision
		{
			[DebuggerStepThrough]
			get { return m_minorRevision; }
		}

		public string String
		{
			[DebuggerStepThrough]
			get { return ToString(); }
		}

		public override int GetHashCode()
		{
			// Hashes the same five fields that Equals compares, so equal keys give equal hash
			// codes.
			return IntHashAlgorithm.GetHashCode(new int[] { m_vendor, m_productType, m_productCode, m_majorRevision, m_minorRevision });
		}

		public override bool Equals(Object obj)
		{
			if (!(obj is AsaKey))
			{
				return false;
			}
			var rightValue = (AsaKey)obj;

			return Equals(rightValue);
		}

		public byte[] ToByteArray()
		{
			// Writes 8 bytes, with each ushort low byte first. For example, vendor 0x1234 gives
			// 0x34 then 0x12, followed by the type, code and the two revision bytes.
			return new byte[]
			{
				(byte)m_vendor,
				(byte)(m_vendor >> 8),
				(byte)m_productType,
				(byte)(m_productType >> 8),
				(byte)m_productCode,
				(byte)(m_productCode >> 8),
				(byte)m_majorRevision,
				(byte)m_minorRevision
			};
		}

		public override String ToString()
		{
			// Example: vendor 1, type 2, code 3, revision 1.0 gives "00010002030100".
			return String.Format(CultureInfo.InvariantCulture, "{0:X4}{1:X4}{2:X2}{3:X2}{4:X2}", m_vendor, m_productType, m_productCode, m_majorRevision, m_minorRevision);
		}

		public static bool operator ==(AsaKey leftValue, AsaKey rightValue)
		{
			//The following cast is necessary to prevent infinite recursion.
			if ((object)leftValue == null || (object)rightValue == null)
			{
				return false;
			}
			return (leftValue.m_vendor == rightValue.m_vendor) &&
				(leftValue.m_productType == rightValue.m_productType) &&
				(leftValue.m_productCode == rightValue.m_productCode) &&
				(leftValue.m_majorRevision == rightValue.m_majorRevision) &&
				(leftValue.m_minorRevision == rightValue.m_minorRevision);
		}

		public static bool operator !=(AsaKey leftValue, AsaKey rightValue)
		{
			// Defined through ==, so the two operators always agree.
			return !(leftValue == rightValue);
		}

		public static bool operator >=(AsaKey leftValue, AsaKey rightValue)
		{
			// Both >= and <= defer to CompareTo(AsaKey) and share its field order.
			return leftValue.CompareTo(rightValue) >= 0;
		}

		public static bool operator <=(AsaKey leftValue, AsaKey rightValue)
		{
			return leftValue.CompareTo(rightValue) <= 0;
		}

		public bool Equals(AsaKey other)
		{
			return
				m_vendor == other.m_vendor &&
				m_productType == other.m_productType &&
				m_productCode == other.m_productCode &&
				m_majorRevision == other.m_majorRevision &&
				m_minorRevision == other.m_minorRevision;
		}

		public int CompareTo(object other)
		{
			// Any argument that is not an AsaKey, null included, yields -1.
			if (!(other is AsaKey)) return -1;
			var rightValue = (AsaKey)other;

			return CompareTo(rightValue);
		}

		public int CompareTo(AsaKey other)
		{
			// The ushort and byte operands widen to int, so each difference lies within
			// -65535..65535 and cannot overflow. Example: vendor 1 against vendor 3 returns -2, so
			// callers should read only the sign.
			var diff = m_vendor - other.m_vendor;
			if (diff != 0)
			{
				return diff;
			}

			diff = m_productType - other.m_productType;
			if (diff != 0)
			{
				return diff;
			}

			diff = m_productCode - other.m_productCode;
			if (diff != 0)
			{
				return diff;
			}

			diff = m_majorRevision - other.MajorRevision;
			if (diff != 0)
			{
				return diff;
			}

			diff = m_minorRevision - other.m_minorRevision;
			return diff;
		}

	}
}
