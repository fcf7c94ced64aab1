using System;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// Represents a range of values with an inclusive/exclusive start and an inclusive/exclusive end.
    /// 
    /// This value struct provides details of a range over numeric values.  These ranges are defined as
    /// being between a min and a max value.
    /// 
    /// This is intentionally provided as a value type with limited scope to minimize any overhead, especially where this type
    /// might be used repeatedly.
    /// </summary>
    /// <typeparam name="T">Type for which the range is defined</typeparam>
    public struct ValueSpan<T> : IEquatable<ValueSpan<T>> where T : IComparable<T>
    {
        /// <summary>
        /// Lower value limit of the range
        /// </summary>
        public T Min;
        /// <summary>
        /// Indicates whether the range includes the Min value of the range
        /// </summary>
        public bool IncludeMin;
        /// <summary>
        /// Upper value limit of the range
        /// </summary>
        public T Max;
        /// <summary>
        /// Indicates whether the range includes the Max value of the range
        /// </summary>
        public bool IncludeMax;

        /// <summary>
        /// Constructs a new inclusive range
        /// </summary>
        /// <param name="min">Min value of the range</param>
        /// <param name="max">Max value of the range</param>
        public ValueSpan(T min, T max) : this(min, true, max, true)
        { }

        /// <summary>
        /// Constructs a new fully-specified range
        /// </summary>
        /// <param name="min">Min value of the range</param>
        /// <param name="includeMin">Indicates whether the min value is included in the range</param>
        /// <param name="max">Max value of the range</param>
        /// <param name="includeMax">Indicates whether the max value is included in the range</param>
        public ValueSpan(T min, bool includeMin, T max, bool includeMax)
        {
            Min = min;
            IncludeMin = includeMin;
            Max = max;
            IncludeMax = includeMax;
        }

        /// <summary>
        /// Indicates whether a specific value is contained within the range.
        /// </summary>
        /// <param name="value">Value to test</param>
        /// <returns>
        /// Returns true if the value is contained within the range according to the inclusive/exclusive definition of the
        /// range, or false otherwise.  If the value is null, false is returned
        /// as a null value is not considered contained within the range.
        /// </returns>
        public bool Contains(T value)
        {
            bool result = false;
            if (value != null)
            {
                // A null bound counts as unbounded on that side.
                int compareMin = (Min == null ? 1 : value.CompareTo(Min));
                int compareMax = (Max == null ? -1 : value.CompareTo(Max));
                // For example, (1,5] contains 5 but not 1.
                result = (compareMin > 0 || (IncludeMin && 0 == compareMin)) &&
                                    (compareMax < 0 || (IncludeMax && 0 == compareMax));
            }
            return result;
        }

        public bool Equals(ValueSpan<T> other)
        {
            bool? minSame = null;
            bool? maxSame = null;
            // For reference types, identical or null bounds are settled by reference first, so
            // CompareTo is never called on null.
            if (!typeof(T).IsValueType)
            {
                if ((object)Min == (object)other.Min)
                {
                    minSame = true;
                }
                else if (Min == null || other.Min == null)
                {
                    minSame = false;
                }
                if ((object)Max == (object)other.Max)
                {
                    maxSame = true;
                }
                else if (Max == null || other.Max == null)
                {
                    maxSame = false;
                }
            }
            if (!minSame.HasValue)
            {
                // CompareTo is used rather than Equals, so equality follows the type's ordering.
                minSame = Min.CompareTo(other.Min) == 0;
            }
            if (!maxSame.HasValue)
            {
                maxSame = Max.CompareTo(other.Max) == 0;
            }
            return minSame.Value && this.IncludeMin == other.IncludeMin
                && maxSame.Value && this.IncludeMax == other.IncludeMax;
        }

        public override bool Equals(object obj)
        {
            bool result = false;
            if (obj != null && obj.GetType() == typeof(ValueSpan<T>))
            {
                result = this.Equals((ValueSpan<T>)obj);
            }
            return result;
        }

        public static bool operator ==(ValueSpan<T> v1, ValueSpan<T> v2)
        {
            return v1.Equals(v2);
        }

        public static bool operator !=(ValueSpan<T> v1, ValueSpan<T> v2)
        {
            return !(v1 == v2);
        }

        public override int GetHashCode()
        {
            // A null Min or Max of reference type hashes as zero, as Equals accepts null
            // bounds.
            long minHash = Min == null ? 0 : Min.GetHashCode();
            long includeMinHash = IncludeMin.GetHashCode();
            long maxHash = Max == null ? 0 : Max.GetHashCode();
            long includeMaxHash = IncludeMax.GetHashCode();
            // The parts are spread out by shifting, then the upper 32 bits are folded into the
            // lower.
            long doubleBigHash = minHash ^ (includeMinHash << 8) ^ (maxHash << 16) ^ (includeMaxHash << 24);
            return (int)(doubleBigHash & 0xffffffff ^ (doubleBigHash >> 32));
        }

        public override string ToString()
        {
            // Formats as interval notation, e.g. "[0, 10)".
            return string.Format("{0}{1}, {2}{3}", IncludeMin ? "[" : "(", Min != null ? Min.ToString() : "<null>", Max != null ? Max.ToString() : "<null>", IncludeMax ? "]" : ")");
        }
    }
}
