/*
 * Gathers static helpers for the device's Modbus server mapping: reading and checking Modbus
 * address strings, deciding which variable types and array shapes may be mapped, working out how
 * many coils or registers a mapping occupies, and storing the mapping table as XML in the project
 * folder. Address checks run from the address string through GetRegisterTypeFromMBAddr and
 * GetPDUAddressFromMBAddr into GetUsedAddresses and IsAddrssUsed, which CanAddMapping combines to
 * find overlaps. The file helpers work on MbSrvConf.xml and MbSrvConf_target.xml in the folder
 * from GetXmlFileFullPath: SaveToXMLFile writes the first, UpdateTargetFile and ClearTargetFile
 * maintain the second, and IsTargetFileUpToDate compares the two. The only shared state is the
 * lazily created logger and the SkipSaveToFileDuringExport flag.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using SELDALOR.Logger;
    using SELDALOR.Micro800.Globalization;
    using TorvaZa.ConnectedComponentsWorkbench;
    using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
    using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;
    using System.Xml;

    /// <summary>
    /// Has no instance state: every member is static, so callers use the class as a set of helper
    /// functions.
    /// </summary>
    public class MappingUtility
    {
        /// <summary>
        /// Backing field for the Logger property; it stays null until the first log call creates
        /// it.
        /// </summary>
        private static CCWLogger logger;
        /// <summary>
        /// Upper bound on the array dimensions accepted for Modbus mapping.
        /// IsArrayDimensionSupported lets arrays with up to this many dimensions through, so a
        /// four-dimensional array is rejected.
        /// </summary>
        public const int mbArrayMaximumDimension = 3;
        /// <summary>
        /// Suffix added to the configuration file name when SaveToXMLFile backs the file up before
        /// deleting it for an empty mapping table.
        /// </summary>
        private const string BAKExt = ".BAK";
        /// <summary>
        /// Address suggested for numeric types of 16 bits and wider. The leading 4 selects holding
        /// registers in GetRegisterTypeFromMBAddr, and the remaining 00001 gives PDU address 0.
        /// </summary>
        private const string DefaultHoldingRegistersAddress = "400001";
        /// <summary>
        /// Address suggested for all other types. The leading 0 selects coils, and 00001 again
        /// gives PDU address 0.
        /// </summary>
        private const string DefaultCoilAddress = "000001";

        /// <summary>
        /// Creates the logger on first access, for the type that declares this getter
        /// (MappingUtility), and reuses it after that. The attribute hides the property from the
        /// debugger's variable views.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                if (logger == null)
                {
                    logger = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }

        /// <summary>
        /// When set, SaveToXMLFile returns at once and writes nothing. This also makes
        /// ExportMBConfiguration do nothing.
        /// </summary>
        public static bool SkipSaveToFileDuringExport { get; set; }

        /// <summary>
        /// Returns false for a null or empty path as well as for a missing file, so callers need no
        /// separate argument check.
        /// </summary>
        public static bool XMLFileExist(string xmlFileFullPath)
        {
            if (!string.IsNullOrEmpty(xmlFileFullPath) && File.Exists(xmlFileFullPath))
            {
                return true;
            }
            return false;
        }

        // The first param, 'mbAddr',  is 6-digit string
        // The second param, 'mapping', is the instance of IModbusAddrMapItem.
        // The third param, 'mbMapTable', is the instance of IMBAddrMapTable.
        // If new mbAddr and mbLength won't cause the conflicts with other mappings, return true, otherwise, return false.
        public static bool CanAddMapping(string mbAddr, IModbusAddrMapItem mapping, IMBAddrMapTable mbMapTable)
        {
            // If any input is missing, the address cannot be checked, so it is treated as not
            // addable.
            if ((mbMapTable == null) || (mapping == null) || string.IsNullOrEmpty(mbAddr))
            {
                Logger.Debug("Invalid parameters");
                return false;
            }

            bool retValue = true;
            ushort pduAddr = 0;
            // The PDU address is the number after the register-type prefix, minus one. For 400010
            // it is 9, and the prefix 4 gives HOLDING_REGISTERS.
            if (GetPDUAddressFromMBAddr(mbAddr, out pduAddr))
            {
                ModbusServerRegisterType regType = GetRegisterTypeFromMBAddr(mbAddr);
                // Collects the entries already placed at exactly this register type and PDU
                // address. Entries with an empty ModbusAddress are unplaced and are ignored.
                IEnumerable<ModbusServerMapping> mbMapItems = mbMapTable.MappingTable.Where(
                        delegate(ModbusServerMapping v)
                        {
                            return (v.PDUAddress == pduAddr) && (!string.IsNullOrEmpty(v.ModbusAddress)) && (v.RegisterType == regType);
                        });
                // A conflict exists if more than one entry starts at this address, or if
                // IsAddrssUsed finds an overlap anywhere in the span of the given mapping.
                // IsAddrssUsed skips the given mapping itself, so an overlap with only its own
                // current position is not a conflict.
                if ((mbMapItems.Count() > 1) || IsAddrssUsed(regType, pduAddr, mapping, mbMapTable))
                {
                    retValue = false;
                    // The conflict is lifted only in one case. The requested address string must
                    // occur at most once in the whole table, and one of the matched entries must
                    // have a stored address whose number after the prefix, minus one, falls
                    // outside 0 to 65535.
                    foreach (ModbusServerMapping mbMap in mbMapItems)
                    {
                        uint modbusAddress = Utility.UInt32Parse(mbMap.ModbusAddress.Remove(0, 1)) - 1;
                        if (mbMapTable.MappingTable.Count(delegate(ModbusServerMapping v) { return v.ModbusAddress == mbAddr; }) <= 1)
                        {
                            if (modbusAddress < 0 || modbusAddress > 0xFFFF)
                            {
                                retValue = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // An address shorter than five characters, or one past PDU 65535, cannot be
                // placed, so it is refused.
                Logger.DebugFormat("Failed to get pduAddr from {0}", mbAddr);
                retValue = false;
            }
            return retValue;
        }

        /// <summary>
        /// Reports whether the value fits an unsigned 16-bit number by letting Convert.ToUInt16
        /// throw OverflowException. For example, -1 and 65536 give false, while 0 and 65535 give
        /// true; the converted value is discarded.
        /// </summary>
        private static bool IntToUShort(int input)
        {
            bool retVal = false;
            try
            {
                Convert.ToUInt16(input);
                retVal = true;
            }
            catch (OverflowException)
            {
            }
            return retVal;
        }

        /// <summary>
        /// Returns true when either the element type or the array sub-element type is Bool, SInt,
        /// Byte or USInt. These are the same scalar types that IsValidDataType keeps out of input
        /// and holding registers. A null info gives false.
        /// </summary>
        public static bool IsOfBasicDataType(IMBVarTypeInfo iMbVarTypeInfo)
        {
            if (iMbVarTypeInfo == null) { return false;}

            if (iMbVarTypeInfo.ElemDataType.Equals(AcfStandardDataType.Bool) || iMbVarTypeInfo.ElemDataType.Equals(AcfStandardDataType.SInt) || iMbVarTypeInfo.ElemDataType.Equals(AcfStandardDataType.Byte) || iMbVarTypeInfo.ElemDataType.Equals(AcfStandardDataType.USInt)
                || iMbVarTypeInfo.SubElemDataType.Equals(AcfStandardDataType.Bool) || iMbVarTypeInfo.SubElemDataType.Equals(AcfStandardDataType.SInt) || iMbVarTypeInfo.SubElemDataType.Equals(AcfStandardDataType.Byte) || iMbVarTypeInfo.SubElemDataType.Equals(AcfStandardDataType.USInt))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The returned string is the project folder from the shell utilities service, not a file.
        /// Callers combine it with MbSrvConf.xml or MbSrvConf_target.xml. An empty string means the
        /// service or the path is unavailable, and each caller in this class checks for that before
        /// building file names.
        /// </summary>
        public static string GetXmlFileFullPath()
        {           
            // Get MB map file path
            string xmlFilePath = string.Empty;
            ICCWShellUtilities ccwShellUtilities = CCWSingletons.CCWSingleton.Instance.GetServiceProvider(CCWSingletons.CCWSingleton.Provider_CCWShellUtilities) as ICCWShellUtilities;
            if (ccwShellUtilities != null)
            {
                string mapFilePath = ccwShellUtilities.GetMicro800ProjectPath();
                if (!string.IsNullOrEmpty(mapFilePath))
                {
                    xmlFilePath = mapFilePath;
                }
                else
                {
                    Logger.Error("Failed to get MB map file path");
                }
            }

            return xmlFilePath;
        }


        /// <summary>
        /// Builds a declaration-like text from the sub-element type and the bounds. For example, an
        /// Int array with dimensions 0..9 and 1..3 gives Int[0..9,1..3]. A null dimension entry
        /// leaves its slot empty but keeps the comma, and a non-array falls back to the info
        /// object's ToString.
        /// </summary>
        public static string GetArrayDataTypeName(IMBVarTypeInfo mbVarInfo)
        {
            if (mbVarInfo == null)
            {
                return string.Empty;
            }

            string arrayDataTypeStr = string.Empty;
            if (mbVarInfo.IsArrayType)
            {
                string datatype = mbVarInfo.SubElemDataType.ToString();

                int dimension = 0;
                if (mbVarInfo.ArrayDimensionInfo != null)
                {
                    dimension = mbVarInfo.ArrayDimensionInfo.Count();
                }

                arrayDataTypeStr = datatype + '[';
                for (int i = 0; i < dimension; i++)
                {
                    string dimension_str = string.Empty;
                    if (mbVarInfo.ArrayDimensionInfo[i] != null)
                    {
                        dimension_str = mbVarInfo.ArrayDimensionInfo[i].Lower.ToString() + ".." + mbVarInfo.ArrayDimensionInfo[i].Upper.ToString();
                    }
                    // Determine whether a comma should be appended at the end of the string
                    if (i != (dimension - 1))
                    {
                        dimension_str += ",";
                    }
                    arrayDataTypeStr += dimension_str;
                }
                arrayDataTypeStr += ']';
            }
            else
            {
                arrayDataTypeStr = mbVarInfo.ToString();
            }
            return arrayDataTypeStr;
        }


        /// <summary>
        /// Returns the text before the first '[' when the name contains both brackets, so arr[3]
        /// gives arr. A name without both brackets gives an empty string, not the name itself.
        /// </summary>
        public static string GetArrayParentName(string variable)
        {
            string parentName = string.Empty;
            if (variable.Contains('[') && variable.Contains(']'))
            {
                parentName = variable.Substring(0, variable.IndexOf('['));
            }
            return parentName;
        }


        /// <summary>
        /// Treats any name that contains both '[' and ']' as an array sub-element, using the same
        /// test as GetArrayParentName.
        /// </summary>
        public static bool IsSubElement(string variable)
        {
            if (variable.Contains('[') && variable.Contains(']'))
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Gives the element type of an array variable, and null for a variable of any other type.
        /// </summary>
        public static IAcfDataType GetSubElementTypeForArray(IAcfVariable acfVariable)
        {
            IAcfDataType subElementDataType = null;

            if (acfVariable.DataType.StandardDataType == AcfStandardDataType.Array)
            {
                ZalveLia.ObviFen.Control.IIsa5ArrayType isa5ArrayType = (ZalveLia.ObviFen.Control.IIsa5ArrayType)acfVariable.DataType;
                if (isa5ArrayType != null)
                {
                    subElementDataType = isa5ArrayType.ElementDataType;
                }
            }

            return subElementDataType;
        }


        /// <summary>
        /// Returns null when the file is missing or cannot be loaded or parsed. The error is
        /// logged, not thrown.
        /// </summary>
        public static XmlDocument LoadXmlFile(string fileName)
        {
            if (!File.Exists(fileName)) { return null;}

            try
            {
                XmlDocument xmlConfDoc = new XmlDocument();
                // With no resolver set, external DTDs or entities that the file refers to are not
                // fetched during loading.
                xmlConfDoc.XmlResolver = null;
                xmlConfDoc.Load(fileName);
                return xmlConfDoc;
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Failed to load XML file {0}:\r\n{1}", fileName, ex.Message);
            }
            return null;
        }


        /// <summary>
        /// Passes on the size that the type info reports, and 0 for a null info. GetMBAddrSpan and
        /// IsValidDataType build on this value, so a null info gives a span of 0.
        /// </summary>
        public static int GetDataTypeSize(IMBVarTypeInfo mbVarInfo)
        {
            int dataTypeSize = 0;
            if (mbVarInfo != null)
            {
                dataTypeSize =  mbVarInfo.DataTypeSize;
            }
            return dataTypeSize;
        }


        /// <summary>
        /// Arrays go through the full array checks in IsSupportedArrayType, while scalars only need
        /// a standard type that the enum overload accepts. When a scalar fails, errorDes names the
        /// type's enum name in upper case. A null variable returns false with an empty message.
        /// </summary>
        public static bool IsSupportedDataType(ZalveLia.Acf.Control.Imperative.IAcfVariableAccess variable, out string errorDes)
        {
            errorDes = string.Empty;
            if (variable == null)
            {
                return false;
            }

            bool isSupported = false;
            if (variable.DataType.StandardDataType == AcfStandardDataType.Array)
            {
                isSupported = IsSupportedArrayType(variable, out errorDes);
            }
            else
            {
                isSupported = IsSupportedDataType(variable.DataType.StandardDataType);
                if (!isSupported)
                {
                    errorDes = string.Format(DataAndMetadataRes.MBMappingDataTypeUnsupportedMessage, variable.DataType.StandardDataType.ToString().ToUpperInvariant());
                }
            }

            return isSupported;
        }


        /// <summary>
        /// Runs its checks in a fixed order and stops at the first failure. First the type name
        /// must resolve to a supported standard type, then the array may have at most three
        /// dimensions, then DatatypeUtility must accept the sub-element type. Each failure sets its
        /// own message, and a non-array variable returns false with an empty message.
        /// </summary>
        public static bool IsSupportedArrayType(ZalveLia.Acf.Control.Imperative.IAcfVariableAccess iAcfVariableAccess, out string errorDes)
        {
            errorDes = string.Empty;

            if (IsUserDefinedDataType(iAcfVariableAccess.Variable.DataType.Name))
            {
                errorDes = string.Format(DataAndMetadataRes.MBMappingSubElementDataTypeMessage, iAcfVariableAccess.Variable.ToString());
                return false;
            }

            if (iAcfVariableAccess.Variable.DataType.StandardDataType == AcfStandardDataType.Array)
            {
                if (!IsArrayDimensionSupported(iAcfVariableAccess.Variable))
                {
                    errorDes = DataAndMetadataRes.MBMappingSupportedArrayDimensionTypeMessage;
                    return false;
                }

                if (!TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.DatatypeUtility.IsArraySubElementSupportedForModbus(iAcfVariableAccess.Variable.DataType))
                {
                    errorDes = string.Format(DataAndMetadataRes.MBMappingSubElementDataTypeMessage, iAcfVariableAccess.Variable.ToString());
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Any non-empty type name that GetAcfStandardDataType does not turn into a supported
        /// standard type counts as user-defined. Null or empty names are not.
        /// </summary>
        public static bool IsUserDefinedDataType(string dataTypeName)
        {
            if (string.IsNullOrEmpty(dataTypeName))
            {
                return false;
            }

            return !IsSupportedDataType(dataTypeName);
        }


        /// <summary>
        /// Only types that expose an array dimension collection can pass, and only with at most
        /// mbArrayMaximumDimension dimensions. Non-array types and a null collection return false.
        /// </summary>
        public static bool IsArrayDimensionSupported(IAcfVariable iAcfVariable)
        {
            IAcfArrayDimensionCollectonProvider iAcfArrayDimensionCollectonProvider = iAcfVariable.DataType as IAcfArrayDimensionCollectonProvider;
            if (iAcfArrayDimensionCollectonProvider != null)
            {
                IAcfCollection<IAcfArrayDimension> iAcfArrayDimensions = iAcfArrayDimensionCollectonProvider.ArrayDimensions;
                if ((iAcfArrayDimensions != null) && (iAcfArrayDimensions.Count <= mbArrayMaximumDimension))
                {
                    return true;
                }
            }
            return false;
        }

        // Verify whether the given type is one supported type of Modbus server in current Micro800.
        public static bool IsSupportedDataType(AcfStandardDataType dataType)
        {
            // Array is accepted here as a container only. IsValidDataType passes the sub-element
            // type for arrays, and IsSupportedArrayType checks element types itself.
            if (dataType == AcfStandardDataType.Array)
            {
                return true;
            }

            // Every other type is supported exactly when DatatypeUtility reports a positive Modbus
            // size for it. A size of zero or less means unsupported.
            if (DatatypeUtility.GetBasicDataTypeSizeForModbus(dataType) > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Resolves the name to a standard type through DatatypeUtility, then applies the enum
        /// overload to the result.
        /// </summary>
        public static bool IsSupportedDataType(string dataType)
        {
            bool retVal = false;
            AcfStandardDataType acfType = DatatypeUtility.GetAcfStandardDataType(dataType);
            if (dataType != null)
            {
                retVal = IsSupportedDataType(acfType);
            }

            return retVal;
        }


        /// <summary>
        /// Top-level variables pass as long as they exist and are not deleted. Only a variable
        /// whose parent is another variable goes through the sub-element rules, in this order:
        /// parent of a user-defined type, parent not an array, parent with more than three
        /// dimensions, a nested sub-element, and finally a sub-element type with no Modbus size.
        /// The first rule that fails decides the message.
        /// </summary>
        public static bool IsSupportedSubElement(IAcfVariable dataVariable, out string errorDes)
        {
            errorDes = string.Empty;
            
            if ((dataVariable == null) || (dataVariable.Status == AcfElementStatus.Deleted))
            {
                errorDes = DataAndMetadataRes.MBMappingVariableNotSupportedMesssge;
                return false;
            }

            IAcfVariable parentVar = dataVariable.Parent as IAcfVariable;
            if (parentVar != null)
            {
                if (IsUserDefinedDataType(parentVar.DataType.Name))
                {
                    errorDes = DataAndMetadataRes.MBMappingSubElementNotSupportMessage;
                    return false;
                }

                // If subelement's parent is not an array then it is not supported
                if (parentVar.DataType.StandardDataType != AcfStandardDataType.Array)
                {
                    errorDes = string.Format(DataAndMetadataRes.MBMappingNotArraySubElementMessage, parentVar.DataType.StandardDataType.ToString().ToUpperInvariant());
                    return false;
                }

                // If subelement's parent array has more than 3 dimensions then it is not supported
                if (!IsArrayDimensionSupported(parentVar))
                {
                    errorDes = string.Format(DataAndMetadataRes.MBMappingArrayDimensionLargeSubElementMessage, parentVar.Name);
                    return false;
                }

                // If subelement's parent is itself a sub element then it is not supported
                if (parentVar.Parent is IAcfVariable)
                {
                    errorDes = DataAndMetadataRes.MBMappingSubElementNotSupportMessage;
                    return false;
                }

                // Check if variable's datatype is supported
                if (DatatypeUtility.GetBasicDataTypeSizeForModbus(dataVariable.DataType.StandardDataType) <= 0)
                {
                    errorDes = DataAndMetadataRes.MBMappingSubElementNotSupportMessage;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Translates the register type into ModbusDataTypeEnum. Its numeric values 0, 1, 3 and 4
        /// match the leading address digits that GetRegisterTypeFromMBAddr reads. Any other
        /// register type becomes NOT_DEFINED.
        /// </summary>
        public static ModbusDataTypeEnum GetModbusDataTypeAttribute(ModbusServerRegisterType RegisterType)
        {
            switch (RegisterType)
            {
                case ModbusServerRegisterType.COILS:
                    return ModbusDataTypeEnum.COILS;
                case ModbusServerRegisterType.DISCRETES_INPUTS:
                    return ModbusDataTypeEnum.DISCRETES_INPUTS;
                case ModbusServerRegisterType.HOLDING_REGISTERS:
                    return ModbusDataTypeEnum.HOLDING_REGISTERS;
                case ModbusServerRegisterType.INPUT_REGISTERS:
                    return ModbusDataTypeEnum.INPUT_REGISTERS;
                default:
                    return ModbusDataTypeEnum.NOT_DEFINED;
            }
        }

        /// <summary>
        /// Returns true only when a symbol table path can be built from the folder and the
        /// resource, and that file exists on disk.
        /// </summary>
        public static bool SymbolTableExist(string mapFilePath, IAcfResource resource)
        {
            bool retVaule = false;
            string symbolsTablePath = GetSymbolTableFullPath(mapFilePath, resource);

            if (string.IsNullOrEmpty(symbolsTablePath))
            {
                retVaule = false;
            }
            else if (File.Exists(symbolsTablePath))
            {
                retVaule = true;
            }
            else
            {
                retVaule = false;
            }

            return retVaule;
        }

        /// <summary>
        /// Joins folder, configuration name, resource name and file name into one path. For folder
        /// P, configuration Cfg and resource Res the result is P\Cfg\Res\Res_SymbolsDebug.xtc. An
        /// empty folder or a null resource gives an empty string.
        /// </summary>
        private static string GetSymbolTableFullPath(string mapFilePath, IAcfResource resource)
        {
            string symbolsTablePath = string.Empty;
            if (!string.IsNullOrEmpty(mapFilePath) && (resource != null))
            {
                // The configuration name comes from the first configuration element of the
                // resource. If the resource has none, First throws InvalidOperationException.
                string configName = null;
                // Get the configuration
                configName = resource.GetThreadElements<ZalveLia.Acf.Control.Iec61131.IAcfConfiguration>().First().Name;

                // The symbol table file is named after the resource and lies in the resource's folder of the configuration.
                symbolsTablePath = Path.Combine(
                    Path.Combine(Path.Combine(mapFilePath, configName), resource.Name),
                    resource.Name + "_SymbolsDebug.xtc");
            }

            return symbolsTablePath;
        }


        /// <summary>
        /// Chooses the copy mode from the array's element type. Bool arrays pack eight bits into
        /// one bit and one-byte elements copy bytes. 16-, 32- and 64-bit elements use the matching
        /// word copy, with Real counted as 32 bits and LReal as 64. Non-array types, arrays without
        /// Fields and unlisted element types all fall back to BYTE_COPY.
        /// </summary>
        private static ModbusDataTypeConversion GetArrayCopyType(IAcfDataType dataType)
        {
            if (dataType.StandardDataType == AcfStandardDataType.Array)
            {
                if (DatatypeUtility.IsBoolArray(dataType))
                {
                    return ModbusDataTypeConversion.EIGHT_BITS_TO_ONE_BIT;
                }
                else
                {
                    ZalveLia.ObviFen.Control.IIsa5ArrayType isa5ArrayType = dataType as ZalveLia.ObviFen.Control.IIsa5ArrayType;
                    if ((isa5ArrayType != null) && (isa5ArrayType.Fields != null))
                    {
                        if (isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.SInt
                            || isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.USInt
                            || isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.Byte)
                        {
                            return ModbusDataTypeConversion.BYTE_COPY;
                        }
                        else if (isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.Int
                                    || isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.UInt
                                    || isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.Word)
                        {
                            return ModbusDataTypeConversion.BITS_16_COPY;
                        }
                        else if (isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.Dint
                                    || isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.UDInt
                                    || isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.DWord
                                    || isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.Real)
                        {
                            return ModbusDataTypeConversion.BITS_32_COPY;
                        }
                        else if (isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.Lint
                                    || isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.ULInt
                                    || isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.LWord
                                    || isa5ArrayType.ElementDataType.StandardDataType == AcfStandardDataType.LReal)
                        {
                            return ModbusDataTypeConversion.BITS_64_COPY;
                        }

                        return ModbusDataTypeConversion.BYTE_COPY;
                    }
                    else
                    {
                        return ModbusDataTypeConversion.BYTE_COPY;
                    }
                }
            }
            else
            {
                return ModbusDataTypeConversion.BYTE_COPY;
            }
        }


        /// <summary>
        /// Returns the ModbusDataTypeConversion value as an int. Bool scalars give 1 and arrays use
        /// GetArrayCopyType. Other types map their Modbus size of 1, 2, 4 or 8 to 0, 2, 3 or 4. A
        /// size of 3, or any other size, gives 0, the same number as BYTE_COPY.
        /// </summary>
        public static int GetDataTypeConversion( IAcfDataType dataType)
        {
            if (dataType.StandardDataType == AcfStandardDataType.Bool)
            {
                return (int)ModbusDataTypeConversion.EIGHT_BITS_TO_ONE_BIT;
            }
            else if (dataType.StandardDataType == AcfStandardDataType.Array)
            {
                return (int)GetArrayCopyType(dataType);
            }
            else
            {
                int dataTypeSize = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.DatatypeUtility.GetDataTypeSizeForModbus(dataType);
                int returnValue = 0;
                switch (dataTypeSize)
                {
                    case 1:
                        returnValue = (int)ModbusDataTypeConversion.BYTE_COPY;
                        break;

                    case 2:
                        returnValue = (int)ModbusDataTypeConversion.BITS_16_COPY;
                        break;

                    case 3:
                        break;

                    case 4:
                        returnValue = (int)ModbusDataTypeConversion.BITS_32_COPY;
                        break;

                    case 8:
                        returnValue = (int)ModbusDataTypeConversion.BITS_64_COPY;
                        break;

                    default:
                        break;
                }
                return returnValue;
            }
        }


        /// <summary>
        /// Builds a name that includes the owning POU: a variable x declared in POU Main gives
        /// x@Main. A sub-element gets its parent's name followed directly by its own, so child B of
        /// parent A in POU P gives AB@P. A variable with neither kind of parent keeps its bare
        /// name, and a null or deleted variable gives an empty string.
        /// </summary>
        public static string GetVariableName(IAcfVariable acfVar)
        {
            string varName = string.Empty;
            if ((acfVar != null) && (acfVar.Status != AcfElementStatus.Deleted))
            {
                string name = acfVar.Name;
                if (acfVar.Parent is IAcfVariable)
                {
                    IAcfVariable parent = acfVar.Parent as IAcfVariable;
                    varName = parent.Name + name;
                    if ((parent.Parent is IAcfPou))
                    {
                        varName = varName + '@' + (parent.Parent as IAcfPou).Name;
                    }
                }
                else if (acfVar.Parent is IAcfPou)
                {
                    varName = name + '@' + (acfVar.Parent as IAcfPou).Name;
                }
                else
                {
                    varName = name;
                }
            }
            return varName;
        }


        /// <summary>
        /// Climbs through array parents recursively until it reaches a variable whose parent is not
        /// a variable, then returns the name of that parent. A sub-element of a non-array variable
        /// gives an empty string, as does a null variable.
        /// </summary>
        public static string GetVariableParentName(IAcfVariable acfVariable)
        {
            if (acfVariable == null)
            {
                return string.Empty;
            }

            if (acfVariable.Parent is IAcfVariable)
            {
                var pv = acfVariable.Parent as IAcfVariable;
                if (pv.DataType.StandardDataType == AcfStandardDataType.Array)
                {
                    return GetVariableParentName(pv);
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return GetParentName(acfVariable);
            }
        }


        /// <summary>
        /// Returns the name of the immediate parent when that parent is a named part. A null or
        /// deleted variable, or a parent with no name, gives an empty string.
        /// </summary>
        public static string GetParentName(IAcfVariable acfVar)
        {
            string parentName = string.Empty;
            if ((acfVar != null) && (acfVar.Status != AcfElementStatus.Deleted))
            {
                IAcfNamedPart parent = acfVar.Parent as IAcfNamedPart;
                if (parent != null)
                {
                    parentName = parent.Name;
                }
            }
            return parentName;
        }


        /// <summary>
        /// Reads only the first character: 0 means coils, 1 discrete inputs, 3 input registers and
        /// 4 holding registers. Any other first character, and a null or empty string, defaults to
        /// coils, so 200001 is reported as a coil address.
        /// </summary>
        public static ModbusServerRegisterType GetRegisterTypeFromMBAddr(string mbAddr)
        {
            ModbusServerRegisterType registerType = ModbusServerRegisterType.COILS;

            if (!string.IsNullOrEmpty(mbAddr))
            {
                switch (mbAddr[0])
                {
                    case '0':
                        registerType = ModbusServerRegisterType.COILS;
                        break;
                    case '1':
                        registerType = ModbusServerRegisterType.DISCRETES_INPUTS;
                        break;
                    case '3':
                        registerType = ModbusServerRegisterType.INPUT_REGISTERS;
                        break;
                    case '4':
                        registerType = ModbusServerRegisterType.HOLDING_REGISTERS;
                        break;
                    default:
                        registerType = ModbusServerRegisterType.COILS;
                        break;
                }
            }
            return registerType;
        }


        /// <summary>
        /// Drops the one-character register prefix and subtracts one from the remaining number. So
        /// 400001 gives PDU address 0 and 465536 gives 65535, while 465537 would give 65536 and is
        /// refused. Strings of four characters or fewer are refused outright, and an
        /// OverflowException from parsing is logged and refused. pduAddr is 0 whenever the result
        /// is false.
        /// </summary>
        public static bool GetPDUAddressFromMBAddr(string mbAddr, out ushort pduAddr)
        {
            bool retValue = false;
            pduAddr = 0;
            if ((mbAddr != null) && (mbAddr.Length > 4))
            {
                uint addr = 0;
                // Remove the first character, which indicates the type of modbus register.
                string pdu = mbAddr.Remove(0, 1);
                try
                {
                    addr = Utility.UInt32Parse(pdu) - 1;
                    if ((0 <= addr) && (addr <= 65535))
                    {
                        pduAddr = (ushort)addr;
                        retValue = true;
                    }
                }
                catch (OverflowException ex)
                {
                    Logger.DebugFormat("Failed to get PDU address of {0}:{1}", mbAddr, ex.Message);
                }
            }
            return retValue;
        }


        /// <summary>
        /// Converts the type info's size into the number of Modbus addresses the mapping occupies.
        /// For coils and discrete inputs, a non-bool value takes eight addresses per size unit, so
        /// size 4 spans 32, while bools and bool arrays take one per unit. For registers the size
        /// is halved and bool arrays are divided by eight again: a bool array of size 32 spans 2,
        /// as does a non-bool of size 4. An unknown register type gives -1 and a null mapping gives
        /// 0.
        /// </summary>
        public static int GetMBAddrSpan(ModbusServerRegisterType type, IModbusAddrMapItem mapping)
        {
            if (mapping == null)
            {
                return 0;
            }
            int retVal = MappingUtility.GetDataTypeSize(mapping.MBVarInfo);
            switch (type)
            {
                case ModbusServerRegisterType.COILS:
                case ModbusServerRegisterType.DISCRETES_INPUTS:
                    if (!mapping.IsBoolType() && !mapping.IsBoolArray())
                    {
                        retVal *= 8;
                    }
                    break;

                case ModbusServerRegisterType.INPUT_REGISTERS:
                case ModbusServerRegisterType.HOLDING_REGISTERS:
                    retVal /= 2;
                    if (mapping.IsBoolArray())
                    {
                        retVal /= 8;
                    }
                    break;

                default:
                    Logger.DebugFormat("Invalid parameter: ModbusServerRegisterType - {0}", type.ToString());
                    retVal = -1;
                    break;
            }
            return retVal;
        }


        /// <summary>
        /// Decides whether a type may be placed in the given register area. First the element type,
        /// or for arrays the sub-element type, must be supported. Input and holding registers then
        /// reject scalar Bool, SInt, USInt and Byte, and need array sizes that fill whole
        /// registers: a multiple of 16 for bool arrays and of 2 otherwise. So a bool array of size
        /// 24 fails while 32 passes. Coils and discrete inputs accept any supported type, and a
        /// null info is invalid.
        /// </summary>
        public static bool IsValidDataType(IMBVarTypeInfo mbVarInfo, ModbusServerRegisterType type)
        {
            bool result = true;
            if (mbVarInfo != null)
            {
                AcfStandardDataType dataType = 0;
                if (mbVarInfo.IsArrayType)
                {
                    dataType = mbVarInfo.SubElemDataType;
                }
                else
                {
                    dataType = mbVarInfo.ElemDataType;
                }

                // Verify whether the given type is one supported type of Modbus server in current Micro800.
                if (!IsSupportedDataType(dataType))
                {
                    return false;
                }
                if ((type == ModbusServerRegisterType.HOLDING_REGISTERS) || (type == ModbusServerRegisterType.INPUT_REGISTERS))
                {
                    // The switch looks at ElemDataType, so any array takes the Array case even
                    // when its elements are one byte wide. Byte arrays are judged by their size
                    // alone.
                    switch (mbVarInfo.ElemDataType)
                    {
                        case AcfStandardDataType.SInt:
                        case AcfStandardDataType.USInt:
                        case AcfStandardDataType.Byte:
                        case AcfStandardDataType.Bool:
                            result = false;
                            break;

                        case AcfStandardDataType.Array:
                            if (mbVarInfo.IsBoolArray)
                            {
                                result = ((GetDataTypeSize(mbVarInfo) % 16) == 0);
                            }
                            else
                            {
                                result = ((GetDataTypeSize(mbVarInfo) % 2) == 0);
                            }
                            break;
                    }
                }
            }
            else
            {
                result = false;
            }

            return result;
        }


        /// <summary>
        /// A null mapping is invalid; otherwise the mapping's type info decides.
        /// </summary>
        public static bool IsValidDataType(IModbusAddrMapItem mapping, ModbusServerRegisterType type)
        {
            if (mapping == null)
            {
                return false;
            }

            return IsValidDataType(mapping.MBVarInfo, type);
        }


        /// <summary>
        /// Wraps the variable in a new MBVariableInfo, with an empty first argument, so that the
        /// type-info overload can judge it.
        /// </summary>
        public static bool IsValidDataType(IAcfVariable var, ModbusServerRegisterType type)
        {
            return (IsValidDataType(new MBVariableInfo(string.Empty, var), type));
        }


        /// <summary>
        /// Writes the mapping table to MbSrvConf.xml in the project folder, or to filePathName when
        /// one is given. A non-empty table is first written to a temp file, which is copied over
        /// the destination only when the destination is missing or CompareMBConfig reports a
        /// difference; an unchanged configuration leaves the destination untouched. An empty table
        /// instead backs the existing file up to .BAK and deletes it. A null table or a missing
        /// project folder throws, and file errors are logged and rethrown.
        /// </summary>
        public static void SaveToXMLFile(IMBAddrMapTable mbMapTable, string filePathName)
        {
            if (MappingUtility.SkipSaveToFileDuringExport)
            {
                return;
            }

            if (mbMapTable == null)
            {
                string warningMsg = "Failed to save modbus configuration: null reference of IMBAddrMapTable";
                Logger.Fatal(warningMsg);
                throw new ArgumentNullException(warningMsg);
            }

            string mbConfXMLFile = filePathName;

            if (string.IsNullOrEmpty(mbConfXMLFile))
            {
                string mapFilePath = GetXmlFileFullPath();
                string fileName = "MbSrvConf.xml";
                if (string.IsNullOrEmpty(mapFilePath))
                {
                    string warningMsg = string.Format("{0}: Can't get MB map file path", "Failed to save MB configuration file");
                    Logger.Error(warningMsg);
                    throw new DirectoryNotFoundException(warningMsg);
                }
                mbConfXMLFile = Path.Combine(mapFilePath, fileName);
            }


            if (mbMapTable.MappingTable.Count > 0)
            {
                // RemoveEmptyMap prunes the table before it is written.
                mbMapTable.RemoveEmptyMap();

                //write mbMapTable to the temp file
                string mbConfTempFile = Path.Combine(Path.GetTempPath(), "MbSrvConf.xml");
                ModbusServerXMLAccessor mbServerXmlHelper = new ModbusServerXMLAccessor(mbConfTempFile);
                try
                {
                    // If writing the temp file reports failure, the destination stays as it is and
                    // no error is raised.
                    if (mbServerXmlHelper.WriteMappingTableToFile(mbMapTable.MappingTable.ToList()))
                    {
                        // if MbSrvConf.xml doesn't exist or it is different with the temp file then replace the MbSrvConf.xml with the temp file
                        if (!File.Exists(mbConfXMLFile) || !ModbusServerXMLAccessor.CompareMBConfig(mbConfXMLFile, mbConfTempFile, true))
                        {
                            // The read-only flag is cleared first because File.Copy with overwrite
                            // fails on a read-only destination.
                            RemoveReadonlyAttribute(mbConfXMLFile);
                            // Replace it with the new xml to overwrite it
                            File.Copy(mbConfTempFile, mbConfXMLFile, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.FatalFormat("Failed to save modbus configuration to file {0}: {1}", mbConfXMLFile, ex.Message);
                    throw;
                }
            }
            else
            {
                // if mbMapTable is empty and MbSrvConf.xml exists in the project folder then backup the MbSrvConf.xml and clear it
                if (XMLFileExist(mbConfXMLFile))
                {
                    try
                    {
                        // Both the backup and the original lose their read-only flag. This lets
                        // the copy overwrite an older backup and lets the delete remove the
                        // original.
                        RemoveReadonlyAttribute(mbConfXMLFile + BAKExt);
                        RemoveReadonlyAttribute(mbConfXMLFile);
                        File.Copy(mbConfXMLFile, mbConfXMLFile + BAKExt, true);
                        File.Delete(mbConfXMLFile);
                    }
                    catch (Exception ex)
                    {
                        Logger.FatalFormat("Failed to delete modbus configuration file {0}: {1}", mbConfXMLFile, ex.Message);
                        throw;
                    }
                }
            }
        }


        /// <summary>
        /// Keeps MbSrvConf_target.xml in the project folder in line with a source configuration.
        /// With no usable source it writes an empty configuration. Otherwise it copies the source
        /// over the target, clears its VA entries and, when updateVA is set, refills them from the
        /// mapping table. A null table or a missing project folder is only logged. Failures of
        /// ClearVA or UpdateVA are logged; IO, security and access exceptions are logged and
        /// swallowed, and other exceptions are rethrown.
        /// </summary>
        public static void UpdateTargetFile(IMBAddrMapTable mbMapTable, string sourceFileName, bool updateVA)
        {
            if (mbMapTable == null)
            {
                Logger.Fatal("Failed to update MB config target file: mbMapTable is null");
                return;
            }

            // Get MB map file path
            string mapFilePath = GetXmlFileFullPath();
            if (string.IsNullOrEmpty(mapFilePath)) 
            {
                Logger.Error("Failed to update target file: Can't get MB map file path");
                return;
            }

            // Create an empty target file if no source file found.
            if (string.IsNullOrEmpty(sourceFileName) || !File.Exists(sourceFileName))
            {
                ModbusServerXMLAccessor helper = new ModbusServerXMLAccessor(Path.Combine(mapFilePath, "MbSrvConf_target.xml"));
                helper.CreateEmptyMBConfigFile();
            }
            else
            {
                string configXMLFile = sourceFileName;
                string targetFile = Path.Combine(mapFilePath, "MbSrvConf_target.xml");
                // Copy configXMLFile to _targetFile
                if (File.Exists(configXMLFile))
                {
                    try
                    {
                        RemoveReadonlyAttribute(targetFile);
                        File.Copy(configXMLFile, targetFile, true);
                        ModbusServerXMLAccessor helper = new ModbusServerXMLAccessor(targetFile);
                        if (helper.ClearVA())
                        {
                            // With updateVA false, the target keeps its cleared VA entries and the
                            // method returns as a success.
                            if (!updateVA || helper.UpdateVA(mbMapTable.MappingTable))
                            {
                                return;
                            }
                        }
                        Logger.ErrorFormat("{0} {1}", "Failed to update VA in", targetFile);
                    }
                    catch (Exception ex)
                    {
                        Logger.ErrorFormat("Failed to update VA in {0}: {1}", targetFile, ex.Message);

                        if (ex is IOException ||
                            ex is SecurityException ||
                            ex is UnauthorizedAccessException)
                        {
                            // SecurityException: This error is not counted as part of the IO exception group here nor in the IO exception group of MSDN
                            // UnauthorizedAccessException: This error is not counted as part of the IO exception group here nor in the IO exception group of MSDN
                            return;
                        }

                        // Re-throw the exception for caller to handle.
                        throw;
                    }
                }
            }
        }


        /// <summary>
        /// Delete the target file.
        /// </summary>
        public static void ClearTargetFile()
        {
            // A missing project folder is logged and treated as nothing to delete. IO, security
            // and access failures during the delete are logged and swallowed, and other exceptions
            // propagate.
            string mapFilePath = GetXmlFileFullPath();
            if (string.IsNullOrEmpty(mapFilePath))
            {
                Logger.Error("Failed to clear target file: Can't get MB map file path");
                return;
            }

            // Delete target file if target file exists
            string targetFile = Path.Combine(mapFilePath, "MbSrvConf_target.xml");
            if (File.Exists(targetFile))
            {
                try
                {
                    RemoveReadonlyAttribute(targetFile);
                    File.Delete(targetFile);
                }
                catch (Exception ex)
                {
                    Logger.DebugFormat("Failed to delete target file {0}: {1}", targetFile, ex.Message);

                    // SecurityException: This error is not counted as part of the IO exception group here nor in the IO exception group of MSDN
                    // UnauthorizedAccessException: This error is not counted as part of the IO exception group here nor in the IO exception group of MSDN
                    if (ex is IOException || ex is SecurityException || ex is UnauthorizedAccessException)
                    {
                        return;
                    }

                    // Re-throw the exception for caller to handle.
                    throw;
                }
            }
        }

        /// <summary>
        /// Compare the specified file with an empty modbus mapping configuration file to determine whether the specified file is empty.
        /// </summary>
        /// <param name="fileName">The specified fiel to compare with.</param>
        /// <returns>true for the specified file is an empty modbus mapping configuration file, false otherwise.</returns>
        public static bool IsEmptyMBConfigFile(string fileName)
        {
            // A missing file is never reported as empty.
            if (!File.Exists(fileName))
            {
                return false;
            }

            bool retVal = false;   // return true if fileName is empty MB file

            // Create a file with an empty MB configuration.
            string emptyMbFile = GetTempFilePath();            
            ModbusServerXMLAccessor mbServerXmlHelper = new ModbusServerXMLAccessor(emptyMbFile);
            try
            {
                // GetTempFilePath has already created a zero-byte temp file through
                // Path.GetTempFileName. Here the accessor fills it with an empty configuration so
                // the two files can be compared byte for byte.
                mbServerXmlHelper.CreateEmptyMBConfigFile();

                byte[] file = GetFileContains(fileName);                 //the file to be checked
                byte[] emptyMbContain = GetFileContains(emptyMbFile);    //the file contains info of an empty modbus config

                // The file or emptyMbContain is empty, return directly
                if ((file == null) || (emptyMbContain == null))
                {
                    // GetFileContains returns null for a zero-length file, so an empty file on
                    // disk does not count as an empty configuration.
                    retVal = false;
                }
                else
                {
                    // Compare the specified file to the empty MB map xml file
                    retVal = Utility.ArrayCompare(file, emptyMbContain);
                }

                if (File.Exists(emptyMbFile))
                {
                    File.Delete(emptyMbFile);
                }
            }
            catch (Exception ex)
            {
                // XML, IO, access and security errors return the value computed so far, which is
                // false unless the comparison already finished. Other exceptions propagate.
                Logger.ErrorFormat("IsEmptyMBConfigFile: Exception occur - {0}", ex.Message);
                // XmlException: This error is not counted as part of the IO exception group here nor in the IO exception group of MSDN
                if (ex is XmlException ||
                    ex is IOException ||
                    ex is UnauthorizedAccessException ||
                    ex is SecurityException)
                {
                    return retVal;
                }

                throw;
            }
            return retVal;
        }


        /// <summary>
        /// Returns the whole file as bytes. It returns null for an empty name, a missing file or a
        /// zero-length file, and also for a read error, which is logged.
        /// </summary>
        public static byte[] GetFileContains( string fileName)
        {
            byte[] contains = null;
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }
            if (!File.Exists(fileName))
            {
                return null;
            }

            // Read file info.
            try
            {

                FileInfo fileInfo = new FileInfo(fileName);
                if (fileInfo.Length > 0)
                {
                    contains = File.ReadAllBytes(fileName);
                }
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("{0}: {1}", "Failed to get file contains", ex.Message);
            }
            return contains;
        }


        /// <summary>
        /// Use Path.GetTempFileName() to get temp file path
        /// </summary>
        /// <returns>temp file path name</returns>
        public static string GetTempFilePath()
        {
            // Path.GetTempFileName also creates the file, with zero bytes. When it raises
            // IOException because no unique name can be made, an empty string is returned instead.
            string tempFilePath = string.Empty;

            try
            {
                tempFilePath = Path.GetTempFileName();
            }
            catch (IOException ex)
            {
                Logger.ErrorFormat("Failed to get temp file name: {0}", ex.Message);
            }

            return tempFilePath;
        }


        /// <summary>
        /// Check whether the target file and the configuration file in the same MB map XML file are same.
        /// </summary>
        /// <returns>true if they are same, false otherwise</returns>
        public static bool IsTargetFileUpToDate()
        {
            // A device without Modbus mapping has no target file to keep in step, so it counts as
            // up to date.
            if (!IsModbusAddrMapSupported())
            {
                return true;
            }

            // Stays false when the project folder is unavailable, so a missing folder is reported
            // as out of date.
            bool returnValue = false;
            string mapFilePath = GetXmlFileFullPath();

            if (!string.IsNullOrEmpty(mapFilePath))
            {
                string configXMLFile = Path.Combine(mapFilePath, "MbSrvConf.xml");
                string targetFile = Path.Combine(mapFilePath, "MbSrvConf_target.xml");
                returnValue = ModbusServerXMLAccessor.CompareMBConfig(configXMLFile, targetFile, true);
            }
            else
            {
                Logger.Error("Failed to get target file status: Can't get MB map file path");
            }

            return returnValue;
        }


        /// <summary>
        /// Builds a validator over the table and lets it recompute the compile status. A null table
        /// is ignored.
        /// </summary>
        public static void UpdateMBServerStatus(IMBAddrMapTable mbMapTable)
        {
            if (mbMapTable == null)
            {
                return;
            }
            MBMappingValidator mappingValidator = new MBMappingValidator(mbMapTable);
            mappingValidator.UpdateCompileStatus();
        }


        /// <summary>
        /// Get a dictionary which includes pduAddr and a list of ModbusServerMapping objects
        /// Firstly, key is Data Type, the value is another dictionary. For the inner dictionary, key is pduAddr, and value is a sorted list, which includes all Modbus Mapping objects having used this pduAddr.
        /// </summary>
        public static Dictionary<ModbusServerRegisterType, SortedList<int, List<ModbusServerMapping>>> GetUsedAddresses(IMBAddrMapTable mbMapTable)
        {
            // Get a dictionary which includes pduAddr and a list of ModbusMapping objects
            // First is Data Type, the second is a dictionary, key is pduAddr, value is a sorted list, which includes all ModbusMapping objects,  having used the pduAddr. 
            Dictionary<ModbusServerRegisterType, SortedList<int, List<ModbusServerMapping>>> retValue = new Dictionary<ModbusServerRegisterType, SortedList<int, List<ModbusServerMapping>>>();
            if (mbMapTable == null)
            {
                Logger.Debug("null reference of IMBAddrMapTable");
                return retValue;
            }

            // Every register type gets an entry even when no mapping uses it, so callers can index
            // by register type without checking for a missing key.
            foreach (ModbusServerRegisterType type in Enum.GetValues(typeof(ModbusServerRegisterType)))
            {
                SortedList<int, List<ModbusServerMapping>> sortedList = new SortedList<int, List<ModbusServerMapping>>();
                retValue.Add(type, sortedList);
                // Compute the related pdu addresses
                var mbMapItems = from v in mbMapTable.MappingTable
                                 where (v.RegisterType == type) && (!string.IsNullOrEmpty(v.ModbusAddress))
                                 select v;
                foreach (ModbusServerMapping mbMap in mbMapItems)
                {
                    // Verifies whether the Modbus address is valid or not.
                    if (string.IsNullOrEmpty(mbMap.ModbusAddress))
                    {
                        continue;
                    }
                    // Get the number of PDU addresses linked with this mapping (one or more)
                    int pduSpan = GetMBAddrSpan(mbMap.RegisterType, mbMap);
                    
                    // Keys are the PDU address plus an offset from 1 up to the span, so they sit
                    // one above the zero-based PDU address. A mapping at PDU 9 spanning 2
                    // registers fills keys 10 and 11. A span of 0 or -1 adds nothing.
                    for (int offset = 1; offset <= pduSpan; ++offset)
                    {
                        if (!sortedList.ContainsKey(mbMap.PDUAddress + offset))
                        {
                            // If (pduAddr + offset) doesn't exist, add its key-value pair
                            List<ModbusServerMapping> pairList = new List<ModbusServerMapping>();
                            pairList.Add(mbMap);
                            sortedList.Add(mbMap.PDUAddress + offset, pairList);
                        }
                        else
                        {
                            // If (pduAddress + offset) exists, add this ModbusMapping in the conflict's list
                            List<ModbusServerMapping> pairList = sortedList[mbMap.PDUAddress + offset];
                            // A mapping is listed only once per key. Any list holding more than
                            // one mapping marks an overlap at that address.
                            if ((pairList != null) && (!pairList.Contains(mbMap)))
                            {
                                pairList.Add(mbMap);
                            }
                        }
                    }
                }
            }
            return retValue;
        }


        //  The first param, 'regType',    is the register type
        //  The Second param, 'pduAddress', is the PDU Address
        //  The third param, 'mapping', is the instance of IModbusAddrMapItem.
        //  The fourth param, 'mbMapTable', is the instance of IMBAddrMapTable.
        //  
        //  If there are no any mapping which uses the same Modbus Address as that of the given mapping, return false, 
        //  Otherwise, return true.
        public static bool IsAddrssUsed(ModbusServerRegisterType regType, int pduAddr, IModbusAddrMapItem mapping, IMBAddrMapTable mbMapTable)
        {
            if (mbMapTable == null)
            {
                Logger.Debug("null reference of IMBAddrMapTable");
                return false;
            }
            if (mapping == null)
            {
                Logger.Debug("null reference of IModbusAddrMapItem");
                return false;
            }

            // Rebuilds the full usage map on every call, so the work grows with the size of the
            // table.
            Dictionary<ModbusServerRegisterType, SortedList<int, List<ModbusServerMapping>>> usedAddress = GetUsedAddresses(mbMapTable);
            if ((usedAddress != null) && (usedAddress.ContainsKey(regType)))
            {
                var v = usedAddress[regType];
                int mbSpan = GetMBAddrSpan(regType, mapping);
                // Probes the same one-based keys that GetUsedAddresses wrote. For pduAddr 10 and a
                // span of 2 it checks keys 11 and 12, so an existing mapping at PDU 9 spanning 2
                // (keys 10 and 11) makes the address used.
                for (int i = 0; i < mbSpan; i++)
                {
                    if (v.ContainsKey(pduAddr + 1 + i))
                    {
                        // If another ModbusMapping object is in conflict list, then return true
                        foreach (ModbusServerMapping mbMap in v[pduAddr + 1 + i])
                        {
                            // The reference comparison skips the given mapping itself, so a
                            // mapping's own entry never makes its address count as used.
                            if (mbMap != mapping)
                            {
                                return true;                                
                            }
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Clears the read-only flag so that later copy or delete calls can change the file. A
        /// missing file returns true because there is nothing to clear, and an empty path returns
        /// false. IO, security and access errors are logged and return false; any other exception
        /// is rethrown. Callers in this class ignore the result.
        /// </summary>
        private static bool RemoveReadonlyAttribute(string filePathName)
        {
            if (string.IsNullOrEmpty(filePathName))
            {
                return false;
            }
            if (!File.Exists(filePathName))
            {
                return true;
            }

            try
            {
                FileInfo fileInfo = new FileInfo(filePathName);
                if ((fileInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.DebugFormat("Failed to change readonly property of {0}: {1}", filePathName, ex.Message);

                if (!(ex is IOException || ex is SecurityException || ex is UnauthorizedAccessException))
                {
                    // Re-throw the exception for caller to handle.
                    throw;
                }
            }
            return false;
        }


        /// <summary>
        /// Export modbus configuration to a file specified by fileName.
        /// </summary>
        /// <param name="fileName">The save file path.</param>
        public static void ExportMBConfiguration(string fileName)
        {
            // A device without Modbus mapping exports nothing and raises no error.
            if (!IsModbusAddrMapSupported())
            {
                return;
            }

            if (string.IsNullOrEmpty(fileName))
            {
                throw new ArgumentException("Invalid file path name");
            }

            // Finds the device's Modbus server object by its GUID and passes it to SaveToXMLFile
            // with an explicit path, so the project folder is not used. A null lookup makes
            // SaveToXMLFile throw ArgumentNullException, and SkipSaveToFileDuringExport turns this
            // call into a no-op.
            SaveToXMLFile(DeviceInfo.Instance.FindObject<MB_Server>(SuperTDBConstants.GUID_MODBUSMAP), fileName);
        }


        /// <summary>
        /// Determines whether ModbusAddr mapping is supported in current Micro800 device.
        /// ModbusAddr mapping is not supported in Micro810.
        /// </summary>
        /// <returns>true if ModbusAddr mapping is supported in current Micro800 device, false otherwise.</returns>
        public static bool IsModbusAddrMapSupported()
        {
            // Both conditions come from SuperTDB: the device must not be a Micro810, and it must
            // report that mapping is supported.
            return (!SuperTDB.Instance.IsMicro810) && SuperTDB.Instance.IsModbusMappingSupported; 
        }


        /// <summary>
        /// Verify whether the input modbus address string is valid for existing mapping and the associated datatype.
        /// In this specific usecase - Existing mapping cant used by other varaible because of the slection of the datatype.
        /// </summary>
        /// <param name="modbusAddress">The input string </param>
        /// <param name="errMsg">The error message</param>
        /// <returns>true if modbus address is valid otherwise false.</returns>
        public static bool IsValidateMBAddrForExistingMapItem(IModbusAddrMapItem mapping,string modbusAddress, ref string errMsg)
        {
            // The mapping's own IsValidMBAddr does the check; this method only turns its status
            // into a message. A null mapping or an empty address returns false with an empty
            // message. A status that the switch does not list also leaves the message empty.
            InvalidMBAddr status = InvalidMBAddr.NoErr;
            bool isValid = false;
            errMsg = string.Empty;
            if ((mapping != null) && (modbusAddress.Length > 0))
            {
                isValid = mapping.IsValidMBAddr(modbusAddress, out status);
                if (!isValid)
                {
                    switch (status)
                    {
                        case InvalidMBAddr.Empty:
                        case InvalidMBAddr.InvalidFormat:
                            errMsg = DataAndMetadataRes.MBMappingInvalidInputMessage;
                            break;

                        case InvalidMBAddr.InvalidRegType:
                            // A register-type error is reported against input registers when the
                            // address starts with 3, and against holding registers for any other
                            // prefix.
                            ModbusServerRegisterType regType = GetRegisterTypeFromMBAddr(modbusAddress);
                            if (regType == ModbusServerRegisterType.INPUT_REGISTERS)
                            {
                                errMsg = DataAndMetadataRes.MBMappingInputRegisterInvalidMessage;
                            }
                            else
                            {
                                errMsg = DataAndMetadataRes.MBMappingHoldingRegisterInvalidMessage;
                            }
                            break;

                        case InvalidMBAddr.ExceedMaxAddr:
                            errMsg = string.Format(DataAndMetadataRes.MBMappingAddressExceedRangeMessage, modbusAddress);
                            break;
                    }
                }
            }

            return (isValid);
        }


        /// <summary>
        /// Verify whether the input modbus address string is valid.
        /// </summary>
        /// <param name="mbAddr">The input string </param>
        /// <param name="errMsg">The error message</param>
        /// <returns>true if mbAddr is valid otherwise false.</returns>
        public static bool ValidateMBAddressString(string mbAddr, ref string errMsg)
        {

            // The pattern asks for as many digits as the string has characters, so any non-digit
            // character makes it fail. Together with the non-zero test this rejects 4a0001 and
            // 000000.
            int maximalMbAddressLength = mbAddr.Length;
            Regex regEx = new Regex(@"\d{" + maximalMbAddressLength.ToString() + @"}");

            bool isValid = false;
            errMsg = string.Empty;
            if ((mbAddr.Length > 0) && regEx.IsMatch(mbAddr) && (Utility.Int32Parse(mbAddr) != 0))
            {
                // Five- and six-digit inputs that start with 0, 1, 3 or 4 are taken as prefixed
                // addresses. The first digit is dropped, and the rest, minus one, must fit 0 to
                // 65535. So 400001 passes, 465537 fails with the range message, and 300000 fails
                // because the remainder is zero.
                Regex regExStart = new Regex(@"^[0134]");
                // Adjust for auto-complete if mbAddr has a valid mapping start and length within limit.
                if ((mbAddr.Length == 6 || mbAddr.Length == 5) && (regExStart.IsMatch(mbAddr)))
                {
                    string pduAddress = mbAddr.Remove(0,1);
                    if ((Utility.Int32Parse(pduAddress) != 0) && (IntToUShort(Utility.Int32Parse(pduAddress) - 1)))
                    {
                        isValid = true;
                    }
                    else
                    {
                        errMsg = string.Format(DataAndMetadataRes.MBMappingAddressExceedRangeMessage, mbAddr);
                    }
                     
                }
                else if (mbAddr.Length < 6)
                {
                    int addr = Utility.Int32Parse(mbAddr) - 1;

                    if (IntToUShort(addr))
                    {
                        isValid = true;  
                    }
                    else
                    {
                        errMsg = string.Format(DataAndMetadataRes.MBMappingAddressExceedRangeMessage, mbAddr);
                    }
                }
                
            }
            
            // Every other failure gets the generic invalid-input message, including seven or more
            // digits and a six-digit value whose first digit is not 0, 1, 3 or 4.
            if (!isValid && string.IsNullOrEmpty(errMsg))
            {
                errMsg = DataAndMetadataRes.MBMappingInvalidInputMessage;
            }

            return (isValid);
        }


        /// <summary>
        /// Auto complete the mbAddr with 0 in case people input less than 4(5) digits for address.
        /// </summary>
        /// <param name="mbAddr">The modbus address string</param>
        /// <param name="autoCompletionAddr">MB address after autocompletion</param>
        /// <param name="isSixAddressAndSimpleDataType">True if user input a complete 6 digit address, and the data type of variable is one simple type(not including array)</param>
        /// <returns>True if mbAddr should be autoCompleted</returns>
        public static bool GetAutoCompletionMBAddr(string mbAddr, ref string autoCompletionAddr, bool isSixAddressAndSimpleDataType = false)
        {
            if (string.IsNullOrEmpty(mbAddr))
            {
                return false;
            }

            bool bRetVaule = false;
            // The output starts as a copy of the input, so it is unchanged whenever the method
            // returns false.
            autoCompletionAddr = mbAddr;

            Regex regExNumberWithout0 = new Regex(@"\b\d+\b");
            Regex regExStart = new Regex(@"^[0134]");
            // Only inputs shorter than six characters are padded. A five-character input starting
            // with 0, 1, 3 or 4 is already a prefixed address and is left alone unless the flag is
            // set. Other inputs are zero-padded to six digits: 25 becomes 000025, 50001 becomes
            // 050001, and 40001 with the flag set becomes 040001.
            if (regExNumberWithout0.IsMatch(mbAddr) && mbAddr.Length < 6)
            {
                if (isSixAddressAndSimpleDataType || !regExStart.IsMatch(mbAddr) || mbAddr.Length < 5)
                {
                    int address = Utility.Int32Parse(mbAddr);
                    autoCompletionAddr = string.Format("{0:d6}", address);
                    bRetVaule = true;
                }
            }

            return bRetVaule;
        }


        /// <summary>
        /// Arrays are judged by their element type. Numeric types from 16 to 64 bits, including
        /// Real and LReal, default to the first holding register. Bool, byte-sized and all other
        /// types default to the first coil, in line with IsValidDataType keeping bool and
        /// byte-sized scalars out of registers.
        /// </summary>
        public static string GetDefaultAddressBasedOnDataType(IMBVarTypeInfo variableTypeInfo)
        {
            AcfStandardDataType dataType = (variableTypeInfo.IsArrayType ? variableTypeInfo.SubElemDataType : variableTypeInfo.ElemDataType);
            switch (dataType)
            {
                case AcfStandardDataType.Int:
                case AcfStandardDataType.UInt:
                case AcfStandardDataType.Word:
                case AcfStandardDataType.Dint:
                case AcfStandardDataType.UDInt:
                case AcfStandardDataType.DWord:
                case AcfStandardDataType.Lint:
                case AcfStandardDataType.ULInt:
                case AcfStandardDataType.LWord:
                case AcfStandardDataType.Real:
                case AcfStandardDataType.LReal:
                    return DefaultHoldingRegistersAddress;
                default:
                    return DefaultCoilAddress;
            }
        }

        /// <summary>
        /// This private enum's numeric values leave the class as ints through
        /// GetDataTypeConversion, so renumbering a member changes what callers receive. RESERVED is
        /// never returned by this class.
        /// </summary>
        private enum ModbusDataTypeConversion
        {
            BYTE_COPY = 0,
            EIGHT_BITS_TO_ONE_BIT = 1,
            BITS_16_COPY = 2,
            BITS_32_COPY = 3,
            BITS_64_COPY = 4,
            RESERVED = 5,
        }

        /// <summary>
        /// Values 0, 1, 3 and 4 mirror the leading digits of the four register areas, leaving 2, 5
        /// and 6 reserved. GetModbusDataTypeAttribute returns NOT_DEFINED for any register type
        /// outside those four.
        /// </summary>
        public enum ModbusDataTypeEnum
        {
            COILS = 0,
            DISCRETES_INPUTS = 1,
            RESERVED2 = 2,
            INPUT_REGISTERS = 3,
            HOLDING_REGISTERS = 4,
            RESERVED5 = 5,
            RESERVED6 = 6,
            NOT_DEFINED = 7,
        }
    }
}
