/*
 * Converts EnumKeyType values to and from the display names of nine keys: up, down, page up, page
 * down, home, end, left, right and enter. Each name comes from PVcCommonLibraryStrRes. The names
 * are read into readonly instance fields at construction, and both conversion methods use those
 * fields, so a name produced by ConvertTo is accepted again by ConvertFrom. String input is
 * trimmed and compared in a fixed order, and anything unmatched is rejected. Input that is not a
 * string, and targets other than string, go to EnumConverter.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace JALROTIX.PVcCommonLibrary.Designtime.TypeConverters
{
    public class KeyTypeEnumConverter : EnumConverter
    {
        /// <summary>
        /// KEY_PRIOR and KEY_NEXT take the PageUp and PageDown texts; the other fields take the
        /// resource entry that shares their direction or key name.
        /// </summary>
        public readonly String KEY_UP = CommonLibrary.PVcCommonLibraryStrRes.Up;
        public readonly String KEY_DOWN = CommonLibrary.PVcCommonLibraryStrRes.Down;
        public readonly String KEY_PRIOR = CommonLibrary.PVcCommonLibraryStrRes.PageUp;
        public readonly String KEY_NEXT = CommonLibrary.PVcCommonLibraryStrRes.PageDown;
        public readonly String KEY_HOME = CommonLibrary.PVcCommonLibraryStrRes.Home;
        public readonly String KEY_END = CommonLibrary.PVcCommonLibraryStrRes.End;
        public readonly String KEY_LEFT = CommonLibrary.PVcCommonLibraryStrRes.Left;
        public readonly String KEY_RIGHT = CommonLibrary.PVcCommonLibraryStrRes.Right;
        public readonly String KEY_RETURN = CommonLibrary.PVcCommonLibraryStrRes.Enter;

        public KeyTypeEnumConverter()
            : base(typeof(Enumerations.EnumKeyType))
        {
        }

        public override object ConvertFrom(
            ITypeDescriptorContext context,
            CultureInfo culture,
            Object value)
        {
            if (value is string)
            {
                // Trimming lets padded text such as " Home " match, provided the trimmed text
                // equals the resource text exactly. Text that is empty after trimming is refused
                // before any comparison.
                String sTmp = ((String)value).Trim();
                if (sTmp.Length == 0)
                    throw new ArgumentException(
                        String.Format("Invalid EnumKeyType value: {0}", sTmp));

                // The nine checks run in field order and return on the first equal text.
                // Two-argument String.Compare uses the current culture and is case-sensitive, so
                // "home" does not match a resource text spelled "Home".
                if (String.Compare(sTmp, KEY_UP) == 0)
                    return Enumerations.EnumKeyType.KEY_UP;
                if (String.Compare(sTmp, KEY_DOWN) == 0)
                    return Enumerations.EnumKeyType.KEY_DOWN;
                if (String.Compare(sTmp, KEY_PRIOR) == 0)
                    return Enumerations.EnumKeyType.KEY_PRIOR;
                if (String.Compare(sTmp, KEY_NEXT) == 0)
                    return Enumerations.EnumKeyType.KEY_NEXT;
                if (String.Compare(sTmp, KEY_HOME) == 0)
                    return Enumerations.EnumKeyType.KEY_HOME;
                if (String.Compare(sTmp, KEY_END) == 0)
                    return Enumerations.EnumKeyType.KEY_END;
                if (String.Compare(sTmp, KEY_LEFT) == 0)
                    return Enumerations.EnumKeyType.KEY_LEFT;
                if (String.Compare(sTmp, KEY_RIGHT) == 0)
                    return Enumerations.EnumKeyType.KEY_RIGHT;
                if (String.Compare(sTmp, KEY_RETURN) == 0)
                    return Enumerations.EnumKeyType.KEY_RETURN;

                // Unmatched strings throw instead of falling back to EnumConverter. Member names
                // like KEY_UP are therefore not accepted unless a resource text equals them.
                throw new ArgumentException(
                    String.Format("Invalid EnumKeyType value: {0}", sTmp));
            }

            // Reached only for non-string input, which EnumConverter handles by its own rules.
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(
            ITypeDescriptorContext context,
            CultureInfo culture,
            Object value,
            Type destinationType)
        {
            // A null value, or a target type other than string, skips the switch and goes to the
            // base converter.
            if ((destinationType == typeof(String)) &&
                (value != null))
            {
                // The cast assumes the value holds an EnumKeyType. Each of the nine members
                // returns the same field that ConvertFrom compares against.
                switch ((Enumerations.EnumKeyType)value)
                {
                    case Enumerations.EnumKeyType.KEY_UP:
                        return KEY_UP;
                    case Enumerations.EnumKeyType.KEY_DOWN:
                        return KEY_DOWN;
                    case Enumerations.EnumKeyType.KEY_PRIOR:
                        return KEY_PRIOR;
                    case Enumerations.EnumKeyType.KEY_NEXT:
                        return KEY_NEXT;
                    case Enumerations.EnumKeyType.KEY_HOME:
                        return KEY_HOME;
                    case Enumerations.EnumKeyType.KEY_END:
                        return KEY_END;
                    case Enumerations.EnumKeyType.KEY_LEFT:
                        return KEY_LEFT;
                    case Enumerations.EnumKeyType.KEY_RIGHT:
                        return KEY_RIGHT;
                    case Enumerations.EnumKeyType.KEY_RETURN:
                        return KEY_RETURN;

                    // Thrown for a number cast to EnumKeyType that names none of the nine members.
                    default:
                        throw new System.ArgumentException(
                            String.Format("Invalid EnumKeyType value: {0}", value));
                }
            }

            // Handles every destination type other than string, and null values.
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
