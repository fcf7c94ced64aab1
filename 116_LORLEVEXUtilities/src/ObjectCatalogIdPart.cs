/*
 * Identifies one level of the catalog tree as a header character plus an unsigned number, written
 * in folder names as the character followed by hex digits. TryParse turns a folder name into a
 * part and ToString produces the same form back. Value equality and hashing over both fields let
 * parts serve as dictionary keys for child folders.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace LORLEVEX.Utilities
{
    [DebuggerDisplay("{DebugString}")]
    public sealed class ObjectCatalogIdPart : IComparable<ObjectCatalogIdPart>, IEquatable<ObjectCatalogIdPart>
    {
        public char HeaderChar { get; private set; }

        public ulong Number { get; private set; }

        /// <summary>
        /// The part of the catalog's top level, above every header-letter level.
        /// </summary>
        public static readonly ObjectCatalogIdPart Root = new ObjectCatalogIdPart();

        public ObjectCatalogIdPart() : this('\0', 0)
        {
        }

        public ObjectCatalogIdPart(char headerChar, ulong number)
        {
            this.HeaderChar = headerChar;
            this.Number = number;
        }

        /// <summary>
        /// The first character becomes the header and the rest must be hex digits only, with no
        /// prefix or sign; "B1F" gives header B and number 31. Fewer than two characters, non-hex
        /// text or a value too large for 64 bits returns false with part left null.
        /// </summary>
        public static bool TryParse(string text, out ObjectCatalogIdPart part)
        {
            part = null;
            if (text.Length < 2)
            {
                return false;
            }
            var headerChar = text[0];
            ulong val;
            if (!ulong.TryParse(text.Substring(1), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out val))
            {
                return false;
            }
            part = new ObjectCatalogIdPart(headerChar, val);
            return true;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}{1}", this.HeaderChar, Math2.ToHexString(this.Number));
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ObjectCatalogIdPart);
        }

        public override int GetHashCode()
        {
            return IntHashAlgorithm.GetHashCode(this.HeaderChar, this.Number);
        }

        /// <summary>
        /// Orders by header character first, then by number; any part sorts after null.
        /// </summary>
        public int CompareTo(ObjectCatalogIdPart other)
        {
            if (other.IsNull())
            {
                return 1;
            }
            var charCompare = this.HeaderChar.CompareTo(other.HeaderChar);
            if (charCompare != 0)
            {
                return charCompare;
            }
            return this.Number.CompareTo(other.Number);
        }

        private string DebugString
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// Equal only when both the header character and the number match, the same two fields
        /// GetHashCode combines.
        /// </summary>
        public bool Equals(ObjectCatalogIdPart other)
        {
            if (other.IsNull())
            {
                return false;
            }
            return this.HeaderChar == other.HeaderChar && this.Number == other.Number;
        }
    }
}
