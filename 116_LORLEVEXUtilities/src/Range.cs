/*
 * Holds an immutable pair of comparable endpoints and answers inclusive interval questions about
 * it. Every set-style test first normalizes both ranges through GetLowToHigh, so a reversed range
 * such as [5, 1] behaves like [1, 5]. Equality and hashing, by contrast, use the endpoints exactly
 * as stored. All comparisons go through IComparable<T>.CompareTo, never through operators.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace LORLEVEX.Utilities
{
    [DebuggerDisplay("[{Start}, {End}]")]
    public struct Range<T> : IEquatable<Range<T>> where T : IComparable<T>
    {
        public T Start
        {
            get;
        }

        public T End
        {
            get;
        }

        public Range(T start, T end) : this()
        {
            this.Start = start;
            this.End = end;
        }

        /// <summary>
        /// Swaps the endpoints only when Start compares greater: [5, 1] becomes [1, 5]. An ordered
        /// or empty-width range such as [3, 3] is returned unchanged.
        /// </summary>
        public Range<T> GetLowToHigh()
        {
            if (this.Start.CompareTo(this.End) > 0)
            {
                return new Range<T>(this.End, this.Start);
            }

            return this;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.CurrentCulture, "[{0}, {1}]", this.Start, this.End);
        }

        public static bool operator ==(Range<T> first, Range<T> second)
        {
            return first.Equals(second);
        }

        public static bool operator !=(Range<T> first, Range<T> second)
        {
            return !(first.Equals(second));
        }

        public override bool Equals(Object obj)
        {
            if (ReferenceEquals(obj, null) || this.GetType() != obj.GetType())
                return false;

            return this.Equals((Range<T>)obj);
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(this.Start, this.End);
        }

        #region IEquatable<Range<T>> Members

        /// <summary>
        /// Endpoints are compared without normalizing, so [5, 1] is not equal to [1, 5] even though
        /// every subset and overlap test treats them alike.
        /// </summary>
        public bool Equals(Range<T> other)
        {
            if (this.Start.CompareTo(other.Start) == 0)
            {
                return this.End.CompareTo(other.End) == 0;
            }

            return false;
        }

        /// <summary>
        /// Strict at both ends: [2, 4] is a proper subset of [1, 5], but [1, 4] is not, because the
        /// starts are equal.
        /// </summary>
        public bool IsProperSubsetOf(Range<T> other)
        {
            Range<T> first = this.GetLowToHigh();
            other = other.GetLowToHigh();

            if (first.Start.CompareTo(other.Start) > 0)
            {
                return first.End.CompareTo(other.End) < 0;
            }

            return false;
        }

        public bool IsProperSupersetOf(Range<T> other)
        {
            Range<T> first = this.GetLowToHigh();
            other = other.GetLowToHigh();

            if (first.Start.CompareTo(other.Start) < 0)
            {
                return first.End.CompareTo(other.End) > 0;
            }

            return false;
        }

        /// <summary>
        /// Inclusive at both ends, so any range is a subset of itself: [1, 4] is a subset of [1,
        /// 5].
        /// </summary>
        public bool IsSubsetOf(Range<T> other)
        {
            Range<T> first = this.GetLowToHigh();
            other = other.GetLowToHigh();

            if (first.Start.CompareTo(other.Start) >= 0)
            {
                return first.End.CompareTo(other.End) <= 0;
            }

            return false;
        }

        public bool IsSupersetOf(Range<T> other)
        {
            Range<T> first = this.GetLowToHigh();
            other = other.GetLowToHigh();

            if (first.Start.CompareTo(other.Start) <= 0)
            {
                return first.End.CompareTo(other.End) >= 0;
            }

            return false;
        }

        /// <summary>
        /// The first test catches the other range starting inside this one, and the second catches
        /// this one starting inside the other. Touching endpoints count, so [1, 3] overlaps [3, 6].
        /// </summary>
        public bool Overlaps(Range<T> other)
        {
            Range<T> first = this.GetLowToHigh();
            other = other.GetLowToHigh();

            if (first.Start.CompareTo(other.Start) <= 0 &&
                first.End.CompareTo(other.Start) >= 0)
            {
                return true;
            }
            if (other.Start.CompareTo(first.Start) <= 0
                && other.End.CompareTo(first.Start) >= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Inclusive and normalized first, so [5, 1].Contains(1) and Contains(5) are both true.
        /// </summary>
        public bool Contains(T item)
        {
            Range<T> first = this.GetLowToHigh();
            if (first.Start.CompareTo(item) <= 0)
            {
                return first.End.CompareTo(item) >= 0;
            }

            return false;
        }

        #endregion
    }
}
