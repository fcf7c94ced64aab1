/*
 * Models a category identified by its Name and LocalizedName. Two instances are equal only when
 * they have the same runtime type and both strings match ordinally. The hash code and the == and
 * != operators follow the same rule, so equal categories behave alike in dictionaries and
 * comparisons.
 */
using System;

namespace SELDALOR.InstructionLibrary.Context
{
    public class Category : IEquatable<Category>, ICategory
    {
        #region ICategory Members

        public string Name
        {
            get;
            set;
        }

        public string LocalizedName
        {
            get;
            set;
        }
        public bool Equals(Category obj)
        {
            // A subclass instance never equals a plain Category, even with identical strings,
            // because the runtime types must match exactly.
            if (ReferenceEquals(obj, null) ||
                GetType() != obj.GetType())
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return Name.Equals(obj.Name, StringComparison.Ordinal)
                   && LocalizedName.Equals(obj.LocalizedName, StringComparison.Ordinal);
        }

        public override bool Equals(object obj)
        {
            var category = obj as Category;
            return Equals(category);
        }

        public override int GetHashCode()
        {
            // Hashes the (Name, LocalizedName) pair, so categories that are equal under Equals
            // produce equal hashes.
            return Tuple.Create(Name, LocalizedName).GetHashCode();
        }

        public static bool operator ==(Category c1, Category c2)
        {
            // Two nulls are equal and a null left side never equals a non-null right side; a
            // non-null left side defers to Equals, which returns false for a null right side.
            if (ReferenceEquals(c1, null))
            {
                return ReferenceEquals(c2, null);
            }

            return c1.Equals(c2);
        }

        public static bool operator !=(Category c1, Category c2)
        {
            return !(c1 == c2);
        }

        #endregion

        public override string ToString()
        {
            // The display text is the localized name, not the key Name.
            return LocalizedName;
        }
    }
}
