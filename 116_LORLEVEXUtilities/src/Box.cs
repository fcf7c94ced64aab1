using System;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A box represents a reference type that stores a value type.
    /// This is useful for treating value types as objects in some
    /// cases.
    /// </summary>
    public sealed class Box<T> : IEquatable<Box<T>> where T : struct
    {
        /// <summary>
        /// The data in the box
        /// </summary>
        private T m_data;

        /// <summary>
        /// The data in the box
        /// </summary>
        public T Data
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return m_data;
            }
            [System.Diagnostics.DebuggerStepThrough]
            set
            {
                m_data = value;
            }
        }

        /// <summary>
        /// Create a new box.
        /// </summary>
        public Box(T data)
        {
            m_data = data;
        }

        /// <summary>
        /// Allows a box to effectively unbox itself implicitly.
        /// If the box is null, then the null value of the value type is returned.
        /// </summary>
        public static implicit operator T(Box<T> box)
        {
            // A null box converts to default(T), such as 0 for int, instead of throwing.
            return box.IsNull() ? default(T) : box.Data;
        }

        /// <summary>
        /// Boxes implement hashcode of their primitive data type.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash follows Data, which can change. Changing Data while the box is a key in a
            // hashed collection makes that entry unreachable.
            return m_data.GetHashCode();
        }

        /// <summary>
        /// Passes Equals off to IEquatable
        /// </summary>
        public override bool Equals(object obj)
        {
            // Anything that is not a Box<T>, including a bare T, compares unequal.
            return this.Equals(obj as Box<T>);
        }

        /// <summary>
        /// True iff the other box's enclosed value is equal to this one.
        /// Null boxes are not considered equal.
        /// </summary>
        public bool Equals(Box<T> other)
        {
            // Null is never equal, even when Data holds the default value.
            if(other.IsNull())
            {
                return false;
            }

            return m_data.Equals(other.m_data);
        }
    }
}
