/*
 * A value type naming a colored span of bytes by start, length and color. Both operators and the
 * object overload of Equals go through the typed Equals, which compares all three fields. The hash
 * is built from the same three values, so equal highlights hash alike.
 */
using System;
using System.Windows.Media;

namespace LORLEVEX.Utilities.WPF
{
    public struct BytesHighlight
    {
        public int Start
        {
            get;
            set;
        }

        public int Length
        {
            get;
            set;
        }

        public Color Color
        {
            get;
            set;
        }

        public override string ToString()
        {
            return Color + " " + Start + " " + Length;
        }

        public static bool operator ==(BytesHighlight first, BytesHighlight second)
        {
            return first.Equals(second);
        }

        public static bool operator !=(BytesHighlight first, BytesHighlight second)
        {
            return !first.Equals(second);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // Null, or a boxed value of another type, is never equal; the type check lets the
            // unboxing cast below succeed.
            if (ReferenceEquals(obj, null) || GetType() != obj.GetType())
                return false;

            return Equals((BytesHighlight)obj);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(new object[] { Start, Length, Color });
        }

        public bool Equals(BytesHighlight other)
        {
            return Start == other.Start
                && Length == other.Length
                && Color == other.Color;
        }
    }
}
