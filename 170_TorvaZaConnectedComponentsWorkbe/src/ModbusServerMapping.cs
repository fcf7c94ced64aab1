using System;
using System.ComponentModel;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using Micro800DeviceDetailsMetadata = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using Micro800Globalization = SELDALOR.Micro800.Globalization;
using Utility = TorvaZa.ConnectedComponentsWorkbench.Utilities.Utility;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    /// <summary>
    /// ModbusServerMapping represents Modbus mapping between Var and Modbus Address.
    /// </summary>
    [Serializable]
    public class ModbusServerMapping : IModbusAddrMapItem, INotifyPropertyChanged
    {
        #region static member and methods

        [NonSerialized]
        private static SELDALOR.Logger.CCWLogger logger = null;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static SELDALOR.Logger.CCWLogger Logger
        {
            get
            {
                if (null == logger)
                {
                    // The logger is resolved lazily on first use, so the static field starts null
                    // and is filled once per type.
                    logger = SELDALOR.Logger.CCWLogger.GetLogger(System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType);
                }
                return logger;
            }
        }
        #endregion

        #region Attributes

        /// <summary>
        /// Address of variable mapped in remote Modbus server
        /// </summary>
        [NonSerialized]
        private uint vaAddress;

        /// <summary>
        /// MB device address
        /// </summary>
        [NonSerialized]
        private string modbusAddress;

        //Cache acf variable info, if acf variable is not saved
        [NonSerialized]
        private IMBVarTypeInfo _mbVarInfo;

        #endregion

        #region Public Interfaces

        /// <summary>
        /// Address of variable mapped in remote Modbus server
        /// </summary>
        public uint VA
        {
            get { return vaAddress; }
            set { vaAddress = value; }
        }

        /// <summary>
        /// Whether or not the VA should be serialized
        /// </summary>
        public bool ShouldSerializeVA()
        {
            return !CCWSingleton.Instance.IsCrcExportMode;
        } 

        /// <summary>
        /// MB device address
        /// </summary>
        public string ModbusAddress
        {
            get { return modbusAddress; }
            set 
            {
                // Assigning the current value is a no-op, so no ConfigurationChanged event is
                // raised for it.
                if (value == modbusAddress)
                    return;
                
                // Null is stored as an empty string, so readers of modbusAddress never see null
                // once the setter has run.
                if (value != null)
                {
                    modbusAddress = value;
                }
                else
                {
                    modbusAddress = String.Empty;
                }
                // Only ConfigurationChanged is raised here, not PropertyChanged, so bound views
                // are not told of a new address.
                OnConfigurationChanged();
            }
        }

        public ushort PDUAddress
        {
            get
            {
                ushort pdu_address;
                // If parsing fails the out value is still returned after the failure is logged, so
                // callers get no signal that the address was bad.
                if(!MappingUtility.GetPDUAddressFromMBAddr(modbusAddress,out pdu_address))
                {
                    Logger.DebugFormat("Failed to get PDU Addres from modbus address: {0}", modbusAddress);
                }

                return pdu_address;
            }
        }

        /// <summary>
        /// Name of Var mapped in remote Modbus server
        /// </summary>
        public string VariableName
        {
            get 
            {
                // Null is reported as an empty string, so callers never get null back from this
                // property.
                if (string.IsNullOrEmpty(_variableName))
                    return String.Empty;
                return _variableName;
            }
            set 
            {
                // The events are raised only when the name really changes, and
                // ConfigurationChanged is raised before PropertyChanged.
                if (_variableName != value)
                {
                    _variableName = value;
                    OnConfigurationChanged();
                    this.NotifyPropertyChanged("VariableName");
                }
            }
        }

        IAcfVariable Variable
        {
            get
            {
                //Try to load acf variables
                return SELDALOR.CCWShellUtilities.Micro800Utility.GetRootIAcfVariable(VariableName, ParentName);
            }
        }

        /// <summary>
        /// Register type: 0,1,3,4
        /// </summary>
        public ModbusServerRegisterType RegisterType
        {
            get
            {
                return MappingUtility.GetRegisterTypeFromMBAddr(this.modbusAddress);
            }
        }
       
        /// <summary>
        /// Mapped Var Type, this type is read only because user shouldn't modify this type
        /// </summary>
        public string VariableDataType
        {
            get
            {
                string varDataType = String.Empty;
                if (_mbVarInfo != null)
                {
                    // When the info is initialized this gives the element type name, otherwise the
                    // default type string it was built with.
                    varDataType = _mbVarInfo.ToString();
                }
                else
                {
                    Logger.DebugFormat("null reference of ModbusServerMapping.mbVarInfo:{0},{1}", VariableName,ModbusAddress);
                    // An empty string is always passed in, so the result depends only on whether a
                    // variable name is set.
                    varDataType = GetDefaultDataTypeString(varDataType);
                }
                return varDataType;
            }
        }

        /// <summary>
        /// Mapped Var Type, this type is read only because user shouldn't modify this type, and it will be shown in GUI editors.
        /// </summary>
        public string VariableDatTypeShownGUI
        {
            get
            {
                string varDataType = String.Empty;
                if (_mbVarInfo != null)
                {
                    // Arrays are shown with a composed array type name, while VariableDataType
                    // shows only the element type.
                    if (_mbVarInfo.IsArrayType)
                        varDataType = MappingUtility.GetArrayDataTypeName(_mbVarInfo);
                    else
                        varDataType = _mbVarInfo.ToString();
                }
                else
                {
                    Logger.DebugFormat("null reference of ModbusServerMapping.mbVarInfo:{0},{1}", VariableName, ModbusAddress);
                    varDataType = GetDefaultDataTypeString(varDataType);
                }
                return varDataType;
            }
        }

        private string GetDefaultDataTypeString(string varDataType)
        {
            // An empty name gives an empty type, and a name with no known type gives the localized
            // unknown type text.
            if (String.IsNullOrEmpty(varDataType) || varDataType.Trim().Length == 0)
            {
                if (string.IsNullOrEmpty(_variableName))
                {
                    //user clears the variable name, reset variable data type
                    varDataType = string.Empty;
                }
                else
                {
                    //if user enters the unknown var in the variable field
                    varDataType = Micro800Globalization.DataAndMetadataRes.MBMappingUnknownDataTypeOrRange;
                }
            }
            return varDataType;
        }

        private string _variableName = string.Empty;

        public string ParentName
        {
            get;
            set;
        }

        /// <summary>
        /// Whether or not the ParentName should be serialized
        /// </summary>
        public bool ShouldSerializeParentName()
        {
            return !CCWSingleton.Instance.IsCrcExportMode;
        }

        public IMBVarTypeInfo MBVarInfo
        { get { return _mbVarInfo; } }

        /// <summary>
        /// If,array has more than one element, calculate the end address of it
        /// </summary>
        public uint EndAddress
        {
            get
            {
                // With a one-register span the end address equals the start address.
                if (this.AddressOffset == 0)
                {
                    return Utility.UInt32Parse(this.ModbusAddress);
                }
                else
                {
                    // The offset is span minus one, so a span of 2 at address 400001 ends at
                    // 400002.
                    return Utility.UInt32Parse(this.ModbusAddress) + (uint)this.AddressOffset;
                }
            }
        }

        public int AddressOffset
        {
            get { return GetAddressOffset(); }
        }

        public string AddressRange
        {
            get
            {
                // A single-register mapping shows only its start address, with no range.
                if (this.AddressOffset == 0)
                {
                    return this.ModbusAddress;
                }
                uint endAddress = EndAddress;
                // A parsed end address of zero is treated as unusable and shown as an empty range.
                if (endAddress.Equals(0))
                {
                    return string.Empty;
                }

                // The end address is zero-padded to the start address width, so "000001" with
                // offset 3 shows "000001 - 000004".
                return String.Format("{0} - {1:d" + this.ModbusAddress.Length + "}", this.ModbusAddress, endAddress);
            }
        }

        public int DataTypeSize
        {
            get 
            {
                if (this._mbVarInfo != null)
                {
                    return this._mbVarInfo.DataTypeSize;
                }
                else
                {
                    return 0;
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor, this maping uses unknown datatype
        /// </summary>
        public ModbusServerMapping()
        {
            modbusAddress = string.Empty;
            _variableName = String.Empty;
            ParentName = String.Empty;
            _mbVarInfo = null;
        }

        /// <summary>
        /// Constructor using Acf variable
        /// </summary>
        /// <param name="defDataType">default Var type</param>
        /// <param name="mbAddr">Var modus address</param>
        /// <param name="acfVar">ACF variable</param>
        public ModbusServerMapping(string defDataType, string mbAddr, IAcfVariable acfVar)
            : this()
        {
            UpdateMapping(acfVar, defDataType, mbAddr, 0, false);
        }

        /// <summary>
        /// Constructor using Acf variable and Acf info
        /// </summary>
        /// <param name="varName">Var name</param>
        /// <param name="varParentName">Var parent name</param>
        /// <param name="defDataType">default Var type</param>
        /// <param name="acfVarInfo">Acf info extracted from Acf vaieable</param>
        /// <param name="mbAddr">Var modus address</param>
        /// <param name="va">VA address</param>
        public ModbusServerMapping(string varName, string varParentName, string defDataType, IMBVarTypeInfo acfVarInfo, string mbAddr, uint va)
        {
            UpdateMapping(varName, varParentName, defDataType, acfVarInfo, mbAddr, va, false);
        }

        #endregion

        #region Public methods


        /// <summary>
        /// Calculate address offset
        /// </summary>
        /// <returns>Address offset,0 means no offset</returns>
        public int GetAddressOffset()
        {
            // Mappings with no info or a non-positive size report no offset rather than failing.
            int dataTypeSize = (null == _mbVarInfo) ? 0 : _mbVarInfo.DataTypeSize;
            if (dataTypeSize <= 0)
            {
                Logger.ErrorFormat("Invlid data size for : {0}", this.ToString());
                return 0;
            }

            //get register type from modbus address to determine BYTE_LEN
            ModbusServerRegisterType registerType = MappingUtility.GetRegisterTypeFromMBAddr(this.ModbusAddress);

            // A span of one register gives offset 0, and a span of 4 gives offset 3.
            int addrSpan = MappingUtility.GetMBAddrSpan(registerType, this);
            if (addrSpan > 0)
            {
                // The offset counts the registers after the first, so it is always one less than
                // the span.
                return addrSpan - 1;
            }
            else
            {
                Logger.ErrorFormat("Invlid modbus register type: {0}", registerType.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Modbus Address is valid according to the variable
        ///  modbus type not Disable
        ///  coil must be bool
        ///  input must be bool
        ///  discrete input must be INPUT_REG_X or INPUT_DISC_X
        ///  discrete output must be X_OUTPUT_X
        ///  The upper byte and lower byte of 2 byte-type can be mapping to independent addr indexes
        /// </summary>
        public bool IsValidMBAddr(string modbusAddress, out InvalidMBAddr errType)
        {
            errType = InvalidMBAddr.NoErr;
            // A null or empty address is reported as Empty before any parsing is tried.
            if (string.IsNullOrEmpty(modbusAddress))
            {
                errType = InvalidMBAddr.Empty;
                return false;
            }
            //parse address
            int modbusAddr = 0;//[MaxAddress:0-32267],[MaxAddress-MaxAddress:0-99999]
            try
            {
                // The first character is skipped because it holds the register type, and only the
                // digits after it are parsed as the number.
                modbusAddr = Utility.Int32Parse(modbusAddress.Substring(1));
            }
            catch (OverflowException ex)
            {
                Logger.ErrorFormat(ex.Message);
                errType = InvalidMBAddr.InvalidFormat;
                return false;
            }
            catch (ArgumentException ex)
            {
                Logger.ErrorFormat(ex.Message);
                errType = InvalidMBAddr.InvalidFormat;
                return false;
            }

            // The register type is checked before the span, so a type mismatch reports
            // InvalidRegType first.
            ModbusServerRegisterType mbRegType = MappingUtility.GetRegisterTypeFromMBAddr(modbusAddress);
            if(!this.IsValidRegType(mbRegType))
            {
                errType=InvalidMBAddr.InvalidRegType;
                return false;
            }

            // A span of -1 means the data type cannot be placed in this register type at all.
            int addrDataSize = MappingUtility.GetMBAddrSpan(mbRegType, this);
            if (addrDataSize==-1)
            {
                errType = InvalidMBAddr.InvalidRegType;
                return false;
            }
            bool isValid = true;
            // The limit used depends on the address length, and lengths other than five or six
            // digits skip the range check and pass.
            if (modbusAddress.Length == Micro800DeviceDetailsMetadata.PPICDConstants.MBMappingAddrLengthFiveDig)
            {
                //5:   [MaxAddress-MaxAddress:0-99999] Both Address in range [0,99999] and Register type
                if (modbusAddr + addrDataSize - 1 > Micro800DeviceDetailsMetadata.PPICDConstants.MBMappingMaxAddrFiveDig)
                    //the start addr plus the address space should be an avalliable addr
                {
                    isValid = false;
                    errType = InvalidMBAddr.ExceedMaxAddr;
                }
            }
            else if (modbusAddress.Length == Micro800DeviceDetailsMetadata.PPICDConstants.MBMappingAddrLengthSixDig)
            {
                // As for five digits, the last register used must stay within the limit, so start
                // plus span minus one is compared.
                if (modbusAddr + addrDataSize - 1 > Micro800DeviceDetailsMetadata.PPICDConstants.MBMappingMaxAddrSixDig)
                {
                    isValid = false;
                    errType = InvalidMBAddr.ExceedMaxAddr;
                }
            }
            return isValid;
        }

        /// <summary>
        /// Register type must match Currently, 32 bit float maps to holding register0. Float32 maps to Input_register. INT8 maps to DISC_output,
        /// but bit number is computed in M800. INT32 maps to Holding_register. INT16 maps to Holding_register. u16 maps to Holding_register.
        /// </summary>
        private bool IsValidRegType(ModbusServerRegisterType type)
        {
            return MappingUtility.IsValidDataType(this,type);
        }

        /// <summary>
        /// Check type between acf var and userdefined vartype.
        /// </summary>
        public bool IsValidAcfVar()
        {
            bool isValidVar = false;
            IAcfVariable acfVar = this.Variable;
            // A missing or invalid variable always fails, whatever the mapped type says.
            if (acfVar == null||acfVar.Status == AcfElementStatus.None)
            {
                return false;
            }

            if (!MappingUtility.IsSubElement(this.VariableName))
            {
                // Plain variables must match the mapped type name exactly, including case.
                if (acfVar.DataType.StandardDataType.ToString() == this.VariableDataType)
                {
                    isValidVar = true;
                }
            }
            // Array element
            else
            {
                // Array elements are checked against the array's element type, ignoring case.
                if (acfVar.DataType.StandardDataType == AcfStandardDataType.Array)
                {
                    ZalveLia.ObviFen.Control.IIsa5ArrayType arrayType = (ZalveLia.ObviFen.Control.IIsa5ArrayType)acfVar.DataType;
                    if (arrayType != null)
                    {
                        if (string.Compare(arrayType.ElementDataType.StandardDataType.ToString(), this.VariableDataType, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            isValidVar = true;
                        }
                    }
                }
            }

            return isValidVar;
        }


        /// <summary>
        /// Coil is a writeable boolanType
        /// </summary>
        public bool IsCoil()
        {
            return (ModbusServerRegisterType.COILS == this.RegisterType);
        }

        /// <summary>
        /// Discrete Inputs is a readable boolanType
        /// </summary>
        public bool IsDiscreteInputs()
        {
            return (ModbusServerRegisterType.DISCRETES_INPUTS == this.RegisterType);
        }

        /// <summary>
        /// single byte type
        /// </summary>
        public bool IsSingleByteType()
        {
            bool result = false;
            if (_mbVarInfo != null)
            {
                result = _mbVarInfo.IsSingleByteType;
            }
            return result;
        }

        /// <summary>
        /// IsSingleByteArray,examine the type of subelement in the array
        /// </summary>
        public bool IsSingleByteArray()
        {
            bool result = false;
            if (_mbVarInfo != null)
            {
                result = _mbVarInfo.IsSingleByteArray;
            }
            return result;
        }

        /// <summary>
        /// Array type
        /// </summary>
        public bool IsArrayType()
        {
            bool result = false;
            if (_mbVarInfo != null)
            {
                result = _mbVarInfo.IsArrayType;
            }
            return result; 
        }

        /// <summary>
        /// Array of BOOL
        /// </summary>
        public bool IsBoolArray()
        {
            bool result = false;
            if (_mbVarInfo != null)
            {
                result = _mbVarInfo.IsBoolArray;
            }
            return result;
        }

        /// <summary>
        /// BOOL type 
        /// </summary>
        public bool IsBoolType()
        {
            bool result = false;
            if (null != _mbVarInfo)
            {
                result = _mbVarInfo.IsBoolType;
            }
            return result;
        }

        /// <summary>
        /// Update mapping from acf variable
        /// </summary>
        private void UpdateMapping(IAcfVariable acfVar, string defDataType, string mbAddr, uint va, bool makeDirty)
        {
            this.ModbusAddress = mbAddr;
            this.VA = va;

            // An invalid or missing variable still gets an unknown-type info object, so _mbVarInfo
            // is never left null here.
            if (acfVar != null && acfVar.Status != AcfElementStatus.None)
            {
                _mbVarInfo = new MBVariableInfo(defDataType, acfVar);
                ParentName = MappingUtility.GetVariableParentName(acfVar);
                // With makeDirty the name goes through the property so listeners are told,
                // otherwise the field is set with no events.
                if (makeDirty)
                {
                    VariableName = MappingUtility.GetVariableName(acfVar);
                    // This raises ConfigurationChanged a second time after the VariableName setter
                    // already did when the name changed.
                    OnConfigurationChanged();
                }
                else
                {
                    _variableName = MappingUtility.GetVariableName(acfVar);
                }
            }
            else
            {
                // The unknown types and zero sizes make MBVariableInfo fall back to parsing
                // defDataType.
                _mbVarInfo = new MBVariableInfo(defDataType, AcfStandardDataType.Unknown.ToString(), AcfStandardDataType.Unknown.ToString(),
                                "0", "0", null);
            }
        }

        /// <summary>
        /// Update mapping from Acfvar and Acf info
        /// </summary>
        private void UpdateMapping(string varName, string parentName, string defDataType, IMBVarTypeInfo acfVarInfo, string mbAddr, uint va, bool makeDirty)
        {
            // The caller's info object is stored as given, not copied, so later changes to it are
            // seen here.
            this._mbVarInfo = acfVarInfo;
            this.ParentName = parentName;
            // The field is set directly, so this path raises no ConfigurationChanged for the
            // address.
            this.modbusAddress = mbAddr;
            this.VA = va;
            if (_mbVarInfo == null)
            {
                // A null info is replaced with an unknown-type object, so _mbVarInfo is never null
                // after this method.
                _mbVarInfo = new MBVariableInfo(defDataType, AcfStandardDataType.Unknown, AcfStandardDataType.Unknown, 0, 0, null);
            }

            if (makeDirty)
            {
                VariableName = varName;
                OnConfigurationChanged();
            }
            else
            {
                _variableName = varName;
            }
        }

        /// <summary>
        /// Update mapping from Acf variable
        /// </summary>
        public void UpdateMapping(IAcfVariable acfVar, string defDataType, string mbAddr, uint va)
        {
            this.UpdateMapping(acfVar, defDataType, mbAddr, va, true);
        }


        /// <summary>
        /// Update mapping from Acf variable and Acf info
        /// </summary>
        public void UpdateMapping(string varName, string parentName,string defDataType, IMBVarTypeInfo acfVarInfo, string mbAddr, uint va)
        {
            this.UpdateMapping(varName, parentName, defDataType, acfVarInfo, mbAddr, va, true);
        }

        /// <summary>
        /// Update virtual address
        /// </summary>
        /// <param name="va">virtual address </param>
        public void UpdateVA(uint va)
        {
            this.VA = va;
        }

        /// <summary>
        /// Returns a description of the mapping item.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Mapping item: {0}-{1}-{2}-{3}-{4}", this.VariableName, this.ParentName,
                this.VariableDataType, this.ModbusAddress, this.VA);
        }

        public event EventHandler ConfigurationChanged;

        protected void OnConfigurationChanged()
        {
            // Handlers are raised on the calling thread and see the mapping after the change is
            // applied.
            if (ConfigurationChanged != null)
            {
                ConfigurationChanged(this, new EventArgs());
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new System.ComponentModel.PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }

        #endregion
    }
}
