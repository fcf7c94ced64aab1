using System;
using System.Collections.Generic;
using TORLELIX.Utility;

namespace TORLELIX.DeviceDataManager.CIPParser
{
    /// <summary>
    /// This class maps the supported CIP data type names to their .NET types
    /// </summary>
    public static class SupportedCIPDataTypes
    {
        //According to the CIP specify the data type in CIP could be 
        //BOOL, BYTE,SINT,INT,DINT,LINT,USINT,UINT,UDINT,ULINT,REAL,LREAL,STIME,DATE,
        // TIME_OF_DAY,DATE_AND_TIME,STRING,BYTE_STRING,SHORT_STRING.

        //In this implementation, the following data type is supported.
        public static readonly String BYTE = "BYTE";
        public static readonly String USINT = "USINT";
        public static readonly String UINT = "UINT";
        public static readonly String WORD = "WORD";
        public static readonly String DWORD = "DWORD";
        public static readonly String LWORD = "LWORD";
        public static readonly String UDINT = "UDINT";

        /// <summary>
        /// The table is built lazily on first access with no locking. The static readonly name
        /// fields are initialised first, so they are never null as keys.
        /// </summary>
        private static Dictionary<String, Type> cipDataTypeMap_;
        private static Dictionary<String, Type> CIPDataTypeMap
        {
            get
            {
                if (cipDataTypeMap_ == null)
                {
                    cipDataTypeMap_ = new Dictionary<String, Type>();
                    CIPDataTypeMap.Add(BYTE, typeof(Byte));
                    CIPDataTypeMap.Add(USINT, typeof(Byte));
                    CIPDataTypeMap.Add(UINT, typeof(UInt16));
                    // The bit-string WORD, DWORD and LWORD names map to unsigned .NET types of the same
                    // width, as do BYTE, USINT, UINT and UDINT.
                    CIPDataTypeMap.Add(WORD, typeof(UInt16));
                    CIPDataTypeMap.Add(UDINT, typeof(UInt32));
                    CIPDataTypeMap.Add(DWORD, typeof(UInt32));
                    CIPDataTypeMap.Add(LWORD, typeof(UInt64));
                }
                return cipDataTypeMap_;
            }
        }

        /// <summary>
        /// Lookup is case-sensitive, so "uint" is rejected. A null name throws
        /// ArgumentNullException from ContainsKey, and any unlisted name throws a plain Exception.
        /// </summary>
        public static Type GetDataType(String cipDataType)
        {
            Type type;
            if (CIPDataTypeMap.ContainsKey(cipDataType))
            {
                type= CIPDataTypeMap[cipDataType];
            }
            else
            {
                throw new Exception(String.Format("The data type {0} can't be recognized.", cipDataType));
            }
            return type;
        }
    }
}
