/*
 * Base for all parameter value types. It records the type (as the generic base's CurrentBaseType),
 * byte size, signedness and whether the value is internal or scaled, and declares the operations
 * each subtype implements. Static factories choose the subtype from a descriptor's parameter type.
 * Create builds internal values from bytes, a 32-bit word or a DatumVariant, and CreateScaled
 * builds scaled values from a DatumVariant or a double; both throw ArgumentException for a type
 * outside the listed set. Explicit UInt16 and Int16 conversions expose each subtype's scalers, and
 * equality means Compare returns 0.
 */
using System;
using System.ComponentModel;

using LORLEVEX.Utilities;
using System.Globalization;
using LORLEVEX.Model.DPI.Properties;

#pragma warning disable 1591

namespace LORLEVEX.Model.DPI.BasicParameters
{
    [System.Diagnostics.DebuggerDisplay("{DebuggerDisplayString,nq}")]
    public abstract class DpiParameterData : BaseMultiTypeValue<DpiParameterData>
    {
        public abstract DpiParameterData GetMinimumForDataType();
        public abstract DpiParameterData GetMaximumForDataType();

        public abstract DpiParameterData ScaleValue(UInt16 baseScale,
                                                    UInt16 multScale,
                                                    UInt16 divScale,
                                                    Int16 offsetScale,
                                                    Byte decimalPlaces);

        public abstract Result TryUnscaleValue(UInt16 baseScale,
                                               UInt16 multScale,
                                               UInt16 divScale,
                                               Int16 offsetScale,
                                               Byte decimalPlaces,
                                               out DpiParameterData unscaledValue);

        public abstract Byte[] GetBytesToWrite();
        public abstract UInt32 GetUIntToWrite();
        public abstract Double GetValueAsDouble();

        public abstract override Int32 GetHashCode();

        public abstract override string ToString();

        // leave it to child classes to deal with this dependency
        public abstract DatumVariantType DataUsage { get; }

        public abstract DatumVariant TrendData { get; }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public abstract string DebuggerDisplayString { get; }

        /// <summary>
        /// Byte sizes per type; any type not listed, Invalid included, gets 1, while DpiInvalid
        /// passes 0 to the constructor itself.
        /// </summary>
        public static Byte GetDataSize(DpiParameterType type)
        {
            switch (type)
            {
                case DpiParameterType.Bool_8:
                case DpiParameterType.Byte:
                case DpiParameterType.Char:
                    return 1;

                case DpiParameterType.Bool_16:
                case DpiParameterType.Int16:
                    return 2;

                case DpiParameterType.Bool_32:
                case DpiParameterType.Int32:
                case DpiParameterType.Single:
                    return 4;

                default:
                    return 1;
            }
        }

        protected abstract UInt16 GetGeometricScaler();

        protected abstract Int16 GetArithmaticScaler();
        /* END OF ABSTRACT FUNCTION IMPLEMENTATIONS */

        public DpiParameterType ParameterType
        {
            // The constructor hands the type to the base as a UInt32, so casting CurrentBaseType
            // back yields the DpiParameterType given.
            [System.Diagnostics.DebuggerStepThrough]
            get { return (DpiParameterType)CurrentBaseType; }
        }

        /// <summary>
        /// True for the raw form, such as values read from bytes; false for values scaled with
        /// decimal places. DpiInteger's ScaleValue and TryUnscaleValue throw when called on the
        /// wrong form.
        /// </summary>
        public Boolean IsInternal { get; private set; }

        public Boolean IsSigned { get; private set; }

        public Byte DataSize { get; protected set; }

        internal DpiParameterData(DpiParameterType dataType, Byte dataSize,
                                  Boolean isInternal, Boolean isSigned)
            : base ((UInt32)dataType)
        {
            this.DataSize = dataSize;
            this.IsInternal = isInternal;
            this.IsSigned = isSigned;
        }

        /// <summary>
        /// (UInt16)x returns the subtype's geometric scaler, which DpiInteger keeps above zero, and
        /// (Int16)x returns its arithmetic scaler.
        /// </summary>
        public static explicit operator UInt16 (DpiParameterData value)
        {
            return value.GetGeometricScaler();
        }

        public static explicit operator Int16 (DpiParameterData value)
        {
            return value.GetArithmaticScaler();
        }

        // wraps the format-aware version using the current culture
        public sealed override Result TryCreateFromString(string value,
                                                          out DpiParameterData result)
        {
            return this.TryCreateFromString(value, CultureInfo.CurrentCulture,
                                            out result);
        }

        /// <summary>
        /// Equality follows each subtype's comparison rules; for example, a DpiInvalid equals
        /// anything.
        /// </summary>
        protected override Boolean Equal(DpiParameterData other)
        {
            return Compare(other) == 0;
        }

        /// <summary>
        /// Builds a scaled, non-internal value from a DatumVariant.
        /// </summary>
        public static DpiParameterData CreateScaled(DatumVariant value,
                                            DpiParameterDescriptor descriptor)
        {
            var paramType = descriptor.ParameterType();

            switch (paramType)
            {
                case DpiParameterType.Invalid:
                    return new DpiInvalid(false);

                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                case DpiParameterType.Bool_32:
                    // UInt_64 is cut to its low 32 bits for bit arrays.
                    return new DpiBitArray((UInt32)value.UInt_64,
                                           paramType, false);

                case DpiParameterType.Byte:
                case DpiParameterType.Int16:
                case DpiParameterType.Int32:
                    // With decimal places, the Double field goes through the double constructor
                    // and is fitted to the places (1.5 with 2 places becomes 1.50). Without them,
                    // Int_64 is stored as a whole number, still flagged non-internal.
                    if (descriptor.GetDecimalPlaces() > 0)
                    {
                        return new DpiInteger(value.Double, descriptor);
                    }

                    return new DpiInteger(value.Int_64, descriptor, false);

                case DpiParameterType.Char:
                    // The cast to char keeps only the low 16 bits of the 32-bit value.
                    return new DpiChar((char)(UInt32)value.UInt_64,
                                       false);

                case DpiParameterType.Single:
                    return new DpiReal((float)value.Double, false);

                default:
                    throw new ArgumentException("Descriptor has incorrect " +
                                                "data type.  It should at " +
                                                "least be \"Invalid\"");
            }
        }

        /// <summary>
        /// Like the DatumVariant overload, but integer types always take the double path, so the
        /// value is truncated to the descriptor's decimal places.
        /// </summary>
        public static DpiParameterData CreateScaled(Double value,
                                        DpiParameterDescriptor descriptor)
        {
            DpiParameterType parameterType = descriptor.ParameterType();

            // Int64Double lets the bit-array and char cases take LowerInt32 from the same double
            // value.
            Int64Double temp = new Int64Double
            {
                Double = value
            };

            switch (parameterType)
            {
                case DpiParameterType.Invalid:
                    return new DpiInvalid(false);

                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                case DpiParameterType.Bool_32:
                    return new DpiBitArray((uint)temp.LowerInt32, parameterType,
                                           false);

                case DpiParameterType.Byte:
                case DpiParameterType.Int16:
                case DpiParameterType.Int32:

                    // no need to test for decimal places since "scaled"
                    // values already have decimal places built in
                    return new DpiInteger(value, descriptor);

                case DpiParameterType.Char:
                    return new DpiChar((char)temp.LowerInt32, false);

                case DpiParameterType.Single:
                    return new DpiReal((float)value, false);

                default:
                    throw new ArgumentException("Descriptor has incorrect " +
                                                "data type.  It should at " +
                                                "least be \"Invalid\"");
            }
        }

        /// <summary>
        /// Builds an internal value from a DatumVariant.
        /// </summary>
        public static DpiParameterData Create(DatumVariant value,
                                              DpiParameterDescriptor descriptor)
        {
            DpiParameterType parameterType = descriptor.ParameterType();

            switch (parameterType)
            {
                case DpiParameterType.Invalid:
                    return new DpiInvalid(true);

                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                case DpiParameterType.Bool_32:

                    return new DpiBitArray((UInt32)value.UInt_64,
                                           parameterType, true);

                // For integer types, UInt_64 is cut to 32 bits and, for a signed descriptor,
                // reread as Int32, so 0xFFFFFFFF becomes -1.
                case DpiParameterType.Byte:
                case DpiParameterType.Int16:
                case DpiParameterType.Int32:

                    // never need a decimal place since the information is already "internal"
                    return DpiInteger.GetInternalValue((UInt32)value.UInt_64,
                                                        descriptor);

                case DpiParameterType.Char:
                    return new DpiChar((char)(UInt32)value.UInt_64, true);

                case DpiParameterType.Single:
                    return new DpiReal((float)value.Double, true);

                default:
                    throw new ArgumentException("Descriptor has incorrect " +
                                                "data type.  It should at " +
                                                "least be \"Invalid\"");
            }
        }

        /// <summary>
        /// The word goes through BitConverter in machine byte order and then the byte-array
        /// overload at index 0. On a little-endian machine, a Byte parameter therefore reads the
        /// low 8 bits and an Int16 the low 16.
        /// </summary>
        public static DpiParameterData Create(UInt32 data,
                                              DpiParameterDescriptor descriptor)
        {
            return Create(BitConverter.GetBytes(data), 0, descriptor);
        }

        /// <summary>
        /// Every result here is internal, and each subtype reads its own width from data at
        /// startIndex.
        /// </summary>
        public static DpiParameterData Create(Byte[] data,
                                              Int32 startIndex,
                                              DpiParameterDescriptor descriptor)
        {
            DpiParameterType paramType = descriptor.ParameterType();

            switch (paramType)
            {
                case DpiParameterType.Invalid:
                    return new DpiInvalid(true);

                case DpiParameterType.Bool_8:
                case DpiParameterType.Bool_16:
                case DpiParameterType.Bool_32:

                    return new DpiBitArray(data, startIndex, descriptor);

                case DpiParameterType.Byte:
                case DpiParameterType.Int16:
                case DpiParameterType.Int32:

                    // never need a decimal place
                    return new DpiInteger(data, startIndex, descriptor);

                case DpiParameterType.Char:
                    return new DpiChar(data, startIndex);

                case DpiParameterType.Single:
                    return new DpiReal(data, startIndex);

                default:
                    throw new ArgumentException("Descriptor has incorrect " +
                                                "data type.  It should at " +
                                                "least be \"Invalid\"");
            }
        }
    }
}
