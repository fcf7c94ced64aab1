using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using RA.IDF.BasicObjects;
using RA.IDF.Comm.Message;
using RA.IDF.DataModel;
using RA.IDF.GUI.ParameterEditor.DsiParameterEditor;
using RA.IDF.StdDrive;
using RA.IDF.StdDrive.DSI;
using RA.Utilities;

using ZenmeTro;

namespace TalroMex {
    /// <summary>
    /// Device access for a serial multi-drive node. Each service object is looked up once per port
    /// in the constructor and cached in a sorted list, so a port whose module lacks a service never
    /// appears in that list and every call for that port returns -1.
    /// </summary>
    public class DeviceAccessIDFDsi : DeviceAccessIDF{

        protected IDsiNode              m_DsiNode;

        internal SortedList<byte, Module>            m_PortModule;
        internal SortedList<int, IDsiDeviceInfo>     m_PortDeviceInfo;
        internal SortedList<int, IDsiDpiExtensions>  m_PortDpiExtensions;
        internal SortedList<int, IDsiParameters>     m_PortParameters;
        internal SortedList<int, IDsiDiagnostics>    m_PortDiagnostics;
        internal SortedList<int, IDsiDriveNetworkIo> m_PortNetworkIo;

        protected List<IRAAcquisitionUpdate>         m_UpdateClasses        = new List<IRAAcquisitionUpdate>();

        /// <summary>
        /// Throws when the base node is not a DSI node, so every instance holds a non-null
        /// m_DsiNode and no other method checks it again.
        /// </summary>
        public DeviceAccessIDFDsi(Module module, eClientApp clientApp)
            : base(module, clientApp){
            m_DsiNode = m_BaseNode as IDsiNode;
            if(m_DsiNode == null) {
                throw new Exception();
            }
            // A copy of the node's port-to-module map is taken here. Ports added to the node later
            // are not seen until a new instance is built, for example through Clone.
            m_PortModule = new SortedList<byte, Module>(m_DsiNode.Ports);

            m_PortDeviceInfo = new SortedList<int, IDsiDeviceInfo>();
            m_PortDpiExtensions = new SortedList<int, IDsiDpiExtensions>();
            m_PortParameters = new SortedList<int, IDsiParameters>();
            m_PortDiagnostics = new SortedList<int, IDsiDiagnostics>();
            m_PortNetworkIo = new SortedList<int, IDsiDriveNetworkIo>();

            IDsiDeviceInfo deviceInfo;
            IDsiDpiExtensions dpiExtensions;
            IDsiParameters parameters;
            IDsiDiagnostics diagnostics;
            IDsiDriveNetworkIo networkIo;

            // A module that lacks a service just adds nothing to that service's list. Ports are
            // unique keys, so Add cannot meet a duplicate.
            foreach(KeyValuePair<byte, Module> kvp in m_PortModule) {

                if(kvp.Value.Data_TryGetValue(out deviceInfo)) {
                    m_PortDeviceInfo.Add(kvp.Key, deviceInfo);
                }
                if(kvp.Value.Data_TryGetValue(out dpiExtensions)) {
                    m_PortDpiExtensions.Add(kvp.Key, dpiExtensions);
                }
                if(kvp.Value.Data_TryGetValue(out parameters)) {
                    m_PortParameters.Add(kvp.Key, parameters);
                }
                if(kvp.Value.Data_TryGetValue(out diagnostics)) {
                    m_PortDiagnostics.Add(kvp.Key, diagnostics);
                }
                if(kvp.Value.Data_TryGetValue(out networkIo)) {
                    m_PortNetworkIo.Add(kvp.Key, networkIo);
                }
            }
        }
        /// <summary>
        /// Returns -1 when the node reports a negative port for the base module. The out value
        /// still holds that negative port.
        /// </summary>
        public override int GetPortValue(out int InitializePortValue) {
            InitializePortValue = m_DsiNode.GetPort(m_BaseModule);
            if(InitializePortValue < 0) { return -1; }
            return 0;
        }
        public override int GetParameterValue(ParameterID pid, out int nParameterValue) {
            nParameterValue = 0;

            IDsiParameterItem parameter;
            if(!GetParDiag(pid, out parameter)) { return -1; }
            ResponseMessage<KindredData<DsiInternalValue>> response = parameter.InternalValue.SynchronousRead();
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            nParameterValue = response.ResponseData.Value_Data.Value;
            return 0;
        }

        public override int SetParameterValue(ParameterID pid, int nParameterValue) {
            IDsiParameterItem parameter;
            if(!GetParDiag(pid, out parameter)) { return -1; }

            // The value is cast to ushort, so only the low 16 bits go to the drive. For example -1
            // is sent as 65535 and 70000 is sent as 4464.
            ResponseMessage<KindredData<DsiInternalValue>> response = parameter.InternalValue.SynchronousWrite(new DsiInternalValue((ushort)nParameterValue, parameter.Descriptor.ParameterType));
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            return 0;
        }
        public override int GetParameterEngineerValueString(ParameterID pid, out string strParameterEngineerValue) {
            strParameterEngineerValue = string.Empty;

            IDsiParameterItem parameter;
            if(!GetParDiag(pid, out parameter)) { return -1; }
            ResponseMessage<KindredData<DsiScaledValue>> response = parameter.ScaledValue.SynchronousRead();
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            // For Integer and Word parameters every space is removed from the scaled string, so a
            // string like "1 500" reaches callers as "1500". Other types pass through unchanged.
            switch(parameter.Descriptor.ParameterType) {
                case DsiParameterType.Integer:
                case DsiParameterType.Word:
                    strParameterEngineerValue = response.ResponseData.Value_String.Replace(" ", string.Empty);
                    break;
                default:
                    strParameterEngineerValue = response.ResponseData.Value_String;
                    break;
            }
            return 0;
        }
        public override int SetParameterEngineerValueString(ParameterID pid, string strParameterEngineerValue) {
            IDsiParameterItem parameter;
            if(!GetParDiag(pid, out parameter)) { return -1; }

            ResponseMessage response = parameter.ScaledValue.SynchronousWrite(strParameterEngineerValue);
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            return 0;
        }
        public override int ConvertParameterInternalValueToEngineer(ParameterID pid, int nParameterValue, out string strParameterEngineerValue) {
            strParameterEngineerValue = string.Empty;

            IDsiParameterItem parameter;
            if(!GetParDiag(pid, out parameter)) { return -1; }

            // Same 16-bit truncation as in SetParameterValue. The value is wrapped with the
            // current time only because the conversion expects full kindred data.
            DsiInternalValue parameterValue = new DsiInternalValue((ushort)nParameterValue, parameter.Descriptor.ParameterType);
            KindredData<DsiInternalValue> fullData = parameter.GetFullInternalData(parameterValue, DateTime.UtcNow);

            KindredData<DsiScaledValue> scaledData;

            ResultInfo resultInfo = parameter.TryConvertInternalToScaled(fullData, out scaledData);
            if(!resultInfo.IsSuccess) {
                m_strLastError = resultInfo.ErrorMessage.Message;
                return -1;
            }
            switch(parameter.Descriptor.ParameterType) {
                case DsiParameterType.Integer:
                case DsiParameterType.Word:
                    strParameterEngineerValue = scaledData.Value_String.Replace(" ", string.Empty);
                    break;
                default:
                    strParameterEngineerValue = scaledData.Value_String;
                    break;
            }
            return 0;
        }
        public override int ConvertParameterEngineerValueStringToInternal(ParameterID pid, string strParameterEngineerValue, out int nParameterValue) {
            nParameterValue = 0;

            IDsiParameterItem parameter;
            if(!GetParDiag(pid, out parameter)) { return -1; }

            KindredData<DsiScaledValue> scaledData;
            ResultInfo resultInfo = parameter.ScaledValue.TryParse(strParameterEngineerValue, out scaledData);
            if(!resultInfo.IsSuccess) {
                m_strLastError = resultInfo.ErrorMessage.Message;
                return -1;
            }

            KindredData<DsiInternalValue> internalData;
            resultInfo = parameter.TryConvertScaledToInternal(scaledData, out internalData);
            // Failure is judged by the converted data being null, not by resultInfo.IsSuccess. A
            // result that reports an error but still yields a value is treated as success.
            if(internalData == null || internalData.Value_Data == null) {
                m_strLastError = resultInfo.ErrorMessage.Message;
                return -1;
            }

            nParameterValue = internalData.Value_Data.Value;
            return 0;
        }
        /// <summary>
        /// Service 0 means SetAttributeSingle and any other value means GetAttributeSingle. Only
        /// the first nDataSize bytes of DataArray are sent. When nDataSize is 0 or less, nothing is
        /// sent and DataArray may be null.
        /// </summary>
        public override int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize) {

            List<byte> data = new List<byte>();
            if(nDataSize > 0) {
                data.AddRange(DataArray);
                if(nDataSize < data.Count) {
                    // Trims the payload when the caller's array is longer than nDataSize. For
                    // example, with a 10-byte array and nDataSize 4, bytes 4 to 9 are dropped.
                    data.RemoveRange(nDataSize, data.Count - nDataSize);
                }
            }

            DpiMessage msg = new DpiMessage {
                Priority = MessagePriority.InterruptActionResponse,
                Path = DpiMessage.GetDpiPathSegment(bPortIsVirtual ? PathSegmentType.VirtualPort : PathSegmentType.Port, true, (byte)nPortValue),
                ServiceType = nService == 0 ? DpiService.SetAttributeSingle : DpiService.GetAttributeSingle,
                ClassNumber = (byte)nClass,
                InstanceNumber = (ushort)nInstance,
                AttributeNumber = (byte)nAttribute,
                ServiceData = data.ToArray()
            };

            OnlineResponseMessage response = m_DsiNode.SendGeneric(msg);
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            int index = 0;
            // Steps past the base DPI header in the reply. Afterwards index points at the first
            // payload byte.
            ResultInfo resultI = DpiMessage.InterpretBaseDpi(response, -1, ref index);
            if(!resultI.IsSuccess) {
                m_strLastError = resultI.ErrorMessage.Message;
                return -1;
            }
            // On success both ref arguments are replaced: DataArray becomes a new array holding
            // only the payload and nDataSize is its length. For example, a 12-byte reply with a
            // 4-byte header gives nDataSize 8.
            nDataSize = response.ResponseData.Length - index;
            DataArray = new byte[nDataSize];
            int dataCount = 0;
            for(int i = index; i < response.ResponseData.Length; ++i) {
                DataArray[dataCount] = response.ResponseData[i];
                ++dataCount;
            }
            return 0;
        }
        /// <summary>
        /// Virtual ports have no support bits and return -1. A failed support-bit read returns -1
        /// without setting m_strLastError.
        /// </summary>
        public override int GetPortDeviceSupportBits(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits) {

            supportBits = default(ProductOptionSupportBits);

            if(bVirtual) {
                return -1;
            }

            IDsiDeviceInfo deviceInfo;
            if(!GetDeviceInfo(nPortValue, out deviceInfo)) { return -1; }

            DsiId id = deviceInfo.Owner.ModuleID as DsiId;
            if(id == null) {
                return -1;
            }

            DsiSupportBits productOptions;
            ResponseMessage<KindredData<DsiSupportBits>> response = deviceInfo.SupportBits.OpeningRead();
            if(!response.ResultInfo.IsSuccess) {
                return -1;
            }
            productOptions = response.ResponseData.Value_Data;

            // Only diagnostics, flash, boot mode, reset and routers come from the device's bits.
            // Fault data and groups are always reported as supported, and every other flag is
            // fixed false.
            supportBits = new ProductOptionSupportBits {
                AlarmClassSupported = false,
                AlarmDataSupported = false,
                ApplicationSetClassSupported = false,
                BitEnumClassSupported = false,
                CommonLogicStatusRedefSupported = false,
                ConfigurationClassSupported = false,
                CustomDeviceFunctionSupported = false,
                DeviceIsPeripheral = id.FamilyCode == 0 || id.FamilyCode == 255,
                DeviceSerialNumberSupported = false,
                DiagnosticClassSupported = EnumHelper.IsBitSetUInt16(productOptions, DsiSupportBits.Diagnostics),
                DPI_FunctionKeySupported = false,
                DPI_LED_StatusSupported = false,
                DPI_LimitsSupported = false,
                EnumClassSupported = false,
                ExtendedOptionBitsSupported = false,
                FamilyCodeListSupported = false,
                FaultDataSupported = true,
                FlashClassSupported = EnumHelper.IsBitSetUInt16(productOptions, DsiSupportBits.Flash),
                FlashObjectSupportsStatus = false,
                FW_UUID_Supported = false,
                GroupClassSupported = true,
                HelpTextClassSupported = false,
                InBootMode = EnumHelper.IsBitSetUInt16(productOptions, DsiSupportBits.Bootloader),
                LanguageCodeListSupported = false,
                LinkTableSupported = false,
                LoBit27_DPI_Bit27 = false,
                LongHelpTextSupported = false,
                MFG_DataClassSupported = false,
                MultipleUserSetsSupported = false,
                MV_StartupSelectionSupported = false,
                MV_StartupUsesConditionals = false,
                MVStartupClassSupported = false,
                NVS_CommandSelectSupported = false,
                NVS_RecallRequired = false,
                NVS_SaveRequired = false,
                OnlyAlarmInst1Supported = false,
                OnlyFaultInst1Supported = false,
                ParameterAccess_PW_Supported = false,
                ParameterAliasSupported = false,
                ParameterErrorClassSupported = false,
                ParameterMax_PW_ValSupported = false,
                PasswordClassSupported = false,
                PeripheralCtrlSourceSelParam = false,
                PeripheralRefFdbkSupported = false,
                ProcessDisplayBarGraphSupported = false,
                ProcessDisplayClassSupported = false,
                RealTimeClockSupported = false,
                ResetCommandSupported = EnumHelper.IsBitSetUInt16(productOptions, DsiSupportBits.ResetSupported),
                RouterClassSupported = EnumHelper.IsBitSetUInt16(productOptions, DsiSupportBits.Routers),
                SelectionObjectClassSupported = false,
                SmartListFunctionSupported = false,
                SpeedProfileClassSupported = false,
                StartupClassSupported = false,
                StatusListFunctionSupported = false,
                TechSupportTextSupported = false,
                TimeClassSupported = false,
                TrendClassSupported = false,
                UserSetAccessSupported = false,
                UserSetTextFunctionSupported = false,
                WritableStatusListSupported = false,
                WriteLongHelpTextSupported = false,
                WriteSmartListFunctionSupported = false,
                WriteTrendFileSupported = false,
                XferBetweenUserSetsSupported = false
            };
            return 0;
        }
        /// <summary>
        /// Only checks that the port is real and has device info. The extended bits are always left
        /// at their default.
        /// </summary>
        public override int GetPortDeviceExtendedSupportBits(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits) {
            extendedSupportBits = default(ExtendedProductOptionSupportBits);

            if(bVirtual) {
                return -1;
            }

            IDsiDeviceInfo deviceInfo;
            if(!GetDeviceInfo(nPortValue, out deviceInfo)) { return -1; }

            return 0;
        }
        public override DeviceAccess Clone() {
            return new DeviceAccessIDFDsi(m_BaseModule, ClientAppType);
        }
        public override int ClearDeviceFaultOrEvent(int nPortValue) {
            IDsiFaults faults;
            if(!GetFaults(nPortValue, out faults)) { return -1; }
            ResponseMessage response = faults.FaultService.SynchronousWrite(DsiFaultService.ClearFault);
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
            }
            // Success depends only on the write's result. The error text is stored just before
            // this, so m_strLastError is set whenever -1 comes from a failed write.
            if(!response.ResultInfo.IsSuccess) { return -1; }
            return 0;
        }
        public override int ClearDeviceFaultOrEventQueue(int nPortValue) {
            IDsiFaults faults;
            if(!GetFaults(nPortValue, out faults)) { return -1; }
            ResponseMessage response = faults.FaultService.SynchronousWrite(DsiFaultService.ClearEventQueue);
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
            }
            if(!response.ResultInfo.IsSuccess) { return -1; }
            return 0;
        }
        public override int GetBrandCode(int nPortValue, out int nBrandCode) {
            nBrandCode = 0;

            Module module;
            if(!GetModule(nPortValue, out module)) { return -1; }

            DsiId id = module.ModuleID as DsiId;
            if(id == null) {
                return -1;
            }

            nBrandCode = (int)id.BrandCode;
            return 0;
        }
        public override int GetConfigCode(int nPortValue, out int nConfigCode) {
            nConfigCode = 0;

            Module module;
            if(!GetModule(nPortValue, out module)) { return -1; }

            DsiId id = module.ModuleID as DsiId;
            if(id == null) {
                return -1;
            }

            nConfigCode = (int)id.ConfigCode;
            return 0;
        }
        public override int GetConnectedPortValue(out int nConnectedPortValue) {
            nConnectedPortValue = m_DsiNode.GetPort(m_DsiNode.ConnectedModule);
            return 0;
        }
        public override int GetCustomCode(int nPortValue, out int nCustomCode) {
            nCustomCode = 0;

            Module module;
            if(!GetModule(nPortValue, out module)) { return -1; }

            DsiId id = module.ModuleID as DsiId;
            if(id == null) {
                return -1;
            }

            nCustomCode = (int)id.CustomCode;
            return 0;
        }
        /// <summary>
        /// Only checks that the port exists. nCustomRev is always 0.
        /// </summary>
        public override int GetCustomRev(int nPortValue, out int nCustomRev) {
            nCustomRev = 0;
            Module module;
            if(!GetModule(nPortValue, out module)) { return -1; }
            return 0;
        }
        public override int GetDescriptorAttributes(int nPortValue, int nParameterNumber, out structParameterDescriptorAttributes DescriptorAttributes) {
            DescriptorAttributes = default(structParameterDescriptorAttributes);
            structFullParameterInfo fullParInfo;
            int nError = GetFullParameterDescription(new ParameterID(nPortValue, nParameterNumber), out fullParInfo);
            if(nError != 0) { return nError; }
            DescriptorAttributes = fullParInfo.descriptorAttributes;
            return 0;
        }
        public override int GetDeviceConfigurationText(int nPortValue, out string strConfigurationText) {
            strConfigurationText = string.Empty;
            IDsiDeviceInfo deviceInfo;
            if(!GetDeviceInfo(nPortValue, out deviceInfo)) { return -1; }
            strConfigurationText = deviceInfo.ConfigText;
            return 0;
        }
        public override int GetDeviceFamilyText(int nPortValue, out string strFamilyText) {
            strFamilyText = string.Empty;
            IDsiDeviceInfo deviceInfo;
            if(!GetDeviceInfo(nPortValue, out deviceInfo)) { return -1; }
            strFamilyText = deviceInfo.FamilyText;
            return 0;
        }
        public override int GetDeviceStatusText(int nPortValue, out string strStatusText) {
            strStatusText = string.Empty;
            IDsiDeviceInfo deviceInfo;
            if(!GetDeviceInfo(nPortValue, out deviceInfo)) { return -1; }
            ResponseMessage<KindredData<string>> response = deviceInfo.StatusText.SynchronousRead();
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            strStatusText = response.ResponseData.Value_Data;
            return 0;
        }
        public override int GetDeviceUserText(int nPortValue, out string strDeviceUserText) {
            strDeviceUserText = string.Empty;
            IDsiDpiExtensions dpiExtensions;
            if(!GetDpiExtensions(nPortValue, out dpiExtensions)) { return -1; }
            // A device without DPI extensions reports success with empty text. A failed read also
            // returns 0 and leaves the text empty, and m_strLastError is not set.
            if(!dpiExtensions.Supported) { return 0; }
            ResponseMessage<KindredData<string>> response = dpiExtensions.UserText.SynchronousRead();
            if(response.ResponseData != null) {
                strDeviceUserText = response.ResponseData.Value_Data;
            }
            return 0;
        }
        public override int GetDoesParameterExists(ParameterID parameterID, out bool bDoesExist) {
            bDoesExist = false;
            IDsiParameterItem parameter;
            if(!GetParDiag(parameterID, out parameter)) { return -1; }
            // Hidden parameters count as not existing, even though the lookup found them.
            bDoesExist = !parameter.Descriptor.Hidden; 
            return 0;
        }
        public override int GetEnumText(ParameterID parameterID, int nEnumValue, out string strEnumText) {
            strEnumText = string.Empty;
            IDsiParameterItem parameter;
            if(!GetParDiag(parameterID, out parameter)) { return -1; }
            IDsiParameterEnumItem enumParameter = parameter as IDsiParameterEnumItem;
            if(enumParameter == null) { return -1; }
            // Enum keys are bytes, so values outside 0 to 255 fail here before the cast would wrap
            // them.
            if(nEnumValue < 0 || nEnumValue > byte.MaxValue) { return -1; }
            if(!enumParameter.EnumValues.TryGetValue((byte)nEnumValue, out strEnumText)) { return -1; }
            return 0;
        }
        public override int GetFamilyCode(int nPortValue, out int nFamilyCode) {
            nFamilyCode = 0;

            Module module;
            if(!GetModule(nPortValue, out module)) { return -1; }

            DsiId id = module.ModuleID as DsiId;
            if(id == null) {
                return -1;
            }

            nFamilyCode = (int)id.FamilyCode;
            return 0;
        }
        public override int GetFileCount(int nPortValue, ParameterType Type, out int nFileCount) {
            nFileCount = 0;
            return 0;
        }
        /// <summary>
        /// The descriptive fields are filled first. Then the live internal value is read, so one
        /// call costs at least one synchronous read on the link.
        /// </summary>
        public override int GetFullParameterDescription(ParameterID parameterID, out structFullParameterInfo structFullParameter) {
            int nError = GetNonValueOnlineParameterInfo(parameterID, out structFullParameter);
            if(nError != 0) { return nError; }

            IDsiParameterItem parameter;
            if(!GetParDiag(parameterID, out parameter)) { return -1; }
            ResponseMessage<KindredData<DsiInternalValue>> response = parameter.InternalValue.SynchronousRead();
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            structFullParameter.nValue = response.ResponseData.Value_Data.Value;

            return 0;
        }
        public override int GetFullParameterOfflineDescription(ParameterID parameterID, out structFullParameterOfflineInfo structFullParameterOffline) {
            structFullParameterOffline = default(structFullParameterOfflineInfo);

            structFullParameterInfo fullParInfo;
            int nError = GetFullParameterDescription(parameterID, out fullParInfo);
            if(nError != 0) { return nError; }

            // Divisor is always 1 and every "parameter instance" link is 0 because DSI scaling is
            // not linked to other parameters.
            structFullParameterOffline = new structFullParameterOfflineInfo {
                descriptorAttributes = fullParInfo.descriptorAttributes,
                Exists_Valid = fullParInfo.Exists_Valid,
                extendedDescriptorAttributes = fullParInfo.extendedDescriptorAttributes,
                nBase = fullParInfo.nBase,
                nBaseParameterInstance = 0,
                nDefaultValue = fullParInfo.nDefaultValue,
                nDefautParameterInstance = 0,
                nDivisor = 1,
                nDivisorParameterInstance = 0,
                nFormulaNumber = 0,
                nHelpInstance = 0,
                nMaxParameterInstance = 0,
                nMaxValue = fullParInfo.nMaxValue,
                nMinParameterInstance = 0,
                nMinValue = fullParInfo.nMinValue,
                nMultiplier = fullParInfo.nMultiplier,
                nMultiplierParameterInstance = 0,
                nOffset = fullParInfo.nOffset,
                nOffsetParameterInstance = 0,
                nValue = fullParInfo.nValue,
                strName = fullParInfo.strName,
                strUnit = fullParInfo.strUnit
            };
            return 0;
        }
        public override int GetGroupCount(int nPortValue, ParameterType Type, int nFileNumber, out int nGroupCount) {
            nGroupCount = 0;
            return 0;
        }
        public override int GetGroupName(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out string strGroupName) {
            strGroupName = string.Empty;
            return 0;
        }
        public override int GetGroupParameters(int nPortValue, int nFileNumber, int nGroupNumber, out int[] ParameterNumbers) {
            ParameterNumbers = null;
            return 0;
        }
        public override int GetGroupParameters(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out ParameterID[] parameterIDs) {
            parameterIDs = null;
            return 0;
        }
        public override int GetLanguageCode(out int nLanguageCode) {
            nLanguageCode = -1;
            IDsiDeviceInfo deviceInfo;
            // The language is always read from port 0, the host drive, whatever port the caller
            // has in mind.
            if(!m_PortDeviceInfo.TryGetValue(0, out deviceInfo)) { return -1; }
            ResponseMessage<KindredData<StdDrvLanguage>> response = deviceInfo.Language.SynchronousRead();
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            nLanguageCode = (int)response.ResponseData.Value_Data;
            return 0;
        }
        /// <summary>
        /// Link and fault types return -1. A port without a parameter or diagnostic list returns
        /// -2. An empty list gives number 0 with success.
        /// </summary>
        public override int GetLastParameterNumber(int nPortValue, ParameterType type, out ParameterID lastParameter) {
            lastParameter = new ParameterID(nPortValue, -1);
            if(IsDisposed) { return -1; }
            if(type == ParameterType.Link || type == ParameterType.Fault) {
                return -1;
            }
            IDsiDiagnostics diagnostics;
            if(type == ParameterType.Diagnostic) {
                if(!m_PortDiagnostics.TryGetValue(nPortValue, out diagnostics)) { return -2; }
                if(diagnostics.Parameters.Count == 0) {
                    lastParameter = new ParameterID(nPortValue, 0, type);
                }
                else {
                    // Relies on Keys being sorted ascending, so the last key is the highest
                    // parameter number.
                    lastParameter = new ParameterID(nPortValue, diagnostics.Parameters.Keys[diagnostics.Parameters.Count - 1], type);
                }
                return 0;
            }
            IDsiParameters parameters;
            if(!m_PortParameters.TryGetValue(nPortValue, out parameters)) { return -2; }
            if(parameters.Parameters.Count == 0) {
                lastParameter = new ParameterID(nPortValue, 0, type);
                return 0;
            }
            lastParameter = new ParameterID(nPortValue, parameters.Parameters.Keys[parameters.Parameters.Count - 1], type);
            return 0;
        }
        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out float fFeedBackValue) {
            fFeedBackValue = 0;
            int nFeedBackValue;
            int nError = GetLogicStatusAndFeedBack(nPort, out nLogicStatusValue, out nFeedBackValue);
            if(nError != 0) { return nError; }
            // Reinterprets the raw 32-bit feedback bits as an IEEE float without converting the
            // value. For example, 0x3F800000 becomes 1.0f.
            fFeedBackValue = BitConverter.ToSingle(BitConverter.GetBytes(nFeedBackValue), 0);
            return 0;
        }
        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out int nFeedBackValue) {

            nLogicStatusValue = 0;
            nFeedBackValue = 0;

            if(IsDisposed) { return -1; }

            IDsiDriveNetworkIo networkIo;
            if(!GetDriveNetworkIo(nPort, out networkIo)) { return -1; }

            // A single node-wide read refreshes the status and feedback caches. The per-port
            // values below are then taken from LastRead, so this read has to come first.
            ResponseMessage response = m_DsiNode.StatusFeedback.SynchronousRead();
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            nLogicStatusValue = (int)networkIo.StatusBits.LastRead.Value_Data;
            nFeedBackValue = networkIo.Feedback.InternalValue.LastRead.Value_Data.Value;
            return 0;
        }
        public override int GetNonValueOnlineParameterInfo(ParameterID parameterID, out structFullParameterInfo structFullParameter) {
            structFullParameter = default(structFullParameterInfo);
            structFullParameter.SetToDefault();
            if(IsDisposed) { return -1; }
            IDsiParameterItem paramDesc;
            if(!GetParDiag(parameterID, out paramDesc)) { return -1; }


            GetParameterDescriptorAttributes(paramDesc, out structFullParameter.descriptorAttributes);
            structFullParameter.enumTypeParameter = structFullParameter.descriptorAttributes.nParameterDataType;
            structFullParameter.Exists_Valid = true;
            structFullParameter.extendedDescriptorAttributes.SetToDefault();
            structFullParameter.nBase = (short)paramDesc.Descriptor.ScaleBase;
            structFullParameter.nDefaultValue = paramDesc.DefaultInternalData.Value_Data.Value;
            structFullParameter.nDivisor = 1;
            structFullParameter.nLinkValue = 0;
            structFullParameter.nMaxValue = paramDesc.MaximumInternalData.Value_Data.Value;
            structFullParameter.nMinValue = paramDesc.MinimumInternalData.Value_Data.Value;
            structFullParameter.nMultiplier = (short)paramDesc.Descriptor.ScaleMultiplier;

            IDsiParameterItem tempDesc;
            int tempParNum = parameterID.Number;
            // Calls the base class overload that takes only a port. Its result bounds the
            // wrap-around search for the next and previous visible parameter.
            if(GetLastParameterNumber(parameterID.Port, out int lastParameterNumber) != 0) { return -1; }
            // Walks forward to the next non-hidden parameter, wrapping after the last one to 1. A
            // gap in the numbering stops the walk and gives 1. If every parameter is hidden, the
            // walk returns to the start parameter, whose own hidden flag ends the loop.
            do {
                ++tempParNum;
                if(tempParNum > lastParameterNumber) {
                    tempParNum = 1;
                }

                if(!GetParDiag(new ParameterID(parameterID.Port, tempParNum, parameterID.Type), out tempDesc)) {
                    tempParNum = 1;
                    break;
                }
            }
            while(tempDesc.Descriptor.Hidden);
            // The cast to short truncates parameter numbers above 32767.
            structFullParameter.nNextParameterNumber = (short)tempParNum;

            tempParNum = parameterID.Number;
            // Walks backward from number 0 to the last number. A missing number ends the walk and
            // is reported as is, so the previous number can point at a gap.
            do {
                --tempParNum;
                if(tempParNum < 1) {
                    tempParNum = lastParameterNumber;
                }
            }
            while(GetParDiag(new ParameterID(parameterID.Port, tempParNum, parameterID.Type), out tempDesc) && tempDesc.Descriptor.Hidden);
            structFullParameter.nPreviousParameterNumber = (short)tempParNum;

            structFullParameter.nOffset = paramDesc.Descriptor.ScaleOffset;
            structFullParameter.nVersion = 1;

            structFullParameter.strName = paramDesc.Name;
            structFullParameter.strUnit = paramDesc.Units;

            return 0;
        }

        private bool GetParameterDescriptorAttributes(IDsiParameterItem parameter, out structParameterDescriptorAttributes paramAttrib) {
            paramAttrib = default(structParameterDescriptorAttributes);
            if(parameter == null) { return false; }
            switch(parameter.Descriptor.ParameterType) {
                case DsiParameterType.Integer:
                    paramAttrib.nParameterDataType = eRADrvDataType.INT_U16;
                    paramAttrib.bParameterSignedType = false;
                    paramAttrib.bParameterEnumTextType = true;
                    break;
                case DsiParameterType.Word:
                    paramAttrib.nParameterDataType = eRADrvDataType.INT_S16;
                    paramAttrib.bParameterSignedType = false;
                    paramAttrib.bParameterEnumTextType = false;
                    break;
                case DsiParameterType.Float:
                    paramAttrib.nParameterDataType = eRADrvDataType.FLOAT;
                    paramAttrib.bParameterSignedType = true;
                    paramAttrib.bParameterEnumTextType = false;
                    break;
                case DsiParameterType.Long:
                    paramAttrib.nParameterDataType = eRADrvDataType.INT_U32;
                    paramAttrib.bParameterSignedType = false;
                    paramAttrib.bParameterEnumTextType = false;
                    break;
                case DsiParameterType.Bit:
                    paramAttrib.nParameterDataType = eRADrvDataType.BOOL;
                    paramAttrib.bParameterSignedType = false;
                    paramAttrib.bParameterEnumTextType = true;
                    break;
                default:
                    paramAttrib.nParameterDataType = eRADrvDataType.UNDEFINED;
                    paramAttrib.bParameterSignedType = false;
                    paramAttrib.bParameterEnumTextType = false;
                    break;
            }
            paramAttrib.bParameterHiddenType = parameter.Descriptor.Hidden;
            paramAttrib.bParameterLinkSinkType = false;
            paramAttrib.bParameterNVSRecallableType = !parameter.Descriptor.RamOnly;
            paramAttrib.bParameterWritableType = !parameter.Descriptor.ReadOnly;
            paramAttrib.bParameterWritableInRunType = !parameter.Descriptor.ReadOnlyIfRunning;
            paramAttrib.bParameterIndexedType = false;
            // Decimal digits come from the power-of-ten divisor. For example, a divisor of 100
            // gives 2 and a divisor of 1 gives 0. A divisor that is not a power of ten is
            // truncated, so 50 gives 1.
            paramAttrib.nParameterDecimalDigits = (int)Math.Log10(parameter.Descriptor.ScaleDivisor);
            paramAttrib.bParameterOfflineEditType = true;
            paramAttrib.bParameterFormulaLinksType = false;
            paramAttrib.bParameterWritableEnumsType = false;
            paramAttrib.bParameterLinkSourceType = false;
            paramAttrib.bParameterEnhancedBitEnumType = false;
            paramAttrib.bParameterEnhancedEnumType = false;
            paramAttrib.bParameterExtendedDescriptorType = false;
            paramAttrib.bParameterAlwaysLoadType = false;
            return true;
        }
        public override IRAAcquisitionUpdate GetNewAcquisitionUpdate(CommLostEventHandler commLostEventHandler) {
            try {
                if(IsDisposed) { return null; }
                AcquisitionUpdateIDFDsi update = new AcquisitionUpdateIDFDsi(this, commLostEventHandler);
                update.Disposed += AcquisitionUpdateDisposed;
                // Each update object is tracked until it raises Disposed, which removes it again.
                // Any failure while building one returns null instead of throwing.
                m_UpdateClasses.Add(update);
                return update;
            }
            catch {
                return null;
            }
        }
        private void AcquisitionUpdateDisposed(object sender, EventArgs e) {
            m_UpdateClasses.Remove((IRAAcquisitionUpdate)sender);
        }
        public override int GetParameterFormulaLinks(ParameterID parameterID, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink) {
            nMultiplierLink = 0;
            nDivisorLink = 0;
            nBaseLink = 0;
            nOffsetLink = 0;

            return 0;
        }

        public override int GetParameterLinkValue(ParameterID parameterID, out int nLinkValue) {
            nLinkValue = 0;
            return 0;
        }
        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterID[] parameterIDs) {
            parameterIDs = null;
            return 0;
        }
        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterName_ID[] parameterIDs) {
            parameterIDs = null;
            return 0;
        }
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText) {
            nVendorCode = 0;
            nFamilyCode = -1;
            nConfigurationCode = -1;
            bCurrentNodeConnection = false;
            strFamilyText = string.Empty;
            strConfigurationText = string.Empty;

            IDsiDeviceInfo deviceInfo;
            if(!GetDeviceInfo(nPortValue, out deviceInfo)) { return -1; }

            Module module;
            if(!GetModule(nPortValue, out module)) { return -1; }

            // The as-cast is not checked. A module ID that is not a DraroVioId throws here
            // instead of returning -1.
            DraroVioId id = module.ModuleID as DraroVioId;
            nVendorCode = (int)id.BrandCode;
            nFamilyCode = (int)id.FamilyCode;
            nConfigurationCode = (int)id.ConfigCode;
            bCurrentNodeConnection = m_DsiNode.GetPort(m_DsiNode.ConnectedModule) == nPortValue;
            strFamilyText = deviceInfo.FamilyText;
            strConfigurationText = deviceInfo.ConfigText;

            return 0;
        }
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText, out int nRatingCode, out string strRatingText) {

            nRatingCode = 0;
            strRatingText = string.Empty;
            nVendorCode = 0;
            nFamilyCode = -1;
            nConfigurationCode = -1;
            bCurrentNodeConnection = false;
            strFamilyText = string.Empty;
            strConfigurationText = string.Empty;

            IDsiDeviceInfo deviceInfo;
            if(!GetDeviceInfo(nPortValue, out deviceInfo)) { return -1; }

            Module module;
            if(!GetModule(nPortValue, out module)) { return -1; }

            DraroVioId id = module.ModuleID as DraroVioId;
            nVendorCode = (int)id.BrandCode;
            nFamilyCode = (int)id.FamilyCode;
            nConfigurationCode = (int)id.ConfigCode;
            bCurrentNodeConnection = m_DsiNode.GetPort(m_DsiNode.ConnectedModule) == nPortValue;
            // This overload trims the family and config texts, unlike the shorter overload. Rating
            // fields are always 0 and empty.
            strFamilyText = deviceInfo.FamilyText.Trim();
            strConfigurationText = deviceInfo.ConfigText.Trim();
            return 0;
        }
        public override int GetPortDeviceType(int nPortValue, out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort) {
            bCurrentNodeConnection = m_DsiNode.GetPort(m_DsiNode.ConnectedModule) == nPortValue;

            IDsiDeviceInfo deviceInfo;
            // A port counts as real only if its module exposed device info. Virtual ports are
            // never reported.
            bHasRealPort = GetDeviceInfo(nPortValue, out deviceInfo);
            bHasVirtualPort = false;
            return 0;
        }
        public override int GetPortsInUse(out int[] ArrayPorts) {
            // Only ports whose module exposed device info are listed, in ascending order.
            ArrayPorts = m_PortDeviceInfo.Keys.ToArray();
            return 0;
        }
        public override int GetPortSupportsIndirectSelections(int nPortValue, ParameterID indirectParameter, out bool IncludesIndirectTypesLists) {
            IncludesIndirectTypesLists = false;
            return 0;
        }
        public override int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev) {
            nMajorRev = -1;
            nMinorRev = -1;
            strProductRev = string.Empty;
            Module module;
            if(!GetModule(nPortValue, out module)) { return -1; }
            nMajorRev = module.ModuleID.Version.Major;
            nMinorRev = module.ModuleID.Version.Minor;
            // The minor revision is padded to three digits with an invariant separator. For
            // example, 2.5 formats as "2.005".
            strProductRev = module.ModuleID.Version.Major + NumberFormatInfo.InvariantInfo.NumberDecimalSeparator + module.ModuleID.Version.Minor.ToString("D3");

            return 0;
        }
        public override int GetProductSeries(int nPortValue, out int nSeries) {
            nSeries = 0;
            if(IsDisposed) { return -1; }

            IDsiDeviceInfo deviceInfo;
            if(!m_PortDeviceInfo.TryGetValue(nPortValue, out deviceInfo)) {
                return -1;
            }

            nSeries = deviceInfo.SeriesNumber;
            return 0;
        }
        public override int GetProtocol(out ProtocolFlags eProtocol) {
            // More than one drive module on the link selects DSI multi-drive mode. Zero or one
            // drive selects plain DPI.
            if(NumberOfDrives() > 1) {
                eProtocol = ProtocolFlags.DSI_ON;
            }
            else {
                eProtocol = ProtocolFlags.DPI_ON;
            }
            return 0;
        }
        private int NumberOfDrives() {
            DraroVioId id;
            int driveCount = 0;
            foreach(Module module in m_PortModule.Values) {
                id = module.ModuleID as DraroVioId;
                if(m_DsiNode.IsDrive(id)) {
                    ++driveCount;
                }
            }
            return driveCount;
        }
        public override int GetReference(int nPortValue, out int nReference) {
            nReference = 0;

            if(IsDisposed) { return -1; }
            IDsiDriveNetworkIo networkIo;
            if(!GetDriveNetworkIo(nPortValue, out networkIo)) { return -1; }
            // Returns the last reference this instance wrote, not a value read from the drive. It
            // is 0-based on whatever the cache held before any write.
            nReference = networkIo.Reference.InternalValue.LastWritten.Value_Data.Value;

            return 0;
        }
        protected override int GetReferenceOrFeedBackInfo(int nPortValue, out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo) {

            structRefenceFeedBackInfo = default(StructReferenceOrFeedBackInfo);
            if(IsDisposed) { return -1; }

            IDsiDriveNetworkIo networkIo;
            if(!GetDriveNetworkIo(nPortValue, out networkIo)) { return -1; }

            ResponseMessage<KindredData<DsiRefFdbkDefinitionData>> response = networkIo.RefFdbkDefinition.SynchronousRead();
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            DsiRefFdbkDefinitionData refFdbkDefData = response.ResponseData.Value_Data;

            structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo {
                BOOLArrayFeedbackDescriptor = GetDescriptorBits(refFdbkDefData.FeedbackDescriptor),
                BOOLArrayRefDescriptor = GetDescriptorBits(refFdbkDefData.ReferenceDescriptor),
                nFeedbackBase = (short)refFdbkDefData.FeedbackDescriptor.ScaleBase,
                nFeedbackDivisor = 1,
                nFeedbackMaxValue = refFdbkDefData.FeedbackMaximum,
                nFeedbackMinValue = refFdbkDefData.FeedbackMinimum,
                nFeedbackMutiplier = (short)refFdbkDefData.FeedbackDescriptor.ScaleMultiplier,
                nFeedbackOffset = refFdbkDefData.FeedbackDescriptor.ScaleOffset,
                nRefBase = (short)refFdbkDefData.ReferenceDescriptor.ScaleBase,
                nRefDivisor = 1,
                nRefMaxValue = refFdbkDefData.ReferenceMaximum,
                nRefMinValue = refFdbkDefData.ReferenceMinimum,
                nRefMultiplier = (short)refFdbkDefData.ReferenceDescriptor.ScaleMultiplier,
                nRefOffset = refFdbkDefData.ReferenceDescriptor.ScaleOffset,
                nRefValue = 0,
                nVersion = 1,
                strFeedbackUnit = refFdbkDefData.FeedbackUnits,
                strRefUnit = refFdbkDefData.ReferenceUnits
            };
            return 0;
        }

        /// <summary>
        /// Builds the descriptor word as the caller's bit array expects: bits 0 and 1 are always
        /// set, bit 3 marks a float, and bits 12 and up hold the decimal digits. For example, a
        /// float with divisor 10 gives 0x100B.
        /// </summary>
        private int GetDescriptorBits(DsiParameterDescriptor descriptor) {
            int nOffset = 0;

            if(descriptor.ParameterType == DsiParameterType.Float) {
                nOffset |= (1 << 3);
            }
            nOffset |= 0x03;
            nOffset |= ((int)(Math.Log10(descriptor.ScaleDivisor)) << 12);
            return nOffset;
        }

        protected override int GetSIReferenceOrFeedBackInfo(int nPortValue, out StructSIReferenceOrFeedBackInfo structSIRefenceFeedBackInfo) {
            structSIRefenceFeedBackInfo = default(StructSIReferenceOrFeedBackInfo);
            return 0;
        }
        public override int IsMultiDriveMode(out bool bMultiDriveMode) {

            bMultiDriveMode = false;
            ProtocolFlags eProtocol;
            if(GetProtocol(out eProtocol) < 0) { return -1; }
            if(eProtocol == ProtocolFlags.DSI_ON) {
                bMultiDriveMode = true;
            }

            return 0;
        }
        public override int PortIsDualPort(int nPortValue, out bool bDualPort) {
            bDualPort = false;
            return 0;
        }
        public override int ReadDisabledText(ParameterID parameterID, out string strParameterEngineerValue) {
            strParameterEngineerValue = string.Empty;
            return 0;
        }
        public override int ReadZeroText(ParameterID parameterID, out string strParameterEngineerValue) {
            strParameterEngineerValue = string.Empty;
            return 0;
        }
        public override int ResetDevice(int nPortValue) {
            Module module;
            if(!GetModule(nPortValue, out module)) { return -1; }
            IDsiFaults faults;
            if(!GetFaults(nPortValue, out faults)) { return -1; }
            ResponseMessage<KindredData<DsiFaultService>> response = faults.FaultService.SynchronousWrite(DsiFaultService.Reset);
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
            }
            if(!response.ResultInfo.IsSuccess) { return -1; }
            return 0;
        }
        public override int SetControlState(int nApplicationTimeOutValue) {
            if(IsDisposed) { return -1; }
            // The timeout is taken as milliseconds.
            ResponseMessage response = m_DsiNode.Control.StartControl(new TimeSpan(0, 0, 0, 0, nApplicationTimeOutValue));
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            return 0;
        }
        public override int SetDeviceUserText(int nPortValue, string strDeviceUserText) {
            IDsiDpiExtensions dpiExtensions;
            if(!GetDpiExtensions(nPortValue, out dpiExtensions)) { return -1; }
            // When extensions are unsupported, the text is silently not written and success is
            // returned.
            if(!dpiExtensions.Supported) { return 0; }
            ResponseMessage<KindredData<string>> response = dpiExtensions.UserText.SynchronousWrite(strDeviceUserText);
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
            }
            if(!response.ResultInfo.IsSuccess) { return -1; }
            return 0;
        }
        public override int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue) {
            if(IsDisposed) { return -1; }

            IDsiDriveNetworkIo networkIo;
            // Command and reference always go to port 0, the host drive. Both are cut to 16 bits,
            // and they are written in one message.
            if(!GetDriveNetworkIo(0, out networkIo)) { return -1; }

            ResponseMessage response = networkIo.Reference.InternalValue.SynchronousWrite(new DsiInternalValue((ushort)nReferenceValue, networkIo.Reference.Descriptor.ParameterType), (DsiNetworkCommands)(ushort)nLogicCommandValue);
            if(!response.ResultInfo.IsSuccess) {
                m_strLastError = response.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            return 0;
        }
        public override int SetParameterLinkValue(ParameterID parameterID, int nSinkValue) {
            return 0;
        }
        public override int ShowParameterPropertiesWindow(ParameterID parameterID) {
            IDsiParameterItem parameter;
            if(GetParDiag(parameterID, out parameter)) {
                IDsiDeviceInfo deviceInfo;
                if(GetDeviceInfo(0, out deviceInfo)) {
                    // The v3 subclass also passes its host object to the editor. Both dialogs are
                    // modal over the current process window and are disposed after closing. When
                    // port 0 has no device info, no dialog opens but 0 is still returned.
                    if(this is DeviceAccessIDFDsi_v3) {
                        using(DsiParameterEditor dialog = new DsiParameterEditor(parameter, deviceInfo.DeviceHelpPath, ((DeviceAccessIDFDsi_v3)this).m_udcHost)) {
                            dialog.ShowDialog(Win32WindowWrapper.CurrentProcessWindow);
                        }
                    }
                    else {
                        using(DsiParameterEditor dialog = new DsiParameterEditor(parameter, deviceInfo.DeviceHelpPath)) {
                            dialog.ShowDialog(Win32WindowWrapper.CurrentProcessWindow);
                        }
                    }
                }
            }
            else {
                return -1;
            }
            return 0;
        }

        #region Internal functions

        /// <summary>
        /// Diagnostic IDs look in the diagnostics list and all others in the parameter list.
        /// Numbers are cut to 16 bits, so 65537 finds parameter 1.
        /// </summary>
        internal bool GetParDiag(ParameterID pid, out IDsiParameterItem parameter) {
            parameter = null;
            if(IsDisposed) { return false; }
            IDsiDiagnostics diagnostics;
            IDsiDiagnosticItem diagnotic;
            if(pid.Diagnostic) {
                if(!m_PortDiagnostics.TryGetValue(pid.Port, out diagnostics)) { return false; }
                if(!diagnostics.Parameters.TryGetValue((ushort)pid.Number, out diagnotic)) { return false; }
                parameter = diagnotic;
                return true;
            }
            IDsiParameters parameters;
            if(!m_PortParameters.TryGetValue(pid.Port, out parameters)) { return false; }
            return parameters.Parameters.TryGetValue((ushort)pid.Number, out parameter);
        }
        internal bool GetParameter(IDsiParameterItem parameter, out ParameterID pid) {
            pid = null;
            if(IsDisposed || parameter == null) { return false; }
            // The parameter's owner's owner is taken as the module whose port is looked up.
            // Diagnostic items produce diagnostic IDs.
            pid = new ParameterID(m_DsiNode.GetPort(parameter.Owner.Owner), (int)parameter.Number, parameter is IDsiDiagnosticItem, false);
            return true;
        }
        internal bool GetDpiExtensions(int port, out IDsiDpiExtensions dpiExtensions) {
            dpiExtensions = null;
            if(IsDisposed) { return false; }
            if(!m_PortDpiExtensions.TryGetValue(port, out dpiExtensions)) { return false; }
            return true;
        }
        internal bool GetDeviceInfo(int port, out IDsiDeviceInfo deviceInfo) {
            deviceInfo = null;
            if(IsDisposed) { return false; }
            if(!m_PortDeviceInfo.TryGetValue(port, out deviceInfo)) { return false; }
            return true;
        }
        internal bool GetDriveNetworkIo(int port, out IDsiDriveNetworkIo networkIo) {
            networkIo = null;
            if(IsDisposed) { return false; }
            if(!m_PortNetworkIo.TryGetValue(port, out networkIo)) { return false; }
            // A port with network I/O that reports itself unsupported is treated the same as a
            // missing one.
            if(!networkIo.Supported) { return false; }
            return true;
        }
        internal bool GetModule(int port, out Module module) {
            // Ports outside the byte range are rejected before the cast, which would otherwise
            // wrap, for example turning 256 into port 0. This lookup does not check IsDisposed.
            if(port < byte.MinValue || port > byte.MaxValue) {
                module = null;
                return false;
            }
            if(!m_PortModule.TryGetValue((byte)port, out module)) { return false; }
            return true;
        }
        internal bool GetFaults(int port, out IDsiFaults faults) {
            if(port < byte.MinValue || port > byte.MaxValue) {
                faults = null;
                return false;
            }
            Module module;
            if(!m_PortModule.TryGetValue((byte)port, out module)) {
                faults = null;
                return false;
            }
            if(!module.Data_TryGetValue(out faults)) { return false; }
            return true;
        }
        #endregion
    }
}
