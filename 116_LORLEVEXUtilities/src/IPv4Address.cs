using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// An IPv4 address type that allows an easy comparison of a full IPv4 address.  Also easy access to subparts.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct IPv4Address : IComparable, IEquatable<IPv4Address>, IComparable<IPv4Address>, IEnumerable<Byte>
    {
        [FieldOffset(3)]
        private Byte m_ipAddressByte0;
        [FieldOffset(2)]
        private Byte m_ipAddressByte1;
        [FieldOffset(1)]
        private Byte m_ipAddressByte2;
        [FieldOffset(0)]
        private Byte m_ipAddressByte3;
        /// <summary>
        /// This overlaps the four byte fields. Writing either view changes the other, and the
        /// constructors depend on that.
        /// </summary>
        [FieldOffset(0)]
        private UInt32 m_fullAddress;

        public Byte IPAddressByte0
        {
            [DebuggerStepThrough]
            get { return m_ipAddressByte0; }
        }

        public Byte IPAddressByte1
        {
            [DebuggerStepThrough]
            get { return m_ipAddressByte1; }
        }

        public Byte IPAddressByte2
        {
            [DebuggerStepThrough]
            get { return m_ipAddressByte2; }
        }

        public Byte IPAddressByte3
        {
            [DebuggerStepThrough]
            get { return m_ipAddressByte3; }
        }

        /// <summary>
        /// The full address as an unsigned 32bit integer.
        /// </summary>
        public UInt32 FullAddress
        {
            [DebuggerStepThrough]
            get { return m_fullAddress; }
        }

        /// <summary>
        /// Initializes the struct with the given full address.
        /// </summary>
        /// <param name="fullAddress"></param>
        public IPv4Address(UInt32 fullAddress)
            : this()
        {
            this.m_fullAddress = fullAddress;
        }

        /// <summary>
        /// Initializes the struct with the given four byte values.
        /// </summary>
        /// <param name="ip0"></param>
        /// <param name="ip1"></param>
        /// <param name="ip2"></param>
        /// <param name="ip3"></param>
        public IPv4Address(Byte ip0, Byte ip1, Byte ip2, Byte ip3)
            : this()
        {
            this.m_ipAddressByte0 = ip0;
            this.m_ipAddressByte1 = ip1;
            this.m_ipAddressByte2 = ip2;
            this.m_ipAddressByte3 = ip3;
        }

        /// <summary>
        /// Initializes the struct with the given collection of segments.  Ignores extra segments.
        /// </summary>
        /// <param name="segments"></param>
        /// <exception cref="ArgumentNullException">when <paramref name="segments"/> is null</exception>
        /// <exception cref="ArgumentOutOfRangeException">when <paramref name="segments"/> has less then four elements</exception>
        public IPv4Address(IEnumerable<Byte> segments)
            : this()
        {
            // The first four items become bytes 0 to 3 in order. Anything after the fourth is
            // never read.
            if (segments.IsNull())
            {
                throw new ArgumentNullException("segments");
            }

            using (IEnumerator<Byte> e = segments.GetEnumerator())
            {
                // Each step checks for the next element, so a sequence with 0 to 3 items throws
                // before any partial value could escape.
                if (!e.MoveNext())
                {
                    throw new ArgumentOutOfRangeException("segments", "segments does not have at least 4 bytes");
                }
                this.m_ipAddressByte0 = e.Current;

                if (!e.MoveNext())
                {
                    throw new ArgumentOutOfRangeException("segments", "segments does not have at least 4 bytes");
                }
                this.m_ipAddressByte1 = e.Current;

                if (!e.MoveNext())
                {
                    throw new ArgumentOutOfRangeException("segments", "segments does not have at least 4 bytes");
                }
                this.m_ipAddressByte2 = e.Current;

                if (!e.MoveNext())
                {
                    throw new ArgumentOutOfRangeException("segments", "segments does not have at least 4 bytes");
                }
                this.m_ipAddressByte3 = e.Current;
            }
        }

        #region IComparable Members

        /// <summary>
        /// Compares this instance to a specified object and returns an integer that indicates whether this instance is sorted before, after, or in the same position as the value.
        /// </summary>
        /// <param name="obj">An <see cref="Object"/> or null to compare to this instance.</param>
        /// <returns>
        /// A signed number indicating the position of this instance in the sort order relative to the value parameter.
        /// </returns>
        public int CompareTo(Object obj)
        {
            // Null and objects of other types sort before this instance because the method returns
            // 1.
            if (!(obj is IPv4Address))
            {
                return 1;
            }

            return CompareTo((IPv4Address)obj);
        }
        #endregion

        #region IComparable<IPv4Address> Members

        /// <summary>
        /// Compares this instance to a specified <see cref="IPv4Address"/> and returns an integer that indicates whether this instance is sorted before, after, or in the same position as the <paramref name="other"/> parameter.
        /// </summary>
        /// <param name="other">The object to compare.</param>
        /// <returns>
        /// A signed number indicating the position of this instance in the sort order relative to the value parameter.
        /// </returns>
        public int CompareTo(IPv4Address other)
        {
            return this.m_fullAddress.CompareTo(other.m_fullAddress);
        }

        #endregion

        #region IEquatable<IPv4Address> Members

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(IPv4Address other)
        {
            return this.m_fullAddress.Equals(other.m_fullAddress);
        }

        #endregion

        #region == != < <= > >=

        /// <summary>
        /// Returns a value indicating whether this instance is equal to another value.
        /// </summary>
        /// <param name="address1">A <see cref="IPv4Address"/>to compare with this instance</param>
        /// <param name="address2">A <see cref="IPv4Address"/>to compare with this instance</param>
        /// <returns>true if the <c> values </c> are equal; otherwise, false.</returns>
        public static bool operator ==(IPv4Address address1, IPv4Address address2)
        {
            return address1.Equals(address2);
        }

        /// <summary>
        /// Returns a value indicating whether this instance is not equal to another value.
        /// </summary>
        /// <param name="address1">A <see cref="IPv4Address"/>to compare with this instance</param>
        /// <param name="address2">A <see cref="IPv4Address"/>to compare with this instance</param>
        /// <returns>true if the <c> values </c> are not equal; otherwise, false.</returns>
        public static bool operator !=(IPv4Address address1, IPv4Address address2)
        {
            return !(address1 == address2);
        }

        /// <summary>
        /// Determines whether [is less than] the [specified address1].
        /// </summary>
        /// <param name="address1">The address1.</param>
        /// <param name="address2">The address2.</param>
        /// <returns>
        ///   <c>true</c> if [is less than] the [specified address1]; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator <(IPv4Address address1, IPv4Address address2)
        {
            // All ordering operators use the same unsigned comparison as CompareTo, so results
            // match sorting.
            return address1.m_fullAddress < address2.m_fullAddress;
        }

        /// <summary>
        /// Determines whether [is less than or equal to] the [specified address1].
        /// </summary>
        /// <param name="address1">The address1.</param>
        /// <param name="address2">The address2.</param>
        /// <returns>
        ///   <c>true</c> if [is less than or equal to] the [specified address1]; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator <=(IPv4Address address1, IPv4Address address2)
        {
            return address1.m_fullAddress <= address2.m_fullAddress;
        }

        /// <summary>
        /// Determines whether [is greater than] the [specified address1].
        /// </summary>
        /// <param name="address1">The address1.</param>
        /// <param name="address2">The address2.</param>
        /// <returns>
        ///   <c>true</c> if [is greater than] the [specified address1]; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator >(IPv4Address address1, IPv4Address address2)
        {
            return address1.m_fullAddress > address2.m_fullAddress;
        }

        /// <summary>
        /// Determines whether [is greater than or equal to] the [specified address1].
        /// </summary>
        /// <param name="address1">The address1.</param>
        /// <param name="address2">The address2.</param>
        /// <returns>
        ///   <c>true</c> if [is greater than or equal to] the [specified address1]; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator >=(IPv4Address address1, IPv4Address address2)
        {
            return address1.m_fullAddress >= address2.m_fullAddress;
        }

        #endregion

        #region & |

        /// <summary>
        /// Performs a Bitwise AND operation between the supplied values.
        /// </summary>
        /// <param name="address1">The left-hand value.</param>
        /// <param name="address2">The right-hand value.</param>
        /// <returns>A new instance of IPv4Address containing the Bitwise AND value.</returns>
        public static IPv4Address operator &(IPv4Address address1, IPv4Address address2)
        {
            return new IPv4Address(address1.m_fullAddress & address2.m_fullAddress);
        }

        /// <summary>
        /// Performs a Bitwise OR operation between the supplied values.
        /// </summary>
        /// <param name="address1">The left-hand value.</param>
        /// <param name="address2">The right-hand value.</param>
        /// <returns>A new instance of IPv4Address containing the Bitwise OR value.</returns>
        public static IPv4Address operator |(IPv4Address address1, IPv4Address address2)
        {
            return new IPv4Address(address1.m_fullAddress | address2.m_fullAddress);
        }

        #endregion

        #region ++ --
        public static IPv4Address operator ++(IPv4Address addr)
        {
            return new IPv4Address(addr.m_fullAddress + 1);
        }
        public static IPv4Address operator --(IPv4Address addr)
        {
            return new IPv4Address(addr.m_fullAddress - 1);
        }
        #endregion

        #region get indexed segment

        /// <summary>
        /// gets the value of a segment by its 0 based index
        /// </summary>
        /// <param name="index">0 based index to the segment</param>
        /// <returns>the value at the</returns>
        /// <exception cref="ArgumentOutOfRangeException">when <paramref name="index"/> is not 0 - 3</exception>
        public Byte this[int index]
        {
            get
            {
                // Index 0 is the first dotted segment, which is the most significant byte.
                switch (index)
                {
                    default:
                        throw new ArgumentOutOfRangeException("index", "index must be in the range of [0-3]");
                    case 0:
                        return this.IPAddressByte0;
                    case 1:
                        return this.IPAddressByte1;
                    case 2:
                        return this.IPAddressByte2;
                    case 3:
                        return this.IPAddressByte3;
                }
            }
        }

        #endregion

        #region GetHashCode Equals ToString

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer hash code.</returns>
        public override int GetHashCode()
        {
            return (int)this.m_fullAddress;
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">An <see cref="Object"/> to compare with this instance or null.</param>
        /// <returns> true if <paramref name="obj"/> is an instance of <see cref="IPv4Address"/> and equals the value of this instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            if (!(obj is IPv4Address))
            {
                return false;
            }

            return Equals((IPv4Address)obj);
        }

        /// <summary>
        /// Converts the value of this instance to its equivalent string representation.
        /// </summary>
        /// <returns>The string representation of the value of this instance, consisting of a sequence of digits ranging from 0 to 9.</returns>
        public override String ToString()
        {
            // Invariant culture keeps the output as plain ASCII digits, whatever the thread
            // culture.
            return String.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}.{2}.{3}", IPAddressByte0.ToString(System.Globalization.CultureInfo.InvariantCulture), IPAddressByte1.ToString(System.Globalization.CultureInfo.InvariantCulture), IPAddressByte2.ToString(System.Globalization.CultureInfo.InvariantCulture), IPAddressByte3.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
        #endregion

        #region parsing

        /// <summary>
        /// Parses the provided string into an IPv4Address instance.
        /// </summary>
        /// <param name="valueString">a string value</param>
        /// <returns>a new IPv4Address instance</returns>
        /// <exception cref="ArgumentNullException">when <paramref name="valueString"/> is null</exception>
        /// <exception cref="Exception">when <paramref name="valueString"/> cannot be parsed into an IPv4Address</exception>
        public static IPv4Address Parse(String valueString)
        {
            if (valueString.IsNull())
            {
                throw new ArgumentNullException("valueString", "provided string must not be null");
            }

            // There must be exactly four segments, so "1.2.3" and "1.2.3.4.5" both throw
            // FormatException.
            String[] segments = valueString.Split('.');
            if (segments.Length != 4)
            {
                throw new FormatException(String.Format(System.Globalization.CultureInfo.InvariantCulture, "Number of segments should be 4, but is actually {0}", segments.Length));
            }

            Byte[] nums = new Byte[4];
            for (int i = 0; i < 4; i++)
            {
                // An empty segment is left at 0, so "10..1.5" parses as 10.0.1.5. A segment above
                // 255 makes Byte.Parse throw an overflow exception.
                if (!String.IsNullOrEmpty(segments[i]))
                {
                    nums[i] = Byte.Parse(segments[i], System.Globalization.CultureInfo.InvariantCulture);
                }
            }

            return new IPv4Address(nums[0], nums[1], nums[2], nums[3]);
        }

        /// <summary>
        /// Tries to parse the given <paramref name="valueString"/> into a new instance of IPv4Address.
        /// </summary>
        /// <param name="valueString">a string of the form xxx.xxx.xxx.xxx where 0 &lt; x &gt; 9</param>
        /// <param name="address">a new instance of IPv4Address which when parsed was likely correct; or the default value if it is not deemed correct</param>
        /// <returns></returns>
        [DebuggerStepThrough]
        public static bool TryParse(String valueString, out IPv4Address address)
        {
            // The address is reset first, so every false return leaves address at 0.0.0.0.
            address = new IPv4Address();
            if (String.IsNullOrEmpty(valueString))
            {
                return false;
            }

            String[] segments = valueString.Split(new Char[] { '.' });
            if (segments.Length != 4)
            {
                return false;
            }

            Byte[] nums = new Byte[4];
            for (int i = 0; i < 4; ++i)
            {
                if (!String.IsNullOrEmpty(segments[i]))
                {
                    // NumberStyles.None accepts only digits, so signs, spaces and values above 255
                    // all give false instead of throwing. As in Parse, an empty segment becomes 0.
                    if (!Byte.TryParse(segments[i], System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out nums[i]))
                    {
                        return false;
                    }
                }
            }

            address = new IPv4Address(nums[0], nums[1], nums[2], nums[3]);

            return true;
        }

        /// <summary>
        /// Tries to parse numbers without byte size limits (so matches like 1.122.00082.1 will pass)
        /// </summary>
        /// <param name="valueString"></param>
        /// <param name="octets">if null, it failed; otherwise all octets are filled</param>
        /// <returns></returns>
        public static bool TryParseNumbers(String valueString, out UInt16[] octets)
        {
            UInt16?[] nullableOctets;
            if (!TryParseNumbers(valueString, out nullableOctets))
            {
                octets = null;
                return false;
            }

            // Null (empty) segments become 0 in this overload. Callers that need to tell empty
            // from zero must use the nullable overload.
            octets = new UInt16[4];
            for (int i = 0; i < 4; ++i)
            {
                if (nullableOctets[i].HasValue)
                {
                    octets[i] = nullableOctets[i].Value;
                }
            }

            return true;
        }

        /// <summary>
        /// Tries to parse numbers without byte size limits (so matches like 1.122.00082.1 will pass)
        /// </summary>
        /// <param name="valueString"></param>
        /// <param name="octets">if null, it failed; otherwise empty octets are null</param>
        /// <returns></returns>
        public static bool TryParseNumbers(String valueString, out UInt16?[] octets)
        {
            // octets stays null on every failure path and is set only once all four segments have
            // passed.
            octets = null;
            if (valueString.IsNullOrEmpty())
            {
                return false;
            }

            String[] segments = valueString.Split(new Char[] { '.' });
            if (segments.Length != 4)
            {
                return false;
            }

            UInt16?[] octs = new UInt16?[4];
            for (int i = 0; i < 4; ++i)
            {
                if (!String.IsNullOrEmpty(segments[i]))
                {
                    UInt16 value;
                    if (!(Math2.TryParseInteger(segments[i], out value)))
                    {
                        return false;
                    }

                    // The limit is on the parsed value, not on the digit count, so "00082" passes
                    // as 82 while "1000" fails.
                    if (value > 999)
                    {
                        return false;
                    }

                    octs[i] = value;
                }
            }

            octets = octs;

            return true;
        }
        #endregion

        #region IEnumerable
        /// <summary>
        /// Returns an enumerator that iterates through the contents of this object.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<Byte> GetEnumerator()
        {
            // The bytes are yielded in dotted order, which makes the enumeration a valid input for
            // the IEnumerable<Byte> constructor.
            yield return this.IPAddressByte0;
            yield return this.IPAddressByte1;
            yield return this.IPAddressByte2;
            yield return this.IPAddressByte3;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
    }
}
