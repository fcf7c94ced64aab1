using System;
using System.Collections.Specialized;
using System.Diagnostics;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary>
    /// Uniquely identifies an IO parameter by port and parameter number.<para/>
    /// Can be in one of two "virtual spaces" to assist with 750 datalinks and legacy adapters.
    /// </summary>
    /// <threadsafety static="true" instance="false" />
    [DebuggerStepThrough]
    public struct IoParameterKey : IEquatable<IoParameterKey>, IComparable<IoParameterKey>, IComparable
    {
        #region const vars
        /// <summary>
        /// One bit per flag packed into m_bitValues. Equality, hashing and ordering compare the
        /// whole packed word, so adding a new mask changes all three together.
        /// </summary>
        private const Int32 s_DiagnosticMask = 0x00000001;
        private const Int32 s_LinkMask = 0x00000002;
        private const Int32 s_VirtualMask = 0x00000004;
        #endregion
        /// <summary>
        /// To reduce the size of this struct, we bit pack the booleans.
        /// </summary>
        private readonly BitVector32 m_bitValues;
        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <value>The port.</value>
        public byte Port { get; }
        /// <summary>
        /// Gets the parameter.
        /// </summary>
        /// <value>The parameter.</value>
        public UInt16 Parameter { get; }
        /// <summary>
        /// Gets a value indicating whether this instance is diagnostic.
        /// </summary>
        /// <value>
        /// <see langword="true"/> if this instance is diagnostic; otherwise, <see langword="false"/>.
        /// </value>
        public Boolean IsDiagnostic
        {
            get { return m_bitValues[s_DiagnosticMask]; }
        }

        public Boolean IsLink
        {
            get { return m_bitValues[s_LinkMask]; }
        }

        public Boolean IsVirtual
        {
            get { return m_bitValues[s_VirtualMask]; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="IoParameterKey"/> struct.
        /// </summary>
        /// <param name="port">The port.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="isDiagnostic">Indicates if this is a device diagnostic value
        /// If <paramref name="isDiagnostic"/> and
        /// <paramref name="isLink"/> are both <see langword="true"/>,
        /// and exception is thrown.</param>
        /// <param name="isLink">Indicates if this instance is a link.
        /// If <paramref name="isDiagnostic"/> and
        /// <paramref name="isLink"/> are both <see langword="true"/>,
        /// and exception is thrown.
        /// </param>
        /// <param name="isVirtual">Indicates if we are in the input space
        /// <see langword="false"/> or the output space <see langword="true"/>.<para/>
        /// This allows us to store the communication blocks without collisions because
        /// the input assembly is physically before the output assembly
        /// and a collision would occur by storing one at 5 and the other at 5 again because
        /// the to device ranges from 5 to 13 while the to network ranges from 2 to 10 on a ST700,
        /// colliding at &lt;the greater of the two port numbers&gt;.
        /// </param>
        public IoParameterKey(Byte port, UInt16 parameter, Boolean isVirtual, Boolean isDiagnostic, Boolean isLink)
        {
            // Diagnostic and link are mutually exclusive. A key can be virtual together with
            // either one of them.
            if (isDiagnostic && isLink)
            {
                throw new ArgumentException("cannot have a diagnostic link");
            }

            Port = port;
            Parameter = parameter;
            // BitVector32 is a struct, so it is initialised here before its bits are set.
            m_bitValues = new BitVector32();
            m_bitValues[s_DiagnosticMask] = isDiagnostic;
            m_bitValues[s_LinkMask] = isLink;
            m_bitValues[s_VirtualMask] = isVirtual;
        }

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="first">The first IO parameter key.</param>
        /// <param name="second">The second IO parameter key.</param>
        /// <returns>The result of the operator.</returns>
        public static Boolean operator ==(IoParameterKey first, IoParameterKey second)
        {
            return first.Equals(second);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="first">The first IO parameter key.</param>
        /// <param name="second">The second IO parameter key.</param>
        /// <returns>The result of the operator.</returns>
        public static Boolean operator !=(IoParameterKey first, IoParameterKey second)
        {
            return !first.Equals(second);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/> is equal to this instance.
        /// </summary>
        /// <param name="obj"> The object to compare with the current object. </param>
        /// <returns> <see langword="true" /> if the specified <see cref="System.Object"/> is equal to this
        /// instance; otherwise, <see
        /// langword="false" />. </returns>
        public override Boolean Equals(object obj)
        {
            // Boxed keys of any other type, or null, are never equal.
            if (obj.IsNull() || GetType() != obj.GetType())
            {
                return false;
            }
            return Equals((IoParameterKey)obj);
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses the same three fields that Equals compares, so equal keys always hash
            // alike.
            return IntHashAlgorithm.GetHashCode(Port, Parameter, m_bitValues);
        }

        #region IEquatable<IoParameterKey> Members

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public Boolean Equals(IoParameterKey other)
        {
            // The flags are compared as a single packed integer, so all three booleans must match.
            return Port == other.Port && Parameter == other.Parameter && m_bitValues.Data == other.m_bitValues.Data;
        }
        #endregion

        #region IComparable<IoParameterKey> Members
        /// <summary>
        /// Implements the operator &lt;.
        /// </summary>
        /// <param name="first">The first IO parameter key.</param>
        /// <param name="second">The second IO parameter key.</param>
        /// <returns>The result of the operator.</returns>
        public static Boolean operator <(IoParameterKey first, IoParameterKey second)
        {

            return first.CompareTo(second) < 0;
        }

        /// <summary>
        /// Implements the operator &gt;.
        /// </summary>
        /// <param name="first">The first IO parameter key.</param>
        /// <param name="second">The second IO parameter key.</param>
        /// <returns>The result of the operator.</returns>
        public static Boolean operator >(IoParameterKey first, IoParameterKey second)
        {
            return first.CompareTo(second) > 0;
        }

        /// <summary>
        /// Implements the operator &lt;=.
        /// </summary>
        /// <param name="first">The first IO parameter key.</param>
        /// <param name="second">The second IO parameter key.</param>
        /// <returns>The result of the operator.</returns>
        public static Boolean operator <=(IoParameterKey first, IoParameterKey second)
        {
            return first.CompareTo(second) <= 0;
        }

        /// <summary>
        /// Implements the operator &gt;=.
        /// </summary>
        /// <param name="first">The first IO parameter key.</param>
        /// <param name="second">The second IO parameter key.</param>
        /// <returns>The result of the operator.</returns>
        public static Boolean operator >=(IoParameterKey first, IoParameterKey second)
        {
            return first.CompareTo(second) >= 0;
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that
        /// indicates whether the current instance precedes,
        /// follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared.
        /// The return value has these meanings:
        /// Value Meaning Less than zero This instance precedes <paramref name="obj"/> in the sort order.
        /// Zero This instance occurs in the same position in the sort order as <paramref name="obj"/>.
        /// Greater than zero This instance follows <paramref name="obj"/> in the sort order.
        /// </returns>
        public Int32 CompareTo(Object obj)
        {
            // Null and other types sort before this key. This means CompareTo(null) returns -1
            // where IComparable convention expects a positive value.
            if (obj.IsNull() || GetType() != obj.GetType())
            {
                return -1;
            }
            return CompareTo((IoParameterKey)obj);
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that
        /// indicates whether the current instance precedes,
        /// follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared.
        /// The return value has these meanings:
        /// Value Meaning Less than zero This instance precedes <paramref name="other"/> in the sort order.
        /// Zero This instance occurs in the same position in the sort order as <paramref name="other"/>.
        /// Greater than zero This instance follows <paramref name="other"/> in the sort order.
        /// </returns>
        public Int32 CompareTo(IoParameterKey other)
        {
            // Ordering is by port, then parameter number, then the packed flags. For example, port
            // 1 / parameter 9 sorts before port 2 / parameter 0.
            Int32 result = Port.CompareTo(other.Port);

            if (0 != result) return result;

            result = Parameter.CompareTo(other.Parameter);
            if (0 != result) return result;

            // Flags come last, so non-virtual plain keys (word value 0) sort ahead of diagnostic
            // (1), link (2) and virtual (4 or more) keys with the same port and parameter.
            return m_bitValues.Data.CompareTo(other.m_bitValues.Data);

        }
        #endregion
    }
}
