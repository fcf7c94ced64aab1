using System;
using System.Globalization;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// Represents a search value
    /// </summary>
    public class FilteredItem : IEquatable<FilteredItem>, IComparable, IComparable<FilteredItem>
    {
        /// <summary>
        /// Gets the search value
        /// </summary>
        /// <value>The value.</value>
        public decimal Value { get; }
        /// <summary>
        /// Gets the friendly name of the search value
        /// </summary>
        /// <value>The friendly name.</value>
        public string Text { get; }
        /// <summary>
        /// Gets the full text of this instance including the search value and friendly name (if any)
        /// </summary>
        /// <value>The full text.</value>
        public string FullText { get; }
        /// <summary>
        /// Gets the display text of this instance
        /// </summary>
        /// <value>The display text.</value>
        public string DisplayText { get; }
        /// <summary>
        /// Gets the tool tip for this instance
        /// </summary>
        /// <value>The tool tip.</value>
        public string ToolTip { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilteredItem" /> class
        /// </summary>
        /// <param name="value">The search value</param>
        /// <param name="text">The friendly name of the search value</param>
        /// <param name="toolTip">The tool tip text</param>
        /// <param name="display">How to format the display</param>
        /// <param name="isHex">Whether to show the value as hexadecimal</param>
        public FilteredItem(decimal value, string text, string toolTip, FilterDisplay display, bool isHex)
        {
            Value = value;
            Text = text;
            ToolTip = toolTip;

            string valueFormatted;
            if (isHex)
            {
                if (value > 0)
                {
                    // Positive values are cast to ulong, so any fraction is truncated: 10.7 shows
                    // as "0xA". A value above ulong.MaxValue makes the cast throw
                    // OverflowException.
                    valueFormatted = string.Format(CultureInfo.InvariantCulture, "0x{0:X}", (ulong)value);
                }
                else if (value > sbyte.MinValue)
                {
                    // A negative value is cast to the narrowest signed type whose range covers it,
                    // so the hex shows that type's two's-complement width: -1 gives "0xFF", not
                    // "0xFFFFFFFFFFFFFFFF". Zero also lands here and gives "0x0".
                    valueFormatted = string.Format(CultureInfo.InvariantCulture, "0x{0:X}", (sbyte)value);
                }
                else if (value > short.MinValue)
                {
                    valueFormatted = string.Format(CultureInfo.InvariantCulture, "0x{0:X}", (short)value);
                }
                else if (value > int.MinValue)
                {
                    valueFormatted = string.Format(CultureInfo.InvariantCulture, "0x{0:X}", (int)value);
                }
                else
                {
                    // A value below long.MinValue makes the cast throw OverflowException.
                    valueFormatted = string.Format(CultureInfo.InvariantCulture, "0x{0:X}", (long)value);
                }
            }
            else
            {
                // Decimal mode uses the current culture, so the separator follows the user's
                // locale, while hex mode always uses the invariant culture.
                valueFormatted = value.ToString(CultureInfo.CurrentCulture);
            }

            if (!string.IsNullOrEmpty(text))
            {
                // The name is appended only when it is non-empty, so an entry with no enumeration
                // name shows just the number.
                FullText = string.Format(CultureInfo.CurrentCulture, "{0} - {1}", valueFormatted, Text);
            }
            else
            {
                FullText = valueFormatted;
            }

            switch (display)
            {
                case FilterDisplay.NumberOnly:
                    DisplayText = valueFormatted;
                    break;
                case FilterDisplay.TextOnly:
                    // TextOnly falls back to the number when there is no name, so the displayed
                    // text is never empty.
                    if (string.IsNullOrEmpty(Text))
                    {
                        DisplayText = valueFormatted;
                    }
                    else
                    {
                        DisplayText = Text;
                    }
                    break;
                // Any other FilterDisplay value shows the number together with the name.
                default:
                    DisplayText = FullText;
                    break;
            }
        }

        /// <summary>
        /// The name and tooltip are looked up by value in the owner's maps, and the hex setting is
        /// taken from the owner. A value with no map entry gets empty strings.
        /// </summary>
        internal FilteredItem(decimal value, FilterDropDown owner, FilterDisplay display)
            : this(value, GetText(value, owner), GetToolTip(value, owner), display, owner.IsHexadecimal)
        {
        }

        private static string GetText(decimal value, FilterDropDown owner)
        {
            string text;
            if (!owner.Enumerations.TryGetValue(value, out text))
            {
                text = string.Empty;
            }

            return text;
        }

        private static string GetToolTip(decimal value, FilterDropDown owner)
        {
            string text;
            if (!owner.EnumToolTips.TryGetValue(value, out text))
            {
                text = string.Empty;
            }

            return text;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance</returns>
        public override string ToString()
        {
            // Item controls that call ToString show the same text as DisplayText.
            return DisplayText;
        }

        /// <summary>
        /// Determines whether the specified <see cref="object" /> is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as FilteredItem);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for this instance that is suitable for use in hashing algorithms and data structures such as a hash table.</returns>
        public override int GetHashCode()
        {
            // The hash uses only Value, matching Equals, so entries with the same number but
            // different names collapse into one in hash-based sets.
            return Value.GetHashCode();
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="other">The object to compare with the current instance.</param>
        /// <returns>
        /// <c>true</c> if <paramref name="other" /> and this instance are the same type and represent the same value; otherwise, <c>false</c>.
        /// </returns>
        public bool Equals(FilteredItem other)
        {
            if (other.IsNull())
            {
                return false;
            }
            else
            {
                // Only the number decides equality, so 1.0 and 1.00 count as equal even though
                // decimal mode formats them differently.
                return Value == other.Value;
            }
        }

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns>An indicator if this instance has greater, lesser, or the same value as the specified instance</returns>
        public int CompareTo(object obj)
        {
            return CompareTo(obj as FilteredItem);
        }

        /// <summary>
        /// Compares to.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns>An indicator if this instance has greater, lesser, or the same value as the specified instance</returns>
        public int CompareTo(FilteredItem other)
        {
            if (other.IsNull())
            {
                // A null or non-FilteredItem argument sorts after this instance.
                return -1;
            }
            else
            {
                return Value.CompareTo(other.Value);
            }
        }
    }
}
