using TorvaZa.ConnectedComponentsWorkbench;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System;
using CCWUtilities = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Utility = TorvaZa.ConnectedComponentsWorkbench.Utilities.Utility;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// MBVariableInfo represents variable information to compute MB address span and offset
    /// </summary>
    public class MBVariableInfo : IMBVarTypeInfo
    {
        #region static member and methods

        private static SELDALOR.Logger.CCWLogger logger = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static SELDALOR.Logger.CCWLogger Logger
        {
            get
            {
                if (null == logger)
                {
                    // The logger is created lazily on first use and shared by all instances.
                    logger = SELDALOR.Logger.CCWLogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }
        #endregion

        private string DataType;

        /// <summary>
        /// Data element type
        /// Acf type name is used only when IsArrary=false. If ElementType is user-defined or derived data type(instance),
        /// It maybe is some special data type which can't directly convert to System.Type, only has weaker than system type.
        /// So we use the acfname to distinguish the real datatype.
        /// </summary>
        public AcfStandardDataType ElemDataType { get; set; }

        /// <summary>
        /// Data sub element type
        /// </summary>
        public AcfStandardDataType SubElemDataType { get; set; }

        /// <summary>
        /// Data type size
        /// </summary>
        public int DataTypeSize { get; set; }

        /// <summary>
        /// Whether or not the MBVariableInfo instance has been initialized.
        /// </summary>
        public bool Initialized { get; set; }

        /// <summary>
        /// Array dimensions count. The member is similar for PPIS Mapping.
        /// </summary>
        public int ArrayDimension { get; set; }

        public MBArrayDimensionInfo[] ArrayDimensionInfo { get; set; }

        /// <summary>
        /// Constructor, initializing the object to default values.
        /// </summary>
        private MBVariableInfo()
        {
            ElemDataType = AcfStandardDataType.Unknown;
            SubElemDataType = AcfStandardDataType.Unknown;
            ArrayDimension = 0;
            DataType = String.Empty;
            DataTypeSize = 0;
            Initialized = false;
            ArrayDimensionInfo = null;
        }

        /// <summary>
        /// Constructor to initialize the object from Acf variable and create.
        /// </summary>
        /// <param name="acfVar">Acf variable</param>
        public MBVariableInfo(string defDataType, IAcfVariable acfVar)
            : this()
        {
            DataType = defDataType;
            if (acfVar != null && acfVar.Status != AcfElementStatus.None)
            {
                //initial datatype
                this.ElemDataType = acfVar.DataType.StandardDataType;
                // Only array types fill the element type, dimension count and bounds, and scalars
                // keep the defaults.
                if (acfVar.DataType.StandardDataType == AcfStandardDataType.Array)
                {
                    ZalveLia.ObviFen.Control.IIsa5ArrayType arrayType = acfVar.DataType as ZalveLia.ObviFen.Control.IIsa5ArrayType;
                    if (arrayType != null)
                    {
                        this.SubElemDataType = arrayType.ElementDataType.StandardDataType;
                        // Each dimension keeps its upper and lower bound so the span can be worked
                        // out from the element count.
                        this.ArrayDimension = arrayType.ArrayDimensions.Count<IAcfArrayDimension>();
                        if (this.ArrayDimension > 0)
                        {
                            this.ArrayDimensionInfo = new MBArrayDimensionInfo[this.ArrayDimension];
                            for (int i = 0; i < ArrayDimension; ++i)
                            {
                                this.ArrayDimensionInfo[i] = new MBArrayDimensionInfo(arrayType.ArrayDimensions[i].Upper, arrayType.ArrayDimensions[i].Lower);
                            }
                        }
                    }
                    else
                    {
                        Logger.Error("Failed to conert IAcfVariable to ZalveLia.ObviFen.Control.IIsa5ArrayType");
                        // This has no lasting effect because Initialized is set to true just below
                        // whenever the variable is valid.
                        Initialized = false;
                    }
                }
                // The size comes from the whole data type, so for arrays it covers all elements.
                this.DataTypeSize = CCWUtilities.DatatypeUtility.GetDataTypeSizeForModbus(acfVar.DataType);
                // A valid variable always ends up initialized here, even if the array cast failed.
                this.Initialized = true;//Contructor with following parameter list, initalized is set to default false, but after initialization of data members, then set it to true
            }
        }

        /// <summary>
        /// Constructor to initialize the object from given data types element type, sub element type, data type size and array dimensions.
        /// </summary>
        /// <param name="elemType">Element type</param>
        /// <param name="subElemType">Sub element type</param>
        /// <param name="defDataTypeSize">Data type size</param>
        /// <param name="defArrayDimension">Defined dimensions</param>
        public MBVariableInfo(string defDataType, AcfStandardDataType elemType, AcfStandardDataType subElemType, int defDataTypeSize, int defArrayDimension, MBArrayDimensionInfo[] defArrayDimensionInfo)
            : this()
        {
            DataType = defDataType;
            ElemDataType = elemType;
            SubElemDataType = subElemType;
            DataTypeSize = defDataTypeSize;
            ArrayDimension = defArrayDimension;
            ArrayDimensionInfo = defArrayDimensionInfo;
            // An unknown element type falls back to parsing the default type name, which may also
            // give the size.
            if (ElemDataType == AcfStandardDataType.Unknown)
            {
                InitFromDefDataTypeString(defDataType);
            }

            // The object counts as initialized only with a known type and a positive size, and
            // ToString depends on this.
            if ((ElemDataType != AcfStandardDataType.Unknown) &&
                (this.DataTypeSize > 0))
            {
                this.Initialized = true;
            }
        }

        /// <summary>
        /// Constructor to initialize the object from given data types element type, sub element type, data type size and array dimensions.
        /// </summary>
        /// <param name="elemType">Element type</param>
        /// <param name="subElemType">Sub element type</param>
        /// <param name="defDataTypeSize">Data type size</param>
        /// <param name="arrayDimension">Defined dimensions</param>
        public MBVariableInfo(string defDataType, string elemType, string subElemType,
                  string defDataTypeSize, string arrayDimension, MBArrayDimensionInfo[] arrayDimensionInfo)
            : this()
        {
            try
            {
                this.DataType = defDataType;
                // A bad enum name throws ArgumentException, which leaves the later fields at their
                // defaults.
                this.ElemDataType = (AcfStandardDataType)Enum.Parse(typeof(AcfStandardDataType), elemType);
                this.SubElemDataType = (AcfStandardDataType)Enum.Parse(typeof(AcfStandardDataType), subElemType);
                // Only ArgumentException is caught, so a parse failure of another type passes to
                // the caller.
                this.DataTypeSize = Utility.IntParse(defDataTypeSize);
                this.ArrayDimension = Utility.IntParse(arrayDimension);
                this.ArrayDimensionInfo = arrayDimensionInfo;
            }
            catch (ArgumentException ex)
            {
                Logger.DebugFormat("Exception occur MBVariableInfo.Ctor:{0}", ex.Message);
                this.Initialized = false;
            }

            // After a failed parse the element type is still unknown, so the default type name is
            // tried as a fallback.
            if (ElemDataType == AcfStandardDataType.Unknown)
            {
                InitFromDefDataTypeString(defDataType);
            }

            if ((ElemDataType != AcfStandardDataType.Unknown) &&
                (this.DataTypeSize > 0))
            {
                this.Initialized = true;
            }
        }

        /// <summary>
        /// Convert from data type name to element data type and size
        /// </summary>
        /// <param name="defDataType">Default data type name</param>
        private void InitFromDefDataTypeString(string defDataType)
        {            
            AcfStandardDataType acfDataType = 0;
            int dataTypeSize = 0;

            if(ParseDataType(defDataType,out acfDataType,out dataTypeSize))
            {
                // On success the parsed name replaces the stored type name, and the element type
                // is set from it.
                this.DataType = defDataType;//if does not define scale unknow used this define result
                //PPICD_USB.HabProImport use this.ElemDataType==AcfStandardDataType.Unknown to generate unknown string
                this.ElemDataType = acfDataType;
                this.DataTypeSize = dataTypeSize;

                //import longer of the two sizes
                int minStrLen = CCWUtilities.DatatypeUtility.GetBasicDataTypeSizeForModbus(ElemDataType);
                // The size is raised to at least the basic size of the parsed type, so a smaller
                // given size never shrinks it.
                if (this.DataTypeSize < minStrLen)
                    this.DataTypeSize = minStrLen;
            }
            else
            {
                // On failure the type stays unknown and the object stays uninitialized, so
                // ToString returns the raw name.
                Logger.DebugFormat("Failed to parse given data type to AcfStandardDataType: {0}", defDataType);
            }
                      
        }

        
        private static bool ParseDataType(string dataType, out AcfStandardDataType acfDataType, out int dataTypeSize)
        {
            acfDataType = 0;
            dataTypeSize = 0;
            try
            {
                // A null or unknown name throws ArgumentException, which is turned into a false
                // result.
                acfDataType = (AcfStandardDataType)Enum.Parse(typeof(AcfStandardDataType), dataType);
                dataTypeSize = CCWUtilities.DatatypeUtility.GetBasicDataTypeSizeForModbus(acfDataType);
                return true;
            }
            catch (ArgumentException)
            {
//ArgumentException - dataType is null or String is not a valid element name, or the enumType parameter is not an enumeration.
                return false;
            }
        }

        /// <summary>
        /// Array type
        /// </summary>
        public bool IsArrayType
        {
            get { return ElemDataType == AcfStandardDataType.Array; }
        }

        /// <summary>
        /// BOOL type 
        /// </summary>
        public bool IsBoolType
        {
            get { return ElemDataType == AcfStandardDataType.Bool; }
        }

        /// <summary>
        /// Array of BOOL
        /// </summary>
        public bool IsBoolArray
        {
            get
            {
                return (IsArrayType && (SubElemDataType == AcfStandardDataType.Bool));
            }
        }

        /// <summary>
        /// IsSingleByteArray,examine the type of subelement in the array
        /// </summary>
        public bool IsSingleByteArray
        {
            get
            {
                // An array counts as single-byte when its elements are BOOL, BYTE, INT8 or
                // UNSIGNED_INT8.
                return (IsArrayType && ((SubElemDataType == AcfStandardDataType.Bool) || (SubElemDataType == AcfStandardDataType.Byte)
                                        || (SubElemDataType == AcfStandardDataType.SInt) || (SubElemDataType == AcfStandardDataType.USInt)));
            }
        }

        /// <summary>
        /// single byte type
        /// </summary>
        public bool IsSingleByteType
        {
            get
            {
                return (IsBoolType || (ElemDataType == AcfStandardDataType.Byte) ||
                                        (ElemDataType == AcfStandardDataType.SInt) || (ElemDataType == AcfStandardDataType.USInt));
            }
        }

        /// <summary>
        /// Returns String to reflect the data element value.
        /// </summary>
        public override string ToString()
        {
            // Uninitialized objects return the raw default type name, so unknown types still show
            // what the user entered.
            if (this.Initialized)
            {
                return this.ElemDataType.ToString();
            }
            else
            {
                return DataType;
            }
        }

    }//class MBVariableInfo
}//namespace
