/*
 * Groups standard data types into families. GetBaseType folds related types onto one base: edge
 * booleans onto Bool, strings onto AnyString, reals onto AnyReal, and bit strings and integers
 * onto AnyInt. IsMagnitude reads a per-value table that the static constructor builds once.
 * IsSameFamily combines the two: equal bases match, and AnyMagnitude matches any magnitude type in
 * either argument order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.Acf.Control
{
    public static class AcfStandardDataTypeExtenssion
    {
        /// <summary>
        /// Indexed by the enum's integer value, with 40 entries (0 to 39). Entries 7 to 10 (Byte to
        /// LWord) and 19 to 32 (Time to ULInt) are true; AnyMagnitude itself, at 18, is false.
        /// </summary>
        private static readonly IList<bool> MagnitudeDataTypesCodes;

        public static bool IsMagnitude(this AcfStandardDataType source)
        {
            // A value past the table, such as Unknown (40) or Double, and a negative index both
            // get false from ElementAtOrDefault rather than an exception.
            var index = Convert.ToInt32(source);
            return MagnitudeDataTypesCodes.ElementAtOrDefault(index);
        }

        public static bool IsSameFamily(this AcfStandardDataType source, AcfStandardDataType desc)
        {
            // When the bases differ, a magnitude source with desc AnyMagnitude falls through to
            // true, and source AnyMagnitude with a magnitude desc returns true; anything else is
            // false. For example, Int against AnyMagnitude has bases AnyInt and AnyMagnitude, and
            // Int is a magnitude, so the result is true. Time against Real gives false.
            if (source.GetBaseType() != desc.GetBaseType()) if (!source.IsMagnitude() || desc != AcfStandardDataType.AnyMagnitude) return (source == AcfStandardDataType.AnyMagnitude && desc.IsMagnitude());
            return true;
        }

        public static AcfStandardDataType GetBaseType(this AcfStandardDataType source)
        {
            var type = source;
            // Byte to LWord share AnyInt with the integers, so Word and Dint are one family.
            // Unlisted types such as Date or AnyBit are their own base.
            switch (type)
            {
                case AcfStandardDataType.Bool:
                case AcfStandardDataType.BoolREdge:
                case AcfStandardDataType.BoolFEdge:
                    return AcfStandardDataType.Bool;
                case AcfStandardDataType.AnyString:
                case AcfStandardDataType.String:
                case AcfStandardDataType.WString:
                    return AcfStandardDataType.AnyString;
                case AcfStandardDataType.AnyReal:
                case AcfStandardDataType.Real:
                case AcfStandardDataType.LReal:
                    return AcfStandardDataType.AnyReal;
                case AcfStandardDataType.Byte:
                case AcfStandardDataType.Word:
                case AcfStandardDataType.DWord:
                case AcfStandardDataType.LWord:
                case AcfStandardDataType.AnyInt:
                case AcfStandardDataType.SInt:
                case AcfStandardDataType.Int:
                case AcfStandardDataType.Dint:
                case AcfStandardDataType.Lint:
                case AcfStandardDataType.USInt:
                case AcfStandardDataType.UInt:
                case AcfStandardDataType.UDInt:
                case AcfStandardDataType.ULInt:
                    return AcfStandardDataType.AnyInt;
                default:
                    return source;
            }
        }

        /// <summary>
        /// Runs once before the class is first used, so the table is filled before IsMagnitude
        /// reads it.
        /// </summary>
        static AcfStandardDataTypeExtenssion()
        {
            var source = new List<bool>();
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(true);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            source.Add(false);
            MagnitudeDataTypesCodes = source.AsReadOnly();
        }
    }
}
