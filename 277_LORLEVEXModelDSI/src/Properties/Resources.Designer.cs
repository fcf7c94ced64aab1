namespace LORLEVEX.Model.DSI.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LORLEVEX.Model.DSI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ActualGatewayAddress_Desc {
            get {
                return ResourceManager.GetString("ActualGatewayAddress_Desc", resourceCulture);
            }
        }

        internal static string ActualIPAddress_Desc {
            get {
                return ResourceManager.GetString("ActualIPAddress_Desc", resourceCulture);
            }
        }

        internal static string ActualSubnetAddress_Desc {
            get {
                return ResourceManager.GetString("ActualSubnetAddress_Desc", resourceCulture);
            }
        }

        internal static string AdcConfigSig_Desc {
            get {
                return ResourceManager.GetString("AdcConfigSig_Desc", resourceCulture);
            }
        }

        internal static string AppProgramName {
            get {
                return ResourceManager.GetString("AppProgramName", resourceCulture);
            }
        }

        internal static string BadCharacter_Message {
            get {
                return ResourceManager.GetString("BadCharacter_Message", resourceCulture);
            }
        }

        internal static string BeyondMax {
            get {
                return ResourceManager.GetString("BeyondMax", resourceCulture);
            }
        }

        internal static string BeyondMin {
            get {
                return ResourceManager.GetString("BeyondMin", resourceCulture);
            }
        }

        internal static string Bit_Enum {
            get {
                return ResourceManager.GetString("Bit_Enum", resourceCulture);
            }
        }

        internal static string Button_Continue {
            get {
                return ResourceManager.GetString("Button_Continue", resourceCulture);
            }
        }

        internal static string CannotCreateDatabases {
            get {
                return ResourceManager.GetString("CannotCreateDatabases", resourceCulture);
            }
        }

        internal static string CannotOpenFile {
            get {
                return ResourceManager.GetString("CannotOpenFile", resourceCulture);
            }
        }

        internal static string CannotOpenFilePath {
            get {
                return ResourceManager.GetString("CannotOpenFilePath", resourceCulture);
            }
        }

        internal static string CantGetPorts {
            get {
                return ResourceManager.GetString("CantGetPorts", resourceCulture);
            }
        }

        internal static string CantReplace_Header {
            get {
                return ResourceManager.GetString("CantReplace_Header", resourceCulture);
            }
        }

        internal static string CIP_Messaging_Connection_Failed {
            get {
                return ResourceManager.GetString("CIP_Messaging_Connection_Failed", resourceCulture);
            }
        }
        
        internal static string ClearFaultQueueDescription {
            get {
                return ResourceManager.GetString("ClearFaultQueueDescription", resourceCulture);
            }
        }
        
        internal static string ClearFaultsDescription {
            get {
                return ResourceManager.GetString("ClearFaultsDescription", resourceCulture);
            }
        }
        
        internal static string Communications_Error {
            get {
                return ResourceManager.GetString("Communications_Error", resourceCulture);
            }
        }
        
        internal static string ComponentFirmwareRevision {
            get {
                return ResourceManager.GetString("ComponentFirmwareRevision", resourceCulture);
            }
        }
        
        internal static string ComponentHardwareChangeNumber {
            get {
                return ResourceManager.GetString("ComponentHardwareChangeNumber", resourceCulture);
            }
        }
        
        internal static string ConfirmAdd {
            get {
                return ResourceManager.GetString("ConfirmAdd", resourceCulture);
            }
        }
        
        internal static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }
        
        internal static string ConfirmExchange {
            get {
                return ResourceManager.GetString("ConfirmExchange", resourceCulture);
            }
        }
        
        internal static string ConfirmMove {
            get {
                return ResourceManager.GetString("ConfirmMove", resourceCulture);
            }
        }
        
        internal static string ControlIo_Description {
            get {
                return ResourceManager.GetString("ControlIo_Description", resourceCulture);
            }
        }
        
        internal static string CreateLangDB_Header {
            get {
                return ResourceManager.GetString("CreateLangDB_Header", resourceCulture);
            }
        }
        
        internal static string CreateLangDB_Message {
            get {
                return ResourceManager.GetString("CreateLangDB_Message", resourceCulture);
            }
        }
        
        internal static string CustomGroupNotEmptyHeader {
            get {
                return ResourceManager.GetString("CustomGroupNotEmptyHeader", resourceCulture);
            }
        }
        
        internal static string CustomGroupNotEmptyMessage {
            get {
                return ResourceManager.GetString("CustomGroupNotEmptyMessage", resourceCulture);
            }
        }
        
        internal static string Datalinks_Description {
            get {
                return ResourceManager.GetString("Datalinks_Description", resourceCulture);
            }
        }

        internal static string DefaultDisabledText {
            get {
                return ResourceManager.GetString("DefaultDisabledText", resourceCulture);
            }
        }
        
        internal static string Desc_CommandBits {
            get {
                return ResourceManager.GetString("Desc_CommandBits", resourceCulture);
            }
        }

        internal static string Desc_CommandReference {
            get {
                return ResourceManager.GetString("Desc_CommandReference", resourceCulture);
            }
        }

        internal static string Desc_CommonCommands {
            get {
                return ResourceManager.GetString("Desc_CommonCommands", resourceCulture);
            }
        }

        internal static string Desc_DiagAnyData {
            get {
                return ResourceManager.GetString("Desc_DiagAnyData", resourceCulture);
            }
        }

        internal static string Desc_DiagDescriptor {
            get {
                return ResourceManager.GetString("Desc_DiagDescriptor", resourceCulture);
            }
        }

        internal static string Desc_DiagFull {
            get {
                return ResourceManager.GetString("Desc_DiagFull", resourceCulture);
            }
        }

        internal static string Desc_DiagInternalDflt {
            get {
                return ResourceManager.GetString("Desc_DiagInternalDflt", resourceCulture);
            }
        }

        internal static string Desc_DiagInternalMax {
            get {
                return ResourceManager.GetString("Desc_DiagInternalMax", resourceCulture);
            }
        }

        internal static string Desc_DiagInternalMin {
            get {
                return ResourceManager.GetString("Desc_DiagInternalMin", resourceCulture);
            }
        }

        internal static string Desc_DiagInternalVal {
            get {
                return ResourceManager.GetString("Desc_DiagInternalVal", resourceCulture);
            }
        }

        internal static string Desc_DiagName {
            get {
                return ResourceManager.GetString("Desc_DiagName", resourceCulture);
            }
        }

        internal static string Desc_DiagScaledDflt {
            get {
                return ResourceManager.GetString("Desc_DiagScaledDflt", resourceCulture);
            }
        }

        internal static string Desc_DiagScaledMax {
            get {
                return ResourceManager.GetString("Desc_DiagScaledMax", resourceCulture);
            }
        }

        internal static string Desc_DiagScaledMin {
            get {
                return ResourceManager.GetString("Desc_DiagScaledMin", resourceCulture);
            }
        }

        internal static string Desc_DiagScaledVal {
            get {
                return ResourceManager.GetString("Desc_DiagScaledVal", resourceCulture);
            }
        }

        internal static string Desc_DiagUnits {
            get {
                return ResourceManager.GetString("Desc_DiagUnits", resourceCulture);
            }
        }

        internal static string Desc_FdbkInternalMax {
            get {
                return ResourceManager.GetString("Desc_FdbkInternalMax", resourceCulture);
            }
        }

        internal static string Desc_FdbkInternalMin {
            get {
                return ResourceManager.GetString("Desc_FdbkInternalMin", resourceCulture);
            }
        }

        internal static string Desc_FdbkScaledMax {
            get {
                return ResourceManager.GetString("Desc_FdbkScaledMax", resourceCulture);
            }
        }

        internal static string Desc_FdbkScaledMin {
            get {
                return ResourceManager.GetString("Desc_FdbkScaledMin", resourceCulture);
            }
        }

        internal static string Desc_FdbkScaledVal {
            get {
                return ResourceManager.GetString("Desc_FdbkScaledVal", resourceCulture);
            }
        }

        internal static string Desc_FeedbackInternalVal {
            get {
                return ResourceManager.GetString("Desc_FeedbackInternalVal", resourceCulture);
            }
        }

        internal static string Desc_FeedbackUnits {
            get {
                return ResourceManager.GetString("Desc_FeedbackUnits", resourceCulture);
            }
        }

        internal static string Desc_ReferenceInternalMax {
            get {
                return ResourceManager.GetString("Desc_ReferenceInternalMax", resourceCulture);
            }
        }

        internal static string Desc_ReferenceInternalMin {
            get {
                return ResourceManager.GetString("Desc_ReferenceInternalMin", resourceCulture);
            }
        }

        internal static string Desc_ReferenceInternalPreload {
            get {
                return ResourceManager.GetString("Desc_ReferenceInternalPreload", resourceCulture);
            }
        }

        internal static string Desc_ReferenceInternalVal {
            get {
                return ResourceManager.GetString("Desc_ReferenceInternalVal", resourceCulture);
            }
        }

        internal static string Desc_ReferenceScaledMax {
            get {
                return ResourceManager.GetString("Desc_ReferenceScaledMax", resourceCulture);
            }
        }

        internal static string Desc_ReferenceScaledMin {
            get {
                return ResourceManager.GetString("Desc_ReferenceScaledMin", resourceCulture);
            }
        }

        internal static string Desc_ReferenceScaledPreload {
            get {
                return ResourceManager.GetString("Desc_ReferenceScaledPreload", resourceCulture);
            }
        }

        internal static string Desc_ReferenceScaledValue {
            get {
                return ResourceManager.GetString("Desc_ReferenceScaledValue", resourceCulture);
            }
        }

        internal static string Desc_ReferenceUnits {
            get {
                return ResourceManager.GetString("Desc_ReferenceUnits", resourceCulture);
            }
        }

        internal static string Desc_RefFdbkDef {
            get {
                return ResourceManager.GetString("Desc_RefFdbkDef", resourceCulture);
            }
        }

        internal static string Desc_RefFdbkDefinitionCount {
            get {
                return ResourceManager.GetString("Desc_RefFdbkDefinitionCount", resourceCulture);
            }
        }

        internal static string Desc_Router_ActualByteAddr {
            get {
                return ResourceManager.GetString("Desc_Router_ActualByteAddr", resourceCulture);
            }
        }

        internal static string Desc_Router_ActualIPAddr {
            get {
                return ResourceManager.GetString("Desc_Router_ActualIPAddr", resourceCulture);
            }
        }

        internal static string Desc_Router_ByteAddr {
            get {
                return ResourceManager.GetString("Desc_Router_ByteAddr", resourceCulture);
            }
        }

        internal static string Desc_Router_GatewayActualAddr {
            get {
                return ResourceManager.GetString("Desc_Router_GatewayActualAddr", resourceCulture);
            }
        }

        internal static string Desc_Router_GatewayAddr {
            get {
                return ResourceManager.GetString("Desc_Router_GatewayAddr", resourceCulture);
            }
        }

        internal static string Desc_Router_IPAddr {
            get {
                return ResourceManager.GetString("Desc_Router_IPAddr", resourceCulture);
            }
        }

        internal static string Desc_Router_Source {
            get {
                return ResourceManager.GetString("Desc_Router_Source", resourceCulture);
            }
        }

        internal static string Desc_Router_SourceActual {
            get {
                return ResourceManager.GetString("Desc_Router_SourceActual", resourceCulture);
            }
        }

        internal static string Desc_Router_SubnetMask {
            get {
                return ResourceManager.GetString("Desc_Router_SubnetMask", resourceCulture);
            }
        }

        internal static string Desc_Router_SubnetMaskActual {
            get {
                return ResourceManager.GetString("Desc_Router_SubnetMaskActual", resourceCulture);
            }
        }

        internal static string Desc_StatusText {
            get {
                return ResourceManager.GetString("Desc_StatusText", resourceCulture);
            }
        }
        
        internal static string Descriptor_HiddenDisplayName {
            get {
                return ResourceManager.GetString("Descriptor_HiddenDisplayName", resourceCulture);
            }
        }
        
        internal static string Descriptor_NotDatalinkInDisplayName {
            get {
                return ResourceManager.GetString("Descriptor_NotDatalinkInDisplayName", resourceCulture);
            }
        }
        
        internal static string Descriptor_NotWritableInRunDisplayName {
            get {
                return ResourceManager.GetString("Descriptor_NotWritableInRunDisplayName", resourceCulture);
            }
        }
        
        internal static string Descriptor_ParameterTypeDisplayName {
            get {
                return ResourceManager.GetString("Descriptor_ParameterTypeDisplayName", resourceCulture);
            }
        }
        
        internal static string Descriptor_RAMOnlyDisplayName {
            get {
                return ResourceManager.GetString("Descriptor_RAMOnlyDisplayName", resourceCulture);
            }
        }
        
        internal static string Descriptor_ReadOnlyDisplayName {
            get {
                return ResourceManager.GetString("Descriptor_ReadOnlyDisplayName", resourceCulture);
            }
        }
        
        internal static string DeviceInfo {
            get {
                return ResourceManager.GetString("DeviceInfo", resourceCulture);
            }
        }
        
        internal static string DeviceInfo_Description {
            get {
                return ResourceManager.GetString("DeviceInfo_Description", resourceCulture);
            }
        }
        
        internal static string DeviceLanguage_Desc {
            get {
                return ResourceManager.GetString("DeviceLanguage_Desc", resourceCulture);
            }
        }
        
        internal static string DeviceLanguage_Description {
            get {
                return ResourceManager.GetString("DeviceLanguage_Description", resourceCulture);
            }
        }
        
        internal static string DeviceOtherInfo_Description {
            get {
                return ResourceManager.GetString("DeviceOtherInfo_Description", resourceCulture);
            }
        }
        
        internal static string DiagnosticInvalid_Message {
            get {
                return ResourceManager.GetString("DiagnosticInvalid_Message", resourceCulture);
            }
        }
        
        internal static string Diagnostics_Description {
            get {
                return ResourceManager.GetString("Diagnostics_Description", resourceCulture);
            }
        }
        
        internal static string DisplayLanguage_Description {
            get {
                return ResourceManager.GetString("DisplayLanguage_Description", resourceCulture);
            }
        }
        
        internal static string DLBadParError_Message {
            get {
                return ResourceManager.GetString("DLBadParError_Message", resourceCulture);
            }
        }
        
        internal static string DLNDLIParError_Message {
            get {
                return ResourceManager.GetString("DLNDLIParError_Message", resourceCulture);
            }
        }
        
        internal static string DLROParError_Message1 {
            get {
                return ResourceManager.GetString("DLROParError_Message1", resourceCulture);
            }
        }

        internal static string DlToDlError_Message {
            get {
                return ResourceManager.GetString("DlToDlError_Message", resourceCulture);
            }
        }

        internal static string DownloadDeviceInfo {
            get {
                return ResourceManager.GetString("DownloadDeviceInfo", resourceCulture);
            }
        }

        internal static string DpiFaultObjectChecksum {
            get {
                return ResourceManager.GetString("DpiFaultObjectChecksum", resourceCulture);
            }
        }
        
        internal static string DriveCount_Desc {
            get {
                return ResourceManager.GetString("DriveCount_Desc", resourceCulture);
            }
        }
        
        internal static string DupDatalink_Header {
            get {
                return ResourceManager.GetString("DupDatalink_Header", resourceCulture);
            }
        }
        
        internal static string DupDatalink_Message {
            get {
                return ResourceManager.GetString("DupDatalink_Message", resourceCulture);
            }
        }
        
        internal static string Export_Pf5_File_Ext_Desc {
            get {
                return ResourceManager.GetString("Export_Pf5_File_Ext_Desc", resourceCulture);
            }
        }
        
        internal static string ExtendedSupportBits_Desc {
            get {
                return ResourceManager.GetString("ExtendedSupportBits_Desc", resourceCulture);
            }
        }
        
        internal static string FailedToAccessLanguageData {
            get {
                return ResourceManager.GetString("FailedToAccessLanguageData", resourceCulture);
            }
        }
        
        internal static string FaultDescription {
            get {
                return ResourceManager.GetString("FaultDescription", resourceCulture);
            }
        }
        
        internal static string Faults_Description {
            get {
                return ResourceManager.GetString("Faults_Description", resourceCulture);
            }
        }
        
        internal static string FileDoesNotExist {
            get {
                return ResourceManager.GetString("FileDoesNotExist", resourceCulture);
            }
        }
        
        internal static string FileDoesNotExistPath {
            get {
                return ResourceManager.GetString("FileDoesNotExistPath", resourceCulture);
            }
        }
        
        internal static string FileGroups_Description {
            get {
                return ResourceManager.GetString("FileGroups_Description", resourceCulture);
            }
        }
        
        internal static string FirmwareRevision {
            get {
                return ResourceManager.GetString("FirmwareRevision", resourceCulture);
            }
        }
        
        internal static string GatewayAddress {
            get {
                return ResourceManager.GetString("GatewayAddress", resourceCulture);
            }
        }
        
        internal static string GroupBadParError_Message {
            get {
                return ResourceManager.GetString("GroupBadParError_Message", resourceCulture);
            }
        }
        
        internal static string GroupElements_Desc {
            get {
                return ResourceManager.GetString("GroupElements_Desc", resourceCulture);
            }
        }

        internal static string GroupElementsError_Header {
            get {
                return ResourceManager.GetString("GroupElementsError_Header", resourceCulture);
            }
        }

        internal static string GroupElementsError_Message {
            get {
                return ResourceManager.GetString("GroupElementsError_Message", resourceCulture);
            }
        }
        
        internal static string GroupName_Desc {
            get {
                return ResourceManager.GetString("GroupName_Desc", resourceCulture);
            }
        }
        
        internal static string HostInfo_Description {
            get {
                return ResourceManager.GetString("HostInfo_Description", resourceCulture);
            }
        }
        
        internal static string IllegalConfiguration_Header {
            get {
                return ResourceManager.GetString("IllegalConfiguration_Header", resourceCulture);
            }
        }
        
        internal static string InvalidBitString {
            get {
                return ResourceManager.GetString("InvalidBitString", resourceCulture);
            }
        }
        
        internal static string InvalidID_Header {
            get {
                return ResourceManager.GetString("InvalidID_Header", resourceCulture);
            }
        }
        
        internal static string InvalidId_Message {
            get {
                return ResourceManager.GetString("InvalidId_Message", resourceCulture);
            }
        }
        
        internal static string InvalidUserText_CauseA_1 {
            get {
                return ResourceManager.GetString("InvalidUserText_CauseA_1", resourceCulture);
            }
        }
        
        internal static string InvalidUserText_CauseB_1 {
            get {
                return ResourceManager.GetString("InvalidUserText_CauseB_1", resourceCulture);
            }
        }
        
        internal static string InvalidUserText_Message {
            get {
                return ResourceManager.GetString("InvalidUserText_Message", resourceCulture);
            }
        }
        
        internal static string InvParam {
            get {
                return ResourceManager.GetString("InvParam", resourceCulture);
            }
        }

        internal static string IPAddress {
            get {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }

        internal static string IPAddressSource_Desc {
            get {
                return ResourceManager.GetString("IPAddressSource_Desc", resourceCulture);
            }
        }
        
        internal static string LanguageErrorMessage {
            get {
                return ResourceManager.GetString("LanguageErrorMessage", resourceCulture);
            }
        }
        
        internal static string LiveData_SerializationBadNumberValue {
            get {
                return ResourceManager.GetString("LiveData_SerializationBadNumberValue", resourceCulture);
            }
        }
        
        internal static string LiveData_SerializationNoNumber {
            get {
                return ResourceManager.GetString("LiveData_SerializationNoNumber", resourceCulture);
            }
        }
        
        internal static string Modbus_Description {
            get {
                return ResourceManager.GetString("Modbus_Description", resourceCulture);
            }
        }
        
        internal static string ModbusCommFormat_Desc {
            get {
                return ResourceManager.GetString("ModbusCommFormat_Desc", resourceCulture);
            }
        }
        
        internal static string ModbusDataRate_Desc {
            get {
                return ResourceManager.GetString("ModbusDataRate_Desc", resourceCulture);
            }
        }
        
        internal static string ModbusNodeAddr_Desc {
            get {
                return ResourceManager.GetString("ModbusNodeAddr_Desc", resourceCulture);
            }
        }
        
        internal static string ModbusSlaveAddr_Desc {
            get {
                return ResourceManager.GetString("ModbusSlaveAddr_Desc", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap MultiDrive {
            get {
                object obj = ResourceManager.GetObject("MultiDrive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MultiDrive_520 {
            get {
                object obj = ResourceManager.GetObject("MultiDrive_520", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MultiDrive_520A {
            get {
                object obj = ResourceManager.GetObject("MultiDrive_520A", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap MultiDriveA {
            get {
                object obj = ResourceManager.GetObject("MultiDriveA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MustBeOnline {
            get {
                return ResourceManager.GetString("MustBeOnline", resourceCulture);
            }
        }
        
        internal static string NoDatabase_Header {
            get {
                return ResourceManager.GetString("NoDatabase_Header", resourceCulture);
            }
        }
        
        internal static string NoDatabase_Message {
            get {
                return ResourceManager.GetString("NoDatabase_Message", resourceCulture);
            }
        }

        internal static string NoDb_Header {
            get {
                return ResourceManager.GetString("NoDb_Header", resourceCulture);
            }
        }

        internal static string NoDb_Message {
            get {
                return ResourceManager.GetString("NoDb_Message", resourceCulture);
            }
        }
        
        internal static string NoHost_Message {
            get {
                return ResourceManager.GetString("NoHost_Message", resourceCulture);
            }
        }
        
        internal static string NoPort_Message {
            get {
                return ResourceManager.GetString("NoPort_Message", resourceCulture);
            }
        }
        
        internal static string NvsCrc_Desc {
            get {
                return ResourceManager.GetString("NvsCrc_Desc", resourceCulture);
            }
        }
        
        internal static string OutOfRange_Message2 {
            get {
                return ResourceManager.GetString("OutOfRange_Message2", resourceCulture);
            }
        }
        
        internal static string ParameterInvalid_Header {
            get {
                return ResourceManager.GetString("ParameterInvalid_Header", resourceCulture);
            }
        }
        
        internal static string ParameterInvalid_Message {
            get {
                return ResourceManager.GetString("ParameterInvalid_Message", resourceCulture);
            }
        }
        
        internal static string ParameterInvalid_Solution1 {
            get {
                return ResourceManager.GetString("ParameterInvalid_Solution1", resourceCulture);
            }
        }
        
        internal static string Parameters_Description {
            get {
                return ResourceManager.GetString("Parameters_Description", resourceCulture);
            }
        }
        
        internal static string ParameterType_BitEnum_DisplayName {
            get {
                return ResourceManager.GetString("ParameterType_BitEnum_DisplayName", resourceCulture);
            }
        }
        
        internal static string ParameterType_Boolean_DisplayName {
            get {
                return ResourceManager.GetString("ParameterType_Boolean_DisplayName", resourceCulture);
            }
        }
        
        internal static string ParameterType_SignedShort_DisplayName {
            get {
                return ResourceManager.GetString("ParameterType_SignedShort_DisplayName", resourceCulture);
            }
        }
        
        internal static string ParameterType_UnsignedShort_DisplayName {
            get {
                return ResourceManager.GetString("ParameterType_UnsignedShort_DisplayName", resourceCulture);
            }
        }
        
        internal static string ParameterType_ValueEnum_DisplayName {
            get {
                return ResourceManager.GetString("ParameterType_ValueEnum_DisplayName", resourceCulture);
            }
        }
        
        internal static string ParameterX {
            get {
                return ResourceManager.GetString("ParameterX", resourceCulture);
            }
        }
        
        internal static string ParamOutOfRange_Header {
            get {
                return ResourceManager.GetString("ParamOutOfRange_Header", resourceCulture);
            }
        }
        
        internal static string ParAnyData_Desc {
            get {
                return ResourceManager.GetString("ParAnyData_Desc", resourceCulture);
            }
        }
        
        internal static string ParDescriptor_Desc {
            get {
                return ResourceManager.GetString("ParDescriptor_Desc", resourceCulture);
            }
        }
        
        internal static string ParFull_Desc {
            get {
                return ResourceManager.GetString("ParFull_Desc", resourceCulture);
            }
        }
        
        internal static string ParInternalDflt_Desc {
            get {
                return ResourceManager.GetString("ParInternalDflt_Desc", resourceCulture);
            }
        }
        
        internal static string ParInternalMax_Desc {
            get {
                return ResourceManager.GetString("ParInternalMax_Desc", resourceCulture);
            }
        }
        
        internal static string ParInternalMin_Desc {
            get {
                return ResourceManager.GetString("ParInternalMin_Desc", resourceCulture);
            }
        }
        
        internal static string ParInternalVal_Desc {
            get {
                return ResourceManager.GetString("ParInternalVal_Desc", resourceCulture);
            }
        }
        
        internal static string ParName_Desc {
            get {
                return ResourceManager.GetString("ParName_Desc", resourceCulture);
            }
        }
        
        internal static string ParScaledDflt_Desc {
            get {
                return ResourceManager.GetString("ParScaledDflt_Desc", resourceCulture);
            }
        }
        
        internal static string ParScaledMax_Desc {
            get {
                return ResourceManager.GetString("ParScaledMax_Desc", resourceCulture);
            }
        }
        
        internal static string ParScaledMin_Desc {
            get {
                return ResourceManager.GetString("ParScaledMin_Desc", resourceCulture);
            }
        }
        
        internal static string ParScaledVal_Desc {
            get {
                return ResourceManager.GetString("ParScaledVal_Desc", resourceCulture);
            }
        }
        
        internal static string ParUnits_Desc {
            get {
                return ResourceManager.GetString("ParUnits_Desc", resourceCulture);
            }
        }
        
        internal static string PeripheralInfo_Description {
            get {
                return ResourceManager.GetString("PeripheralInfo_Description", resourceCulture);
            }
        }
        
        internal static string PF520ModbusIsMaster_Desc {
            get {
                return ResourceManager.GetString("PF520ModbusIsMaster_Desc", resourceCulture);
            }
        }
        
        internal static string PF5320ModbusMaster_Desc {
            get {
                return ResourceManager.GetString("PF5320ModbusMaster_Desc", resourceCulture);
            }
        }
        
        internal static string PortManagement_Desc {
            get {
                return ResourceManager.GetString("PortManagement_Desc", resourceCulture);
            }
        }
        
        internal static string PortNumberName {
            get {
                return ResourceManager.GetString("PortNumberName", resourceCulture);
            }
        }
        
        internal static string ProductSerial {
            get {
                return ResourceManager.GetString("ProductSerial", resourceCulture);
            }
        }
        
        internal static string ProductSeries {
            get {
                return ResourceManager.GetString("ProductSeries", resourceCulture);
            }
        }
        
        internal static string QuestionMarks {
            get {
                return ResourceManager.GetString("QuestionMarks", resourceCulture);
            }
        }
        
        internal static string ReadGroupElementX {
            get {
                return ResourceManager.GetString("ReadGroupElementX", resourceCulture);
            }
        }

        internal static string ReadOnly_Header {
            get {
                return ResourceManager.GetString("ReadOnly_Header", resourceCulture);
            }
        }
        
        internal static string ReadOnlyReason_Active {
            get {
                return ResourceManager.GetString("ReadOnlyReason_Active", resourceCulture);
            }
        }
        
        internal static string ReadOnlyReason_ReadOnly {
            get {
                return ResourceManager.GetString("ReadOnlyReason_ReadOnly", resourceCulture);
            }
        }
        
        internal static string ResetDeviceDescription {
            get {
                return ResourceManager.GetString("ResetDeviceDescription", resourceCulture);
            }
        }
        
        internal static string ResetToDefaults_Desc {
            get {
                return ResourceManager.GetString("ResetToDefaults_Desc", resourceCulture);
            }
        }
        
        internal static string SettingUp_LangX {
            get {
                return ResourceManager.GetString("SettingUp_LangX", resourceCulture);
            }
        }
        
        internal static string SettingUpDiagnostic {
            get {
                return ResourceManager.GetString("SettingUpDiagnostic", resourceCulture);
            }
        }
        
        internal static string SettingUpDiagnosticText {
            get {
                return ResourceManager.GetString("SettingUpDiagnosticText", resourceCulture);
            }
        }
        
        internal static string SettingUpFileGroup {
            get {
                return ResourceManager.GetString("SettingUpFileGroup", resourceCulture);
            }
        }
        
        internal static string SettingUpFileGroupFirst {
            get {
                return ResourceManager.GetString("SettingUpFileGroupFirst", resourceCulture);
            }
        }
        
        internal static string SettingUpParameter {
            get {
                return ResourceManager.GetString("SettingUpParameter", resourceCulture);
            }
        }
        
        internal static string SettingUpParameterText {
            get {
                return ResourceManager.GetString("SettingUpParameterText", resourceCulture);
            }
        }
        
        internal static string SingleByteActAddr_Desc {
            get {
                return ResourceManager.GetString("SingleByteActAddr_Desc", resourceCulture);
            }
        }

        internal static string SingleByteAddr_Desc {
            get {
                return ResourceManager.GetString("SingleByteAddr_Desc", resourceCulture);
            }
        }
        
        internal static string SpeedReference_Desc {
            get {
                return ResourceManager.GetString("SpeedReference_Desc", resourceCulture);
            }
        }
        
        internal static string StartSource_Desc {
            get {
                return ResourceManager.GetString("StartSource_Desc", resourceCulture);
            }
        }
        
        internal static string StatusBits_Desc {
            get {
                return ResourceManager.GetString("StatusBits_Desc", resourceCulture);
            }
        }
        
        internal static string StatusFeedback_Desc {
            get {
                return ResourceManager.GetString("StatusFeedback_Desc", resourceCulture);
            }
        }
        
        internal static string StringTooLong_Header {
            get {
                return ResourceManager.GetString("StringTooLong_Header", resourceCulture);
            }
        }
        
        internal static string StringTooLong_Message {
            get {
                return ResourceManager.GetString("StringTooLong_Message", resourceCulture);
            }
        }
        
        internal static string SubnetAddress {
            get {
                return ResourceManager.GetString("SubnetAddress", resourceCulture);
            }
        }
        
        internal static string SupportBits_Desc {
            get {
                return ResourceManager.GetString("SupportBits_Desc", resourceCulture);
            }
        }
        
        internal static string ToDriveDLX_Desc {
            get {
                return ResourceManager.GetString("ToDriveDLX_Desc", resourceCulture);
            }
        }
        
        internal static string ToNetDLX_Desc {
            get {
                return ResourceManager.GetString("ToNetDLX_Desc", resourceCulture);
            }
        }

        internal static string Unable_to_get_0_from_trend_data {
            get {
                return ResourceManager.GetString("Unable_to_get_0_from_trend_data", resourceCulture);
            }
        }

        internal static string Unable_to_get_data {
            get {
                return ResourceManager.GetString("Unable_to_get_data", resourceCulture);
            }
        }

        internal static string UnableToGetData_Header {
            get {
                return ResourceManager.GetString("UnableToGetData_Header", resourceCulture);
            }
        }

        internal static string UnableToGetData_Message {
            get {
                return ResourceManager.GetString("UnableToGetData_Message", resourceCulture);
            }
        }
        
        internal static string UnableToParse {
            get {
                return ResourceManager.GetString("UnableToParse", resourceCulture);
            }
        }
        
        internal static string UnableToWrite {
            get {
                return ResourceManager.GetString("UnableToWrite", resourceCulture);
            }
        }
        
        internal static string UnkDevice {
            get {
                return ResourceManager.GetString("UnkDevice", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap UnknownDevice {
            get {
                object obj = ResourceManager.GetObject("UnknownDevice", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string UnknownLanguage {
            get {
                return ResourceManager.GetString("UnknownLanguage", resourceCulture);
            }
        }
        
        internal static string UpdateDatabasesSolution {
            get {
                return ResourceManager.GetString("UpdateDatabasesSolution", resourceCulture);
            }
        }
        
        internal static string UploadingConfig {
            get {
                return ResourceManager.GetString("UploadingConfig", resourceCulture);
            }
        }

        internal static string UploadPortX {
            get {
                return ResourceManager.GetString("UploadPortX", resourceCulture);
            }
        }
        
        internal static string UserText {
            get {
                return ResourceManager.GetString("UserText", resourceCulture);
            }
        }
        
        internal static string Wired_To_Parameter_0 {
            get {
                return ResourceManager.GetString("Wired_To_Parameter_0", resourceCulture);
            }
        }
        
        internal static string WriteGroupElementX {
            get {
                return ResourceManager.GetString("WriteGroupElementX", resourceCulture);
            }
        }
        
        internal static string WriteROGroup {
            get {
                return ResourceManager.GetString("WriteROGroup", resourceCulture);
            }
        }
    }
}
