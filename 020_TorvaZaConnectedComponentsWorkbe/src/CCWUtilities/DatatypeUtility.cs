using System;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using System.Reflection;
using SELDALOR.Logger;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWUtilities
{
    public static class DatatypeUtility
    {
        private static CCWLogger _logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Check if the name is a user defined datatype
        /// </summary>
        /// <param name="dataTypeName">datatype name</param>
        /// <returns></returns>
        public static bool IsDataTypeUserDefined(this string dataTypeName)
        {
            // Any name that does not parse as a standard type counts as user defined, including
            // misspelt standard names.
            if (!String.IsNullOrEmpty(dataTypeName) && GetAcfStandardDataType(dataTypeName) == AcfStandardDataType.AnyDefinedType)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get AcfStandardDataType enum value based on string name. Return values are 
        /// enum defined in ZalveLia Workbench. This method should be used for any 
        /// acfstandarddatatype operation instead of Enum.Parse()
        /// </summary>
        /// <param name="dataTypeName">datatype name</param>
        /// <returns>enum AcfStandardDataType</returns>
        public static int GetAcfStandardDataTypeEnum(string dataTypeName)
        {
            return (int)GetAcfStandardDataType(dataTypeName);
        }

        /// <summary>
        /// Get AcfStandardDataType enum value based on string name. Return values are 
        /// enum defined in ZalveLia Workbench. This method should be used for any 
        /// acfstandarddatatype operation instead of Enum.Parse()
        /// </summary>
        /// <param name="dataTypeName">datatype name</param>
        /// <returns>enum AcfStandardDataType</returns>
        public static AcfStandardDataType GetAcfStandardDataType(string dataTypeName)
        {
            // UDT is the fallback, so any unparseable name maps to UDT.
            AcfStandardDataType dataTypeEnum = AcfStandardDataType.AnyDefinedType;

            try
            {
                // Parsing ignores case, so "dint" and "DINT" give the same value. A null name
                // raises ArgumentNullException, which derives from ArgumentException and so also
                // falls back to UDT. A numeric string is accepted as the matching enum value, even
                // when that number is not a defined member.
                dataTypeEnum = (AcfStandardDataType)Enum.Parse(typeof(AcfStandardDataType), dataTypeName, true);
            }
            catch (ArgumentException ae)
            {
                _logger.DebugFormat("Failed to parse {0} to AcfStandardDataType: {1}", dataTypeName, ae.Message);
            }

            return dataTypeEnum;
        }

        /// <summary>
        /// Gather data type size form current compiler driver.
        /// </summary>
        /// <param name="dataType">IAcfDataType</param>
        /// <returns>Int value of data size</returns>
        public static int GetDataTypeSize(IAcfDataType dataType)
        {
            if (dataType != null)
            {
                AcfStandardDataType standardType = dataType.StandardDataType;

                switch (standardType)
                {
                    case AcfStandardDataType.String:
                        // Strings report the memory length the data type declares instead of a
                        // fixed size.
                        return dataType.MemoryLength;
                    case AcfStandardDataType.Array:
                        IIsa5ArrayType aryType = dataType as IIsa5ArrayType;
                        if (aryType != null && aryType.Fields != null)
                        {
                            // An array's size is its element size times its field count; for
                            // example, 10 DINT fields give 4 × 10 = 40 bytes. An unsized element
                            // gives a negative product.
                            return GetDataTypeSize(aryType.ElementDataType) * aryType.Fields.Count;
                        }
                        else
                        {
                            // -1 signals an unknown size throughout this class; callers must treat
                            // any non-positive result as unsupported.
                            return -1;
                        }
                    default:
                        return GetBasicDataTypeSize(dataType.StandardDataType);
                }
            }
            return -1;
        }

        /// <summary>
        /// Gather data type size form current compiler driver.
        /// </summary>
        /// <param name="dataType">IAcfDataType</param>
        /// <returns>Int value of data size</returns>
        public static int GetDataTypeSizeForModbus(IAcfDataType dataType)
        {
            if (dataType != null)
            {
                AcfStandardDataType standardType = dataType.StandardDataType;

                switch (standardType)
                {
                    case AcfStandardDataType.String:
                        return dataType.MemoryLength;
                    case AcfStandardDataType.Array:
                        IIsa5ArrayType aryType = dataType as IIsa5ArrayType;
                        if (aryType != null && aryType.Fields != null)
                        {
                            // Array elements are sized with the Modbus table, so an array of TIME
                            // or DATE gets no positive size, just like a scalar TIME or DATE.
                            return GetDataTypeSizeForModbus(aryType.ElementDataType) * aryType.Fields.Count;
                        }
                        else
                        {
                            return -1;
                        }
                    default:
                        // The Modbus table differs from the general one only in leaving out TIME
                        // and DATE, which return -1 here.
                        return GetBasicDataTypeSizeForModbus(dataType.StandardDataType);
                }
            }
            return -1;
        }

        /// <summary>
        /// Return size of AcfStandardDataType other than
        /// string and array type.
        /// </summary>
        /// <param name="dataType">AcfStandardDataType</param>
        /// <returns></returns>
        public static int GetBasicDataTypeSize(AcfStandardDataType dataType)
        {
            // Sizes are in bytes, and BOOL occupies a whole byte here.
            switch (dataType)
            {
                case AcfStandardDataType.Bool:
                case AcfStandardDataType.SInt:
                case AcfStandardDataType.Byte:
                case AcfStandardDataType.USInt:
                    return 1;
                case AcfStandardDataType.Int:
                case AcfStandardDataType.Word:
                case AcfStandardDataType.UInt:
                    return 2;
                case AcfStandardDataType.Dint:
                case AcfStandardDataType.Time:
                case AcfStandardDataType.Date:
                case AcfStandardDataType.Real:
                case AcfStandardDataType.DWord:
                case AcfStandardDataType.UDInt:
                    return 4;
                case AcfStandardDataType.Lint:
                case AcfStandardDataType.LReal:
                case AcfStandardDataType.LWord:
                case AcfStandardDataType.ULInt:
                    return 8;
                default:
                    // Strings, arrays, UDTs and any other unlisted type have no fixed size and
                    // return -1.
                    return -1;
            }
        }

        /// <summary>
        /// Return size of AcfStandardDataType other than
        /// string and array type.
        /// </summary>
        /// <param name="dataType">AcfStandardDataType</param>
        /// <returns></returns>
        public static int GetBasicDataTypeSizeForModbus(AcfStandardDataType dataType)
        {
            // Same byte sizes as GetBasicDataTypeSize, except that TIME and DATE are deliberately
            // not listed.
            switch (dataType)
            {
                case AcfStandardDataType.Bool:
                case AcfStandardDataType.SInt:
                case AcfStandardDataType.Byte:
                case AcfStandardDataType.USInt:
                    return 1;
                case AcfStandardDataType.Int:
                case AcfStandardDataType.Word:
                case AcfStandardDataType.UInt:
                    return 2;
                case AcfStandardDataType.Dint:
                case AcfStandardDataType.Real:
                case AcfStandardDataType.DWord:
                case AcfStandardDataType.UDInt:
                    return 4;
                case AcfStandardDataType.Lint:
                case AcfStandardDataType.LReal:
                case AcfStandardDataType.LWord:
                case AcfStandardDataType.ULInt:
                    return 8;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Check if the data type is AcfStandardDataType _BaisDataType
        /// </summary>
        /// <param name="dataType">AcfStandardDataType</param>
        /// <returns></returns>
        public static bool IsBasicDataType(AcfStandardDataType dataType)
        {
            // These are the same seventeen types that GetBasicDataTypeSize gives a positive size.
            switch (dataType)
            {
                case AcfStandardDataType.Bool:
                case AcfStandardDataType.SInt:
                case AcfStandardDataType.Int:
                case AcfStandardDataType.Dint:
                case AcfStandardDataType.Lint:
                case AcfStandardDataType.Time:
                case AcfStandardDataType.Date:
                case AcfStandardDataType.Real:
                case AcfStandardDataType.LReal:
                case AcfStandardDataType.Byte:
                case AcfStandardDataType.Word:
                case AcfStandardDataType.DWord:
                case AcfStandardDataType.LWord:
                case AcfStandardDataType.USInt:
                case AcfStandardDataType.UInt:
                case AcfStandardDataType.UDInt:
                case AcfStandardDataType.ULInt:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Check if the array is boolean array
        /// </summary>
        /// <param name="dataType">IAcfDataType of arry</param>
        /// <returns></returns>
        public static Boolean IsBoolArray(IAcfDataType dataType)
        {
            if (dataType != null)
            {
                if (dataType.StandardDataType == AcfStandardDataType.Array)
                {
                    IIsa5ArrayType aryType = dataType as IIsa5ArrayType;
                    // Fields must be present, but ElementDataType is dereferenced without a null
                    // check.
                    if (aryType != null && aryType.Fields != null && aryType.ElementDataType.StandardDataType == AcfStandardDataType.Bool)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Check Modbus support for array subelement
        /// </summary>
        /// <param name="dataType">IAcfDataType</param>
        /// <returns></returns>
        public static bool IsArraySubElementSupportedForModbus(IAcfDataType dataType)
        {
            if (dataType != null)
            {
                if (dataType.StandardDataType == AcfStandardDataType.Array)
                {
                    IIsa5ArrayType aryType = dataType as IIsa5ArrayType;
                    if (aryType != null
                        && DatatypeUtility.GetBasicDataTypeSizeForModbus(aryType.ElementDataType.StandardDataType) > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
