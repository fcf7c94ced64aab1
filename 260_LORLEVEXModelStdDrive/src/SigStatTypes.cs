/*
 * Pairs a configuration Guid or a CRC number with a validity flag in small immutable structs. An
 * empty Guid always counts as invalid, and two configurations match only when both are valid.
 */
using System;
using System.Drawing.Design;
using System.Globalization;

using LORLEVEX.Model;

namespace LORLEVEX.Model.StdDrive
{
    public struct AdcConfigSigValue
    {
        public Guid Value { get; private set; }

        public bool IsValid { get; private set; }

        public AdcConfigSigValue( Guid value, bool isValid )
            : this()
        {
            Value = value;

            // An empty Guid overrides the caller's flag, so (Guid.Empty, true) stores IsValid
            // false.
            if ( value == Guid.Empty )
            {
                isValid = false;
            }

            IsValid = isValid;
        }

        public bool ValidConfigMatch( AdcConfigSigValue otherValue )
        {
            // Two invalid values never match, even when their Guids are equal.
            if ( !IsValid || !otherValue.IsValid )
            {
                return false;
            }

            return Value == otherValue.Value;
        }
    }

    /// <summary>
    /// CRC statistic.
    /// </summary>
    public struct CrcValue
    {
        public uint Value { get; private set; }

        public bool IsValid { get; private set; }

        public CrcValue( uint value, bool isValid )
            : this()
        {
            Value = value;
            IsValid = isValid;
        }

        public override string ToString()
        {
            // Prints only the number; IsValid is not shown.
            return Value.ToString( CultureInfo.CurrentCulture );
        }
    }
}
