/*
 * Maps the editor's DataType values to display descriptions, numeric ranges and integer runtime
 * codes, and maps controller type names onto those descriptions. The static constructor fills the
 * tables once; descriptions and ranges are read by dictionary lookup. Runtime codes are converted
 * in both directions by two switch statements that must be kept in step. Transform2PvcDataType
 * returns strings that match the table's descriptions exactly, so its output can be passed to
 * FromDesc.
 */
using System;
using System.Collections.Generic;

namespace JALROTIX.PVcTagEditorPackage.VM
{
    public class DataTypes
    {
        /// <summary>
        /// Has no entry for unsupported, so it holds nine descriptions.
        /// </summary>
        private static Dictionary<DataType, string> _dtTable;
        private static Dictionary<DataType, double> _minTable;
        private static Dictionary<DataType, double> _maxTable;
        static DataTypes()
        {
            _dtTable = new Dictionary<DataType, string>();
            _dtTable.Add(DataType.int16, "16 bit integer");
            _dtTable.Add(DataType.int32, "32 bit integer");
            _dtTable.Add(DataType.real, "Real");
            _dtTable.Add(DataType.String, "String");
            _dtTable.Add(DataType.Boolean, "Boolean");
            _dtTable.Add(DataType.int8, "8 bit integer");
            _dtTable.Add(DataType.uint8, "Unsigned 8 bit integer");
            _dtTable.Add(DataType.uint16, "Unsigned 16 bit integer");
            _dtTable.Add(DataType.uint32, "Unsigned 32 bit integer");

            _minTable = new Dictionary<DataType, double>();
            _maxTable = new Dictionary<DataType, double>();
            _minTable.Add(DataType.int16, (double)(-32768));
            _maxTable.Add(DataType.int16, (double)(32767));
            _minTable.Add(DataType.int32, (double)(-2147483648));
            _maxTable.Add(DataType.int32, (double)(2147483647));
            // The range for real is ±9999999.0 rather than the limits of float or double.
            _minTable.Add(DataType.real, -9999999.0);
            _maxTable.Add(DataType.real, 9999999.0);
            _minTable.Add(DataType.int8, (double)(-128));
            _maxTable.Add(DataType.int8, (double)(127));
            _minTable.Add(DataType.uint8, (double)(0));
            _maxTable.Add(DataType.uint8, (double)(255));
            _minTable.Add(DataType.uint16, (double)(0));
            _maxTable.Add(DataType.uint16, (double)(65535));
            _minTable.Add(DataType.uint32, (double)(0));
            _maxTable.Add(DataType.uint32, (double)(4294967295));
            // unsupported, Boolean and String have both bounds set to 0, so GetMin and GetMax
            // succeed for them but describe a single-point range.
            _maxTable.Add(DataType.unsupported, (double)(0));
            _minTable.Add(DataType.unsupported, (double)(0));
            _maxTable.Add(DataType.Boolean, (double)(0));
            _minTable.Add(DataType.Boolean, (double)(0));
            _maxTable.Add(DataType.String, (double)(0));
            _minTable.Add(DataType.String, (double)(0));
        }
        /// <summary>
        /// Returns the dictionary's live value collection, not a copy.
        /// </summary>
        public static ICollection<string> DescList
        {
            get
            {
                return _dtTable.Values;
            }
        }
        /// <summary>
        /// Linear search with exact, case-sensitive comparison. For example, "Real" gives
        /// DataType.real, while "real" or any unknown text gives unsupported.
        /// </summary>
        public static DataType FromDesc(string desc)
        {
            ICollection<DataType> all = _dtTable.Keys;
            foreach (DataType dt in all)
            {
                if (_dtTable[dt] == desc)
                {
                    return dt;
                }
            }
                return DataType.unsupported;
        }
        /// <summary>
        /// Throws KeyNotFoundException for unsupported, which has no description.
        /// </summary>
        public static string ToDesc(DataType dtype)
        {
            return _dtTable[dtype];
        }

        /// <summary>
        /// Works for every type added in the static constructor, including unsupported; any other
        /// value throws KeyNotFoundException.
        /// </summary>
        public static double GetMin(DataType type)
        {
            return _minTable[type];
        }

        public static double GetMax(DataType type)
        {
            return _maxTable[type];
        }

        /// <summary>
        /// Types not listed, including unsupported, fall through and return 0. GetDataType is the
        /// exact inverse for the nine listed codes, so a round trip such as int32 → 3 → int32 keeps
        /// the type.
        /// </summary>
        public static int GetRuntimeDataType(DataType dtype)
        {
            int rt = 0;
            switch (dtype)
            {
                case DataType.int16:
                    rt = 2;
                    break;
                case DataType.int32:
                    rt = 3;
                    break;
                case DataType.real:
                    rt = 4;
                    break;
                case DataType.String:
                    rt = 8;
                    break;
                case DataType.Boolean:
                    rt = 11;
                    break;
                case DataType.int8:
                    rt = 16;
                    break;
                case DataType.uint8:
                    rt = 17;
                    break;
                case DataType.uint16:
                    rt = 18;
                    break;
                case DataType.uint32:
                    rt = 19;
                    break;
            }

            return rt;
        }

        public static DataType GetDataType(int rtType)
        {
            DataType type = DataType.unsupported;

          
            // Any code other than the nine listed, including 0, gives unsupported.
            switch (rtType)
            {
                case 2:
                    type = DataType.int16;
                    break;
                case 3:
                    type = DataType.int32;
                    break;
                case 4:
                    type = DataType.real;
                    break;
                case 8:
                    type = DataType.String;
                    break;
                case 11:
                    type = DataType.Boolean;
                    break;
                case 16:
                    type = DataType.int8;
                    break;
                case 17:
                    type = DataType.uint8;
                    break;
                case 18:
                    type = DataType.uint16;
                    break;
                case 19:
                    type = DataType.uint32;
                    break;
            }

            return type;
        }

        /// <summary>
        /// Maps controller type names case-insensitively; for example "dint" gives "32 bit
        /// integer", and UDINT, TIME, DATE and DATETIME all share the unsigned 32 bit description.
        /// Any other name gives an empty string, which TagSelectorVM checks to decide whether a tag
        /// can be selected. A null argument throws, because ToUpper is called on it.
        /// </summary>
        public static string Transform2PvcDataType(string dataType)
        {
            switch (dataType.ToUpper())
            {
                case "INT":
                    return "16 bit integer";
                case "DINT":
                    return "32 bit integer";
                case "REAL":
                    return "Real";
                case "STRING":
                    return "String";
                case "BOOL":
                    return "Boolean";
                case "SINT":
                    return "8 bit integer";
                case "USINT":
                    return "Unsigned 8 bit integer";
                case "UINT":
                    return "Unsigned 16 bit integer";
                case "UDINT":
                case "TIME":
                case "DATE":
                case "DATETIME":
                    return "Unsigned 32 bit integer";
            }

            return string.Empty;
        }
 
    }

    

}
