using System;
using System.Linq;
using System.Diagnostics;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Provides a simple structure that stores Boolean values and small integers in 64 bits of memory.
    /// </summary>
    public struct BitVector64
    {
        /// <summary>
        /// Gets or sets a bit in the vector.
        /// </summary>
        /// <param name="bit">the bit</param>
        /// <returns>The value of the bit</returns>
        public bool this[int bit]
        {
            get
            {
                if (bit < 0 || bit >= 64)
                {
                    throw new ArgumentOutOfRangeException("bit");
                }

                // Bit 0 is the least significant bit of Data, so setting bit 3 on an empty vector
                // gives Data 8.
                return (m_data & (1UL << (int)bit)) != 0;
            }
            set
            {
                if (bit < 0 || bit >= 64)
                {
                    throw new ArgumentOutOfRangeException("bit");
                }

                // Only the addressed bit changes. Setting a bit to the value it already has leaves
                // Data as it is.
                if (value)
                {
                    m_data |= (1UL << (int)bit);
                }
                else
                {
                    m_data &= (~(1UL << (int)bit));
                }
            }
        }

        /// <summary>
        /// Creates a new instance of the BitVector64 struct from the specified data.
        /// </summary>
        /// <param name="data"></param>
        public BitVector64(UInt64 data)
        {
            m_data = data;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public UInt64 Data
        {
            [DebuggerStepThrough]
            get { return m_data; }
            [DebuggerStepThrough]
            set { m_data = value; }
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">An <see cref="Object"/> to compare with this instance or null</param>
        /// <returns>true if the objects are equal, false otherwise</returns>
        public override Boolean Equals(Object obj)
        {
            // Null and boxed values of any other type compare unequal. No conversion is tried.
            if (!(obj is BitVector64))
            {
                return false;
            }

            return ((BitVector64)obj).m_data == m_data;
        }

        /// <summary>
        /// Returns a value indicating whether this instance has the same value as a specified <see cref="BitVector64"/> instance.
        /// </summary>
        /// <param name="left">A <see cref="BitVector64"/>to compare with this instance</param>
        /// <param name="right">A <see cref="BitVector64"/>to compare with this instance</param>
        /// <returns>true, if left == right; otherwise, false.</returns>
        public static Boolean operator ==(BitVector64 left, BitVector64 right)
        {
            return left.m_data == right.m_data;
        }

        /// <summary>
        /// Returns a value indicating whether this instance has a different value than a specified <see cref="BitVector64"/> instance.
        /// </summary>
        /// <param name="left">A <see cref="BitVector64"/>to compare with this instance</param>
        /// <param name="right">A <see cref="BitVector64"/>to compare with this instance</param>
        /// <returns>true, if left != right; otherwise, false.</returns>
        public static Boolean operator !=(BitVector64 left, BitVector64 right)
        {
            return left.m_data != right.m_data;
        }

        /// <summary>
        /// Gets a hash code for the BitVector64 instance.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Equal values give equal hash codes because only m_data is hashed.
            return this.m_data.GetHashCode();
        }

        public override String ToString()
        {
            // The text format is whatever Math2.ToBitString produces for the full 64-bit value.
            return Math2.ToBitString(this.m_data);
        }

        private UInt64 m_data;
    }
}
