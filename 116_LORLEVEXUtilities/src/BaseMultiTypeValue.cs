using System;

namespace LORLEVEX.Utilities {
    /// <summary>
    /// Base of a value that can hold one of several number types (a drive parameter value): the
    /// derived type decides how two values compare, format and parse, and this base gives the
    /// equality, ordering and operators from that.
    /// </summary>
    [Serializable]
    public abstract class BaseMultiTypeValue<T> : IEquatable<T>, IComparable<T>, IComparable, IFormattable
        where T : BaseMultiTypeValue<T> {

        /// <summary>
        /// The derived type's own code for which of its number types this value holds.
        /// </summary>
        protected BaseMultiTypeValue(uint baseType) {
            CurrentBaseType = baseType;
        }

        /// <summary>
        /// The code of the number type this value holds, as given by the derived type.
        /// </summary>
        protected uint CurrentBaseType { get; private set; }

        /// <summary>
        /// Parses text in the current culture into a value of the same kind as this one.
        /// </summary>
        public abstract Result TryCreateFromString(string value, out T result);

        /// <summary>
        /// Parses text into a value of the same kind as this one.
        /// </summary>
        public abstract Result TryCreateFromString(string value, IFormatProvider formatProvider, out T result);

        public abstract string ToString(string format, IFormatProvider formatProvider);

        /// <summary>
        /// Tells whether the other value (never null) equals this one.
        /// </summary>
        protected abstract bool Equal(T other);

        /// <summary>
        /// Orders the other value (never null) against this one.
        /// </summary>
        protected abstract int Compare(T other);

        public bool Equals(T other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            return ReferenceEquals(this, other) || Equal(other);
        }

        public override bool Equals(object obj) {
            return Equals(obj as T);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }

        /// <summary>
        /// A null value sorts before every value.
        /// </summary>
        public int CompareTo(T other) {
            if (ReferenceEquals(other, null)) {
                return 1;
            }
            return Compare(other);
        }

        int IComparable.CompareTo(object obj) {
            if (obj != null && !(obj is T)) {
                throw new ArgumentException("Object is not a " + typeof(T).Name, "obj");
            }
            return CompareTo((T)obj);
        }

        public static bool operator ==(BaseMultiTypeValue<T> first, BaseMultiTypeValue<T> second) {
            if (ReferenceEquals(first, null)) {
                return ReferenceEquals(second, null);
            }
            return first.Equals(second as T);
        }

        public static bool operator !=(BaseMultiTypeValue<T> first, BaseMultiTypeValue<T> second) {
            return !(first == second);
        }

        public static bool operator <(BaseMultiTypeValue<T> first, BaseMultiTypeValue<T> second) {
            return CompareValues(first, second) < 0;
        }

        public static bool operator >(BaseMultiTypeValue<T> first, BaseMultiTypeValue<T> second) {
            return CompareValues(first, second) > 0;
        }

        public static bool operator <=(BaseMultiTypeValue<T> first, BaseMultiTypeValue<T> second) {
            return CompareValues(first, second) <= 0;
        }

        public static bool operator >=(BaseMultiTypeValue<T> first, BaseMultiTypeValue<T> second) {
            return CompareValues(first, second) >= 0;
        }

        private static int CompareValues(BaseMultiTypeValue<T> first, BaseMultiTypeValue<T> second) {
            if (ReferenceEquals(first, null)) {
                return ReferenceEquals(second, null) ? 0 : -1;
            }
            return first.CompareTo(second as T);
        }
    }
}
