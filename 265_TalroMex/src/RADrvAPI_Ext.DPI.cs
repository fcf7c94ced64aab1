using System;
using System.Collections.Generic;
using System.Text;
using RA.Utilities;
using RA.IDF.StdDrive.DPI.BasicParameters;

namespace TalroMex
{
    /// <summary>
    /// Adapter for DPI nodes. Every per-port map is keyed by the node's port numbers and keeps a
    /// real and a virtual slot for each port.
    /// </summary>
    internal class DeviceAccessIDFDpi : DeviceAccessIDF
    {
        #region Fields
        #region Private Fields
        private RA.IDF.StdDrive.DPI.Node.IDpiNode m_dpiNode;
        private List<ZenmeTro.IRAAcquisitionUpdate> m_UpdateClasses = new List<ZenmeTro.IRAAcquisitionUpdate>();
        #endregion

        #region Internal Fields
        internal SortedList<byte, RA.IDF.StdDrive.DPI.DpiPort> m_portModule;
        internal SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass>> m_portDeviceInfo;
        internal SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.Parameters.IDpiParameterClass>> m_portParameters;
        internal SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.IDpiDiagnosticClass>> m_portDiagnostics;
        internal SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo>> m_portNetworkIo;
        internal SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass>> m_portFileGroup;
        internal SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.RatingTable.IDpiRatingTable>> m_portRatingTable;
        #endregion
        #endregion

        #region Constructors
        public DeviceAccessIDFDpi(RA.IDF.DataModel.Module module, eClientApp clientApp)
            : base(module, clientApp)
        {
            // Only DPI nodes are accepted. Any other base node makes the constructor throw, so
            // every later member can use m_dpiNode without a null check.
            m_dpiNode = m_BaseNode as RA.IDF.StdDrive.DPI.Node.IDpiNode;

            if (m_dpiNode == null)
            {
                throw new Exception();
            }

            // The port snapshot is taken once, at construction. Ports added to the node later are
            // not visible to this instance.
            m_portModule = new SortedList<byte, RA.IDF.StdDrive.DPI.DpiPort>(m_dpiNode.Ports);
            m_portDeviceInfo = new SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass>>();
            m_portParameters = new SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.Parameters.IDpiParameterClass>>();
            m_portDiagnostics = new SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.IDpiDiagnosticClass>>();
            m_portNetworkIo = new SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo>>();
            m_portFileGroup = new SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass>>();
            m_portRatingTable = new SortedList<int, RealVirtData<RA.IDF.StdDrive.DPI.RatingTable.IDpiRatingTable>>();

            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterClass parameters;
            RA.IDF.StdDrive.DPI.IDpiDiagnosticClass diagnostics;
            RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo networkIo;
            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass fileGroup;
            RA.IDF.StdDrive.DPI.RatingTable.IDpiRatingTable ratingTable;
            // Every port gets an entry in every map, even when its modules carry no data of that
            // kind. A successful TryGetValue on a map therefore only means the port exists. The
            // Real or Virtual slot inside the entry can still be null.
            foreach (var kvp in m_portModule)
            {
                m_portDeviceInfo.Add(kvp.Key, new RealVirtData<RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass>());
                m_portParameters.Add(kvp.Key, new RealVirtData<RA.IDF.StdDrive.DPI.Parameters.IDpiParameterClass>());
                m_portDiagnostics.Add(kvp.Key, new RealVirtData<RA.IDF.StdDrive.DPI.IDpiDiagnosticClass>());
                m_portNetworkIo.Add(kvp.Key, new RealVirtData<RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo>());
                m_portFileGroup.Add(kvp.Key, new RealVirtData<RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass>());
                m_portRatingTable.Add(kvp.Key, new RealVirtData<RA.IDF.StdDrive.DPI.RatingTable.IDpiRatingTable>());

                // The real and virtual modules are read separately, so a port may end up with only
                // one side filled for some data kinds.
                if (kvp.Value.Real != null)
                {
                    RA.IDF.DataModel.Module module = kvp.Value.Real;
                    if (module.Data_TryGetValue(out deviceInfo))
                    {
                        m_portDeviceInfo[kvp.Key].Real = deviceInfo;
                    }

                    if (module.Data_TryGetValue(out parameters))
                    {
                        m_portParameters[kvp.Key].Real = parameters;
                    }

                    if (module.Data_TryGetValue(out diagnostics))
                    {
                        m_portDiagnostics[kvp.Key].Real = diagnostics;
                    }

                    if (module.Data_TryGetValue(out networkIo))
                    {
                        m_portNetworkIo[kvp.Key].Real = networkIo;
                    }

                    if (module.Data_TryGetValue(out fileGroup))
                    {
                        m_portFileGroup[kvp.Key].Real = fileGroup;
                    }

                    if (module.Data_TryGetValue(out ratingTable))
                    {
                        m_portRatingTable[kvp.Key].Real = ratingTable;
                    }
                }

                if (kvp.Value.Virtual != null)
                {
                    RA.IDF.DataModel.Module module = kvp.Value.Virtual;
                    if (module.Data_TryGetValue(out deviceInfo))
                    {
                        m_portDeviceInfo[kvp.Key].Virtual = deviceInfo;
                    }

                    if (module.Data_TryGetValue(out parameters))
                    {
                        m_portParameters[kvp.Key].Virtual = parameters;
                    }

                    if (module.Data_TryGetValue(out diagnostics))
                    {
                        m_portDiagnostics[kvp.Key].Virtual = diagnostics;
                    }

                    if (module.Data_TryGetValue(out networkIo))
                    {
                        m_portNetworkIo[kvp.Key].Virtual = networkIo;
                    }

                    if (module.Data_TryGetValue(out fileGroup))
                    {
                        m_portFileGroup[kvp.Key].Virtual = fileGroup;
                    }

                    if (module.Data_TryGetValue(out ratingTable))
                    {
                        m_portRatingTable[kvp.Key].Virtual = ratingTable;
                    }

                }

            }
        }
        #endregion

        #region DPI Menthods
        #region Public Methods
        /// <summary>
        /// Reports the port of the module this instance was built for. On failure the out value and
        /// the return code are both -1.
        /// </summary>
        public override int GetPortValue(out int InitializePortValue)
        {

            bool isVirtual;
            RA.IDF.StdDrive.DPI.DpiPort port = m_dpiNode.GetPort(m_BaseModule, out isVirtual);
            if(port == null)
            {
                InitializePortValue = -1;
                return -1;
            }
            InitializePortValue = port.Number;
            return 0;
        }

        /// <summary>
        /// Reads the raw internal value from the device. The unsigned wire value is cast to int, so
        /// values above int.MaxValue come back negative.
        /// </summary>
        public override int GetParameterValue(ParameterID pid, out int nParameterValue)
        {
            nParameterValue = 0;
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;

            if (!GetParDiag(pid, out basicParameter))
            {
                return -1;
            }

            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData>> ret =
                basicParameter.InternalValue.SynchronousRead();

            if (!ret.ResultInfo.IsSuccess)
            {
                m_strLastError = ret.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            // GetUIntToWrite yields the unsigned form. The cast keeps the bits unchanged, so
            // 0xFFFFFFFF becomes -1.
            nParameterValue = (int) ret.ResponseData.Value_Data.GetUIntToWrite();
            return 0;
        }

        /// <summary>
        /// Writes a raw internal value. The int is reinterpreted as uint, so -1 is sent as
        /// 0xFFFFFFFF, and the descriptor decides how the device data is built.
        /// </summary>
        public override int SetParameterValue(ParameterID pid, int nParameterValue)
        {
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(pid, out basicParameter))
            {
                return -1;
            }
             RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData>> ret =
                basicParameter.InternalValue.SynchronousWrite(RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData.Create((uint)nParameterValue, basicParameter.Descriptor));

            if (!ret.ResultInfo.IsSuccess)
            {
                m_strLastError = ret.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Reads the scaled value as text. Indirect parameters are shown as a number; numeric and
        /// string types have spaces removed.
        /// </summary>
        public override int GetParameterEngineerValueString(ParameterID pid, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(pid, out basicParameter))
            {
                return -1;
            }
            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData>> ret =
               basicParameter.ScaledValue.SynchronousRead();
            if (!ret.ResultInfo.IsSuccess)
            {
                m_strLastError = ret.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            // Indirect and extended-indirect parameters hold a reference, not a formatted
            // quantity, so their numeric Value_Real is used instead of the display string.
            if (basicParameter.ExtendedDescriptor.IsIndirect() ||
                EnumHelper.IsBitSetUInt32(basicParameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.ExtendedIndirectReference_EX_DSC))
            {
                strParameterEngineerValue = ret.ResponseData.Value_Real.ToString();
            }
            else
            {
                switch(basicParameter.Descriptor.ParameterType())
                {
                    //strip spaces
                    case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.String:
                    case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.Real32:
                    case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.Integer:
                        strParameterEngineerValue = ret.ResponseData.Value_String.Replace(" ", string.Empty);
                        break;
                    default:
                        strParameterEngineerValue = ret.ResponseData.Value_String;
                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Hands the text to the scaled value's own parser and writes the result. Parse and range
        /// errors come back through the response.
        /// </summary>
        public override int SetParameterEngineerValueString(ParameterID pid, string strParameterEngineerValue)
        {
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(pid, out basicParameter))
            {
                return -1;
            }

            RA.IDF.BasicObjects.ResponseMessage responseMessage;
            responseMessage = RA.IDF.BasicObjects.UpdateValue.SynchronousWrite(basicParameter.ScaledValue, strParameterEngineerValue);

            if (!responseMessage.ResultInfo.IsSuccess)
            {
                m_strLastError = responseMessage.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// Converts offline, with no device access. A raw value is wrapped with this parameter's
        /// descriptor and run through its scaling. The text rules match
        /// GetParameterEngineerValueString.
        /// </summary>
        public override int ConvertParameterInternalValueToEngineer(ParameterID pid, int nParameterValue, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(pid, out basicParameter))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData newData = RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData.Create((uint)nParameterValue, basicParameter.Descriptor);
            // The scaling needs the full internal data, not just the raw number, so it is built
            // with the current UTC time as its timestamp.
            RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData> fullInternal = basicParameter.GetFullInternalData(newData, false, DateTime.UtcNow);
            RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData> scaled;
            RA.IDF.BasicObjects.ResultInfo ret = basicParameter.TryConvertInternalToScaled(fullInternal, false, out scaled);
            if(!ret.IsSuccess)
            {
                m_strLastError = ret.ErrorMessage.Message;
                return -1;
            }
            if (basicParameter.ExtendedDescriptor.IsIndirect() ||
                EnumHelper.IsBitSetUInt32(basicParameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.ExtendedIndirectReference_EX_DSC))
            {
                strParameterEngineerValue = scaled.Value_Real.ToString();
            }
            else
            {
                switch (basicParameter.Descriptor.ParameterType())
                {
                    //strip spaces
                    case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.String:
                    case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.Real32:
                    case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.Integer:
                        strParameterEngineerValue = scaled.Value_String.Replace(" ", string.Empty);
                        break;
                    default:
                        strParameterEngineerValue = scaled.Value_String;
                        break;
                }
            }

            return 0;
        }

        /// <summary>
        /// Inverse of ConvertParameterInternalValueToEngineer: text is parsed, then scaled back to
        /// a raw value with no device access.
        /// </summary>
        public override int ConvertParameterEngineerValueStringToInternal(ParameterID pid, string strParameterEngineerValue, out int nParameterValue)
        {
            nParameterValue = 0;
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(pid, out basicParameter))
            {
                return -1;
            }

            RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData> newScaledData;
            RA.IDF.BasicObjects.ResultInfo ret = basicParameter.ScaledValue.TryParse(strParameterEngineerValue, out newScaledData);
            if (!ret.IsSuccess)
            {
                m_strLastError = ret.ErrorMessage.Message;
                return -1;
            }
            RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData> newInternal;
            ret = basicParameter.TryConvertScaledToInternal(newScaledData, false, out newInternal);
            // Success is judged by the presence of converted data, not by ret alone.
            if ((newInternal == null) || (newInternal.Value_Data == null))
            {
                m_strLastError = ret.ErrorMessage.Message;
                return -1;
            }

            nParameterValue = (int) newInternal.Value_Data.GetUIntToWrite();

            return 0;
        }

        /// <summary>
        /// Sends one raw get-or-set attribute message to a port. On success, DataArray and
        /// nDataSize are replaced by the response payload that follows the DPI header.
        /// </summary>
        public override int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, 
            int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {

            List<byte> serviceData = new List<byte>();
            // Only the first nDataSize bytes are sent. When nDataSize is larger than the array,
            // the whole array is sent; when it is zero or negative, nothing is sent and DataArray
            // is not read.
            if(nDataSize > 0)
            {
                serviceData.AddRange(DataArray);
                if(nDataSize < serviceData.Count)
                {
                    serviceData.RemoveRange(nDataSize, serviceData.Count - nDataSize);
                }
            }

            RA.IDF.Comm.Message.DpiMessage message = new RA.IDF.Comm.Message.DpiMessage()
            {
                Path = RA.IDF.StdDrive.DPI.DpiCommTranslator.MessagePath((byte)nPortValue, bPortIsVirtual),
                ServiceType = (nService == 0) ?RA.IDF.Comm.Message.DpiService.GetAttributeSingle : RA.IDF.Comm.Message.DpiService.SetAttributeSingle,
                Priority = RA.IDF.BasicObjects.MessagePriority.Regular,
                ClassNumber = (byte) nClass,
                InstanceNumber = (ushort) nInstance,
                AttributeNumber = (byte) nAttribute,
                ServiceData = serviceData.ToArray()
            };
            RA.IDF.BasicObjects.OnlineResponseMessage ret = m_dpiNode.SendGeneric(message);
            if (!ret.ResultInfo.IsSuccess)
            {
                m_strLastError = ret.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            int offset = 0;
            // InterpretBaseDpi checks the DPI status and advances offset past the header, so the
            // payload begins at offset.
            RA.IDF.BasicObjects.ResultInfo translateResultInfo = RA.IDF.Comm.Message.DpiMessage.InterpretBaseDpi(ret, -1, ref offset);
            if(!translateResultInfo.IsSuccess)
            {
                m_strLastError = translateResultInfo.ErrorMessage.Message;
                return -1;
            }
            // Example: a 10-byte response with a 4-byte header gives nDataSize 6.
            nDataSize = ret.ResponseData.Length - offset;
            // The returned array is at least 129 bytes long, even for short payloads. Only the
            // first nDataSize bytes are meaningful.
            DataArray = new byte[Math.Max(129, nDataSize)];
            Buffer.BlockCopy(ret.ResponseData, offset, DataArray, 0, nDataSize);

            return 0;
        }

        /// <summary>
        /// Expands the device's option bit field into named flags. Virtual ports are rejected and
        /// leave every flag false.
        /// </summary>
        public override int GetPortDeviceSupportBits(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits)
        {
            supportBits = new ProductOptionSupportBits();
            if(bVirtual)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if(! GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }

            RA.IDF.StdDrive.DpiId id = deviceInfo.Owner.ModuleID as RA.IDF.StdDrive.DpiId;
            if(id == null)
            {
                return -1;
            }

            // Uses the last value read and starts no device read, so the flags are only as current
            // as the last refresh.
            RA.IDF.StdDrive.DPI.DpiProductSupportOptions bits = deviceInfo.SupportBits.LastRead.Value_Data;
            supportBits = new ProductOptionSupportBits()
            {
                AlarmClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.AlarmClassSupported),
                AlarmDataSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.AlarmDataSupported),
                ApplicationSetClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.ApplicationSetClassSupported),
                BitEnumClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.BitEnumClassSupported),
                CommonLogicStatusRedefSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.CommonLogicStatusRedefSupported),
                ConfigurationClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.ConfigurationClassSupported),
                CustomDeviceFunctionSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.CustomDeviceFunctionSupported),
                DeviceIsPeripheral = (id.FamilyCode == 0) || (id.FamilyCode == 255) || EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.DeviceIsPeripheral),
                DeviceSerialNumberSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.DeviceSerialNumberSupported),
                DiagnosticClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.DiagnosticClassSupported),
                DPI_FunctionKeySupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.DPI_FunctionKeySupported),
                DPI_LED_StatusSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.DPI_LED_StatusSupported),
                DPI_LimitsSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.DPI_LimitsSupported),
                EnumClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.BitEnumClassSupported),
                ExtendedOptionBitsSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.ExtendedOptionBitsSupported),
                FamilyCodeListSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.FamilyCodeListSupported),
                FaultDataSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.FaultDataSupported),
                FlashClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.FlashClassSupported),
                FlashObjectSupportsStatus = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.FlashObjectSupportsStatus),
                FW_UUID_Supported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.FW_UUID_Supported),
                GroupClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.GroupClassSupported),
                HelpTextClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.HelpTextClassSupported),
                InBootMode = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.InBootMode),
                LanguageCodeListSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.LanguageCodeListSupported),
                LinkTableSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.LinkTableSupported),
                LoBit27_DPI_Bit27 = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.DPI_BIT_27),
                LongHelpTextSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.LongHelpTextSupported),
                MFG_DataClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.MFG_DataClassSupported),
                MultipleUserSetsSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.MultipleUserSetsSupported),
                MV_StartupSelectionSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.MV_StartupSelectionSupported),
                MV_StartupUsesConditionals = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.MV_StartupUsesConditionals),
                MVStartupClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.MVStartupClassSupported),
                NVS_CommandSelectSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.NVS_CommandSelectSupported),
                NVS_RecallRequired = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.NVS_RecallRequired),
                NVS_SaveRequired = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.NVS_SaveRequired),
                OnlyAlarmInst1Supported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.OnlyAlarmInst1Supported),
                OnlyFaultInst1Supported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.OnlyFaultInst1Supported),
                ParameterAccess_PW_Supported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.ParameterAccess_PW_Supported),
                ParameterAliasSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.ParameterAliasSupported),
                ParameterErrorClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.ParameterErrorClassSupported),
                ParameterMax_PW_ValSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.ParameterMax_PW_ValSupported),
                PasswordClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.PasswordClassSupported),
                PeripheralCtrlSourceSelParam = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.PeripheralCtrlSourceSelParam),
                PeripheralRefFdbkSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.PeripheralRefFdbkSupported),
                ProcessDisplayBarGraphSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.ProcessDisplayBarGraphSupported),
                ProcessDisplayClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.ProcessDisplayClassSupported),
                RealTimeClockSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.RealTimeClockSupported),
                ResetCommandSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.ResetCommandSupported),
                RouterClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.RouterClassSupported),
                SelectionObjectClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.SelectionObjectClassSupported),
                SmartListFunctionSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.SmartListFunctionSupported),
                SpeedProfileClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.SpeedProfileClassSupported),
                StartupClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.StartupClassSupported),
                StatusListFunctionSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.StatusListFunctionSupported),
                TechSupportTextSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.TechSupportTextSupported),
                TimeClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.TimeClassSupported),
                TrendClassSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.TrendClassSupported),
                UserSetAccessSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.UserSetAccessSupported),
                UserSetTextFunctionSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.UserSetTextFunctionSupported),
                WritableStatusListSupported = false,
                WriteLongHelpTextSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.WriteLongHelpTextSupported),
                WriteSmartListFunctionSupported = false,
                WriteTrendFileSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.WriteTrendFileSupported),
                XferBetweenUserSetsSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductSupportOptions.XferBetweenUserSetsSupported)
            };

            return 0;
        }

        /// <summary>
        /// Same as GetPortDeviceSupportBits, but for the extended option field. The same
        /// virtual-port rule and last-read value apply.
        /// </summary>
        public override int GetPortDeviceExtendedSupportBits(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            extendedSupportBits = new ExtendedProductOptionSupportBits();
            if (bVirtual)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if (!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions bits = deviceInfo.ExtendedSupportBits.LastRead.Value_Data;
            extendedSupportBits = new ExtendedProductOptionSupportBits()
            {
                CIPAccessObjectSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.CIPAccessObjectSupported),
                CIPSafetySupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.CIPSafetySupported),
                DeviceHasRealObjects = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.DeviceHasRealObjects),
                DeviceHasVirtualObjects = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.DeviceHasVirtualObjects),
                DeviceLogixSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.DeviceLogixSupported),
                DeviceObjectKeySupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.DeviceObjectKeySupported),
                DPI_IO_ReferenceObjectSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.DPI_IO_ReferenceObjectSupported),
                DPI_RAM_ParameterValueSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.DPI_RAM_ParameterValueSupported),
                InternationalStringsSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.InternationalStringsSupported),
                PortVerificationObjectSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.PortVerificationObjectSupported),
                RatingTableObjectSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.RatingTableObjectSupported),
                SafetyObjectsSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.SafetyObjectsSupported),
                SecurityAwareDevice = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.SecurityAwareDevice),
                SecurityEnabledDevice = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.SecurityEnabledDevice),
                UnhiddenParameterListSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.UnhiddenParameterListSupported),
                VirtualAccessSupported = EnumHelper.IsBitSetUInt64(bits, RA.IDF.StdDrive.DPI.DpiProductExtendedSupportOptions.VirtualAccessSupported),
            };

            return 0;
        }

        /// <summary>
        /// Builds a fresh adapter on the same module. Port maps are rebuilt, and acquisition
        /// updaters are not carried over.
        /// </summary>
        public override ZenmeTro.DeviceAccess Clone()
        {
            return new DeviceAccessIDFDpi(m_BaseModule, ClientAppType);
        }

        /// <summary>
        /// Sends the clear command to the fault object of the port's default module. The queue is
        /// left as it is.
        /// </summary>
        public override int ClearDeviceFaultOrEvent(int nPortValue)
        {
            RA.IDF.StdDrive.DPI.Faults.IDpiFaults faults;
            if (!GetFaults(nPortValue, out faults))
            {
                return -1;
            }
            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.Faults.DpiFaultService>> responseMessage;

            responseMessage = faults.FaultCommand.SynchronousWrite(RA.IDF.StdDrive.DPI.Faults.DpiFaultService.Clear);
            
            if (!responseMessage.ResultInfo.IsSuccess)
            {
                m_strLastError = responseMessage.ResultInfo.ErrorMessage.Message;
            }

            if (!responseMessage.ResultInfo.IsSuccess)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Sends the clear-queue command, which is a separate fault service from the single clear.
        /// </summary>
        public override int ClearDeviceFaultOrEventQueue(int nPortValue)
        {
            RA.IDF.StdDrive.DPI.Faults.IDpiFaults faults;
            if (!GetFaults(nPortValue, out faults))
            {
                return -1;
            }
            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.Faults.DpiFaultService>> responseMessage;

            responseMessage = faults.FaultCommand.SynchronousWrite(RA.IDF.StdDrive.DPI.Faults.DpiFaultService.Clear_Queue);

            if (!responseMessage.ResultInfo.IsSuccess)
            {
                m_strLastError = responseMessage.ResultInfo.ErrorMessage.Message;
            }
            if (!responseMessage.ResultInfo.IsSuccess)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Returns the identity values held on the port with no device read. Ports outside 0 to 255
        /// fail in GetDpiPort.
        /// </summary>
        public override int GetBrandCode(int nPortValue, out int nBrandCode)
        {
            nBrandCode = 0;

            RA.IDF.StdDrive.DPI.DpiPort port;
            if(!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            RA.IDF.StdDrive.DraroVioId id = port.BasicId;
            if(id == null)
            {
                return -1;
            }

            nBrandCode = (int)id.BrandCode;

            return 0;
        }

        public override int GetConfigCode(int nPortValue, out int nConfigCode)
        {
            nConfigCode = 0;
            RA.IDF.StdDrive.DPI.DpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            RA.IDF.StdDrive.DpiId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            nConfigCode = (int)id.ConfigCode;

            return 0;
        }

        /// <summary>
        /// No connected module, or a module outside the known ports, is not an error: the result is
        /// -1 with return code 0.
        /// </summary>
        public override int GetConnectedPortValue(out int nConnectedPortValue)
        {
            if (m_dpiNode.ConnectedModule.IsNull())
            {
                nConnectedPortValue = -1;
                return 0;
            }

            bool isVirtual;
            RA.IDF.StdDrive.DPI.DpiPort port = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
            if (port == null)
            {
                nConnectedPortValue = -1;
                return 0;
            }
            nConnectedPortValue = port.Number;
            return 0;
        }

        public override int GetCustomCode(int nPortValue, out int nCustomCode)
        {
            nCustomCode = 0;

            RA.IDF.StdDrive.DPI.DpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            RA.IDF.StdDrive.DpiId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            nCustomCode = (int)id.CustomCode;

            return 0;
        }

        public override int GetCustomRev(int nPortValue, out int nCustomRev)
        {
            nCustomRev = 0;
            RA.IDF.StdDrive.DPI.DpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            RA.IDF.StdDrive.DpiId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }

            // Only the major part of the custom version is reported.
            nCustomRev = id.CustomVersion.Major;

            return 0;
        }

        /// <summary>
        /// Uses the full description, so this call also reads the current value from the device.
        /// </summary>
        public override int GetDescriptorAttributes(int nPortValue, int nParameterNumber, out structParameterDescriptorAttributes DescriptorAttributes)
        {
            DescriptorAttributes = new structParameterDescriptorAttributes();
            structFullParameterInfo nonValue;
            int ret = GetFullParameterDescription(new ParameterID(nPortValue, nParameterNumber, ParameterType.Parameter), out nonValue);
            if (ret != 0)
            {
                return ret;
            }
            DescriptorAttributes = nonValue.descriptorAttributes;
            return 0;
        }

        public override int GetDeviceConfigurationText(int nPortValue, out string strConfigurationText)
        {
            strConfigurationText = string.Empty;
            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if(!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }
            strConfigurationText = deviceInfo.ConfigText;
            return 0;
        }

        public override int GetDeviceFamilyText(int nPortValue, out string strFamilyText)
        {
            strFamilyText = string.Empty;
            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if (!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }
            strFamilyText = deviceInfo.FamilyText;
            return 0;
        }

        public override int GetDeviceStatusText(int nPortValue, out string strStatusText)
        {
            strStatusText = string.Empty;
            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if (!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }
            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<string>> ret =
                deviceInfo.StatusText.SynchronousRead();
            if (!ret.ResultInfo.IsSuccess)
            {
                m_strLastError = ret.ResultInfo.ErrorMessage.Message;
                return -1;
            }
            strStatusText = ret.ResponseData.Value_Data;

            return 0;
        }

        public override int GetDeviceUserText(int nPortValue, out string strDeviceUserText)
        {
            strDeviceUserText = string.Empty;
            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if (!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }
            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<string>> ret =
                deviceInfo.UserText.SynchronousRead();
            strDeviceUserText = ret.ResponseData.Value_Data;

            return 0;
        }

        /// <summary>
        /// A null ID reports "does not exist" with success. Otherwise, a parameter counts as
        /// existing only while its Hidden bit is clear.
        /// </summary>
        public override int GetDoesParameterExists(ParameterID parameterID, out bool bDoesExist)
        {
            bDoesExist = false;
            if (parameterID.IsNull())
            {
                return 0;
            }
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(parameterID, out basicParameter))
            {
                return -1;
            }

            bDoesExist = !EnumHelper.IsBitSetUInt32(basicParameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.Hidden);

            return 0;
        }

        /// <summary>
        /// Enum texts are keyed by byte. Values outside 0 to 255 fail before the lookup, so they
        /// can never wrap onto another entry.
        /// </summary>
        public override int GetEnumText(ParameterID parameterID, int nEnumValue, out string strEnumText)
        {
            strEnumText = string.Empty;
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(parameterID, out basicParameter))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItemEnum basicParEnum = basicParameter as RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItemEnum;
            if (basicParEnum == null)
            {
                return -1;
            }
            if ((nEnumValue < 0) || (nEnumValue > 255))
            {
                return -1;
            }
            if (!basicParEnum.EnumValues.TryGetValue((byte)nEnumValue, out strEnumText))
            {
                return -1;
            }
            return 0;
        }

        public override int GetFamilyCode(int nPortValue, out int nFamilyCode)
        {
            nFamilyCode = 0;

            RA.IDF.StdDrive.DPI.DpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }

            RA.IDF.StdDrive.DpiId id = port.BasicId;
            if (id == null)
            {
                return -1;
            }
            nFamilyCode = (int)id.FamilyCode;
            return 0;
        }

        /// <summary>
        /// Only normal parameters have files; every other type reports zero with success. A missing
        /// or unsupported file group, or one still at version 0, also counts as zero files.
        /// </summary>
        public override int GetFileCount(int nPortValue, ParameterType Type, out int nFileCount)
        {
            nFileCount = 0;
            if (Type != ParameterType.Parameter)
            {
                return 0;
            }

            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass fileGroup;
            if (!GetFileGroup(nPortValue, Type, out fileGroup))
            {
                return -1;
            }

            // A version of 0 in the init result means the file group was never loaded, so its
            // Files collection is not used.
            if ((fileGroup == null) || (!fileGroup.IsSupported) || (fileGroup.InitResult.InitializedTo == RA.Utilities.Math2.Version0))
            {
                return 0;
            }

            nFileCount = fileGroup.Files.Count;
            return 0;
        }

        /// <summary>
        /// File numbers are narrowed to ushort, so negative or oversized numbers wrap before the
        /// lookup.
        /// </summary>
        public override int GetFileName(int nPortValue, ParameterType Type, int nFileNumber, out string strFileName)
        {
            strFileName = string.Empty;
            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass fileGroup;
            if (!GetFileGroup(nPortValue, Type, out fileGroup))
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileInstance fileInstance;
            // GetFileGroup can return true with a null group for types other than Parameter and
            // PortZeroParameter.
            if (!fileGroup.Files.TryGetValue((ushort)nFileNumber, out fileInstance))
            {
                return -1;
            }
            strFileName = fileInstance.Name;
            return 0;
        }

        /// <summary>
        /// Starts with the static description. The value is read from the device only for existing
        /// parameters, so reserved numbers return their placeholder with success.
        /// </summary>
        public override int GetFullParameterDescription(ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            int ret = GetNonValueOnlineParameterInfo(parameterID, out structFullParameter);
            if (ret != 0)
            {
                return ret;
            }

            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(parameterID, out basicParameter))
            {
                return 0;
            }

            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterData>> ret2
                = basicParameter.InternalValue.SynchronousRead();

            if (!ret2.ResultInfo.IsSuccess)
            {
                m_strLastError = ret2.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            structFullParameter.nValue = (int) ret2.ResponseData.Value_Data.GetUIntToWrite();

            return 0;
        }

        /// <summary>
        /// The offline structure has no link-instance or formula information, so those fields are
        /// always 0 here.
        /// </summary>
        public override int GetFullParameterOfflineDescription(ParameterID parameterID, out structFullParameterOfflineInfo structFullParameterOffline)
        {
            structFullParameterOffline = new structFullParameterOfflineInfo();
            structFullParameterInfo broader;
            int nRet = GetFullParameterDescription(parameterID, out broader);
            if (nRet != 0)
            {
                return nRet;
            }
            structFullParameterOffline = new structFullParameterOfflineInfo()
            {
                descriptorAttributes = broader.descriptorAttributes,
                Exists_Valid = broader.Exists_Valid,
                extendedDescriptorAttributes = broader.extendedDescriptorAttributes,
                nBase = broader.nBase,
                nBaseParameterInstance = 0,
                nDefaultValue = broader.nDefaultValue,
                nDefautParameterInstance = 0,
                nDivisor = broader.nDivisor,
                nDivisorParameterInstance = 0,
                nFormulaNumber = 0,
                nHelpInstance = 0,
                nMaxParameterInstance = 0,
                nMaxValue = broader.nMaxValue,
                nMinParameterInstance = 0,
                nMinValue = broader.nMinValue,
                nMultiplier = broader.nMultiplier,
                nMultiplierParameterInstance = 0,
                nOffset = broader.nOffset,
                nOffsetParameterInstance = 0,
                nValue = broader.nValue,
                strName = broader.strName,
                strUnit = broader.strUnit
            };


            return 0;
        }

        public override int GetGroupCount(int nPortValue, ParameterType Type, int nFileNumber, out int nGroupCount)
        {
            nGroupCount = 0;

            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass fileGroup;
            if (!GetFileGroup(nPortValue, Type, out fileGroup))
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileInstance fileInstance;
            if (!fileGroup.Files.TryGetValue((ushort)nFileNumber, out fileInstance))
            {
                return -1;
            }
            nGroupCount =(int) fileInstance.Groups.Count;
            return 0;
        }

        public override int GetGroupName(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out string strGroupName)
        {
            strGroupName = string.Empty;

            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass fileGroup;
            if (!GetFileGroup(nPortValue, Type, out fileGroup))
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileInstance fileInstance;
            if (!fileGroup.Files.TryGetValue((ushort)nFileNumber, out fileInstance))
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.FileGroups.IDpiGroupInstance groupInstance;
            if(! fileInstance.Groups.TryGetValue((ushort) nGroupNumber, out groupInstance))
            {
                return -1;
            }

            strGroupName = groupInstance.Name;


            return 0;
        }

        /// <summary>
        /// Always uses normal parameters. Group elements are returned as parameter numbers, in the
        /// group's own element order.
        /// </summary>
        public override int GetGroupParameters(int nPortValue, int nFileNumber, int nGroupNumber, out int[] ParameterNumbers)
        {
            ParameterNumbers = null;

            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass fileGroup;
            if (!GetFileGroup(nPortValue, ParameterType.Parameter, out fileGroup))
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileInstance fileInstance;
            if (!fileGroup.Files.TryGetValue((ushort)nFileNumber, out fileInstance))
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.FileGroups.IDpiGroupInstance groupInstance;
            if (!fileInstance.Groups.TryGetValue((ushort)nGroupNumber, out groupInstance))
            {
                return -1;
            }

            List<int> elements = new List<int>(groupInstance.Elements.Count);
            foreach(ushort number in groupInstance.Elements.Values)
            {
                elements.Add(number);
            }

            ParameterNumbers = elements.ToArray();

            return 0;
        }

        public override int GetGroupParameters(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out ParameterID[] parameterIDs)
        {
            parameterIDs = null;

            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass fileGroup;
            if (!GetFileGroup(nPortValue, Type, out fileGroup))
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.FileGroups.IDpiFileInstance fileInstance;
            if (!fileGroup.Files.TryGetValue((ushort)nFileNumber, out fileInstance))
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.FileGroups.IDpiGroupInstance groupInstance;
            if (!fileInstance.Groups.TryGetValue((ushort)nGroupNumber, out groupInstance))
            {
                return -1;
            }

            List<ParameterID> elements = new List<ParameterID>(groupInstance.Elements.Count);
            foreach (ushort number in groupInstance.Elements.Values)
            {
                // Group members are always reported as normal parameters of the given port, even
                // when Type selects another kind.
                elements.Add(new ParameterID(nPortValue, number, ParameterType.Parameter));
            }

            parameterIDs = elements.ToArray();

            return 0;
        }

        /// <summary>
        /// The port-0 device info is checked only as a presence test. The language itself comes
        /// from the base module.
        /// </summary>
        public override int GetLanguageCode(out int nLanguageCode)
        {
            nLanguageCode = -1;

            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if (!GetDeviceInfo(0, out deviceInfo))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.DeviceLanguage.IDpiDeviceLanguageClass deviceLanguage;
            if (!m_BaseModule.Data_TryGetValue(out deviceLanguage))
            {
                return -1;
            }

            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.StdDrvLanguage>> ret =
                deviceLanguage.Language.SynchronousRead();
            if (!ret.ResultInfo.IsSuccess)
            {
                m_strLastError = ret.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            return (int)ret.ResponseData.Value_Data;
        }

        /// <summary>
        /// Reports the highest-numbered parameter of a kind. On failure the result holds number -1;
        /// with no parameters it holds 0 and return code 0.
        /// </summary>
        public override int GetLastParameterNumber(int nPortValue, ParameterType type, out ParameterID lastParameter)
        {
            lastParameter = new ParameterID(nPortValue, -1, ParameterType.Parameter);
            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameters parameters;
            if (!GetParameters(nPortValue, type, out parameters))
            {
                return -1;
            }

            if (parameters.Parameters.Count == 0)
            {
                lastParameter = new ParameterID(nPortValue, 0, type);
                return 0;
            }

            // Takes the last entry in Parameters, which is treated as the highest number.
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem lastParameterItem= parameters.Parameters.Values[parameters.Parameters.Count - 1];
            lastParameter = new ParameterID(nPortValue, lastParameterItem.Number, type);

            return 0;
        }

        /// <summary>
        /// Converts the integer feedback to a float by keeping its 32 bits, not its numeric value.
        /// For example, 0x3F800000 becomes 1.0f.
        /// </summary>
        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out float fFeedBackValue)
        {
            fFeedBackValue = 0;
            int nFeedBackValue;
            int nRet = GetLogicStatusAndFeedBack(nPort, out nLogicStatusValue, out nFeedBackValue);
            if (nRet != 0)
            {
                return nRet;
            }

            fFeedBackValue = System.BitConverter.ToSingle(System.BitConverter.GetBytes(nFeedBackValue), 0);
            return 0;
        }

        /// <summary>
        /// Refreshes status and feedback through the node, then takes both from the port's network
        /// I/O last-read values.
        /// </summary>
        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out int nFeedBackValue)
        {
            nLogicStatusValue = 0;
            nFeedBackValue = 0;

            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo networkIo;
            if (!GetNetworkIo(nPort, out networkIo))
            {
                return -1;
            }
            // This read refreshes the LastRead values used below. Without it, the status and
            // feedback would be stale.
            RA.IDF.BasicObjects.ResponseMessage ret = m_dpiNode.StatusFeedback.SynchronousRead();
            if(!ret.ResultInfo.IsSuccess)
            {
                m_strLastError = ret.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            nLogicStatusValue = (int) networkIo.StatusBits.LastRead.Value_Data;

            nFeedBackValue = (int)networkIo.Feedback.InternalValue.LastRead.Value_Data.GetUIntToWrite();

            return 0;
        }

        /// <summary>
        /// Fills everything except the current value. It also finds the next and previous
        /// non-hidden parameters, wrapping around at both ends.
        /// </summary>
        public override int GetNonValueOnlineParameterInfo(ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            structFullParameter = new structFullParameterInfo();
            structFullParameter.SetToDefault();
            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if(!GetParDiag(parameterID, out basicParameter))
            {
                // A number that has no parameter but is not above the last one is a gap. It is
                // reported as "Reserved" with Exists_Valid false and return code 0.
                ParameterID lastParameterInfo;
                if(GetLastParameterNumber(parameterID.Port, parameterID.Type, out lastParameterInfo) !=0)
                {
                    return -1;
                }
                if (parameterID.Number > lastParameterInfo.Number)
                {
                    return -1;
                }

                //Fill in default values for a Reserved parameter.
                structFullParameter.strName = "Reserved        ";
                structFullParameter.strUnit = "    ";
                structFullParameter.enumTypeParameter = eRADrvDataType.RADrv_Type_Unsigned_Long_Integer;
                structFullParameter.nBase = 1;
                structFullParameter.nDefaultValue = 0;
                structFullParameter.nDivisor = 1;
                structFullParameter.nLinkValue = 0;
                structFullParameter.nMaxValue = 0;
                structFullParameter.nMinValue = 0;
                structFullParameter.nMultiplier = 1;
                structFullParameter.nOffset = 0;
                structFullParameter.nValue = 0;
                structFullParameter.descriptorAttributes = new structParameterDescriptorAttributes();
                structFullParameter.descriptorAttributes.nParameterDataType = structFullParameter.enumTypeParameter;
                structFullParameter.descriptorAttributes.bParameterEnhancedBitEnumType = false;
                structFullParameter.descriptorAttributes.bParameterEnhancedEnumType = false;
                structFullParameter.descriptorAttributes.bParameterEnumTextType = false;
                structFullParameter.descriptorAttributes.bParameterFormulaLinksType = false;
                structFullParameter.descriptorAttributes.bParameterHiddenType = false;
                structFullParameter.descriptorAttributes.bParameterIndexedType = false;
                structFullParameter.descriptorAttributes.bParameterLinkSinkType = false;
                structFullParameter.descriptorAttributes.bParameterLinkSourceType = false;
                structFullParameter.descriptorAttributes.bParameterNVSRecallableType = false;
                structFullParameter.descriptorAttributes.bParameterOfflineEditType = false;
                structFullParameter.descriptorAttributes.bParameterSignedType = false;
                structFullParameter.descriptorAttributes.bParameterWritableEnumsType = false;
                structFullParameter.descriptorAttributes.bParameterWritableInRunType = false;
                structFullParameter.descriptorAttributes.bParameterWritableType = false;
                structFullParameter.descriptorAttributes.nParameterDecimalDigits = 0;
                structFullParameter.descriptorAttributes.bParameterExtendedDescriptorType = false;
                structFullParameter.descriptorAttributes.bParameterAlwaysLoadType = false;
                structFullParameter.extendedDescriptorAttributes = new ExtendedDescriptorAttributes();
                structFullParameter.extendedDescriptorAttributes.FloatingPointMaxDecimals = 0;
                structFullParameter.extendedDescriptorAttributes.IncludeAnalogInputList = false;
                structFullParameter.extendedDescriptorAttributes.IncludeAnalogOutputList = false;
                structFullParameter.extendedDescriptorAttributes.IncludeDigitalInputList = false;
                structFullParameter.extendedDescriptorAttributes.IncludeDigitalOutputList = false;
                structFullParameter.extendedDescriptorAttributes.IncludeFeedbackList = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType05List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType06List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType07List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType08List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType09List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType10List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType11List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType12List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType13List = false;
                structFullParameter.extendedDescriptorAttributes.IncludeType14List = false;
                structFullParameter.extendedDescriptorAttributes.IsDigitalIndirectSelector = false;
                structFullParameter.extendedDescriptorAttributes.IsExtendedParameterReference = false;
                structFullParameter.extendedDescriptorAttributes.UseRatingTable = false;
                structFullParameter.extendedDescriptorAttributes.IsWritableReferencedParameter = false;

                structFullParameter.Exists_Valid = false;

                return 0;
            }

            //get parameter descriptor atrributes
            GetParameterDescriptorAttributes(basicParameter, out structFullParameter.descriptorAttributes);

            structFullParameter.enumTypeParameter = structFullParameter.descriptorAttributes.nParameterDataType;
            structFullParameter.Exists_Valid = true;
            structFullParameter.extendedDescriptorAttributes = GetParameterExtendedDescriptorAttributes(basicParameter);
            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstance realParameter = basicParameter as RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstance;
            // Parameter instances trace their formula values through linked parameters in offline
            // data. Other items, such as diagnostics, use their last-read values.
            if (realParameter != null)
            {
                structFullParameter.nBase = (short)realParameter.Base.TraceCurrentOfflineValue().Value_Data;
                structFullParameter.nDefaultValue = (int)realParameter.DefaultInternalData.TraceCurrentOfflineValue().Value_Data.GetUIntToWrite();
                structFullParameter.nDivisor = (short)realParameter.Divisor.TraceCurrentOfflineValue().Value_Data;
                structFullParameter.nLinkValue = realParameter.Link.LastRead.Value_Data;
                structFullParameter.nMaxValue = (int)realParameter.MaximumInternalData.TraceCurrentOfflineValue().Value_Data.GetUIntToWrite();
                structFullParameter.nMinValue = (int)realParameter.MinimumInternalData.TraceCurrentOfflineValue().Value_Data.GetUIntToWrite();
                structFullParameter.nMultiplier = (short)realParameter.Multiplier.TraceCurrentOfflineValue().Value_Data;
                structFullParameter.nOffset = realParameter.Offset.TraceCurrentOfflineValue().Value_Data;
            }
            else
            {
                structFullParameter.nBase = (short)basicParameter.Base.LastRead.Value_Data;
                structFullParameter.nDefaultValue = (int)basicParameter.DefaultInternalData.LastRead.Value_Data.GetUIntToWrite();
                structFullParameter.nDivisor = (short)basicParameter.Divisor.LastRead.Value_Data;
                structFullParameter.nMaxValue = (int)basicParameter.MaximumInternalData.LastRead.Value_Data.GetUIntToWrite();
                structFullParameter.nMinValue = (int)basicParameter.MinimumInternalData.LastRead.Value_Data.GetUIntToWrite();
                structFullParameter.nMultiplier = (short)basicParameter.Multiplier.LastRead.Value_Data;
                structFullParameter.nOffset = basicParameter.Offset.LastRead.Value_Data;
            }

            structFullParameter.strName = basicParameter.Name.OfflineValue.Value_Data;
            structFullParameter.strUnit = basicParameter.Units.OfflineValue.Value_Data;

            //set to next parameter that is not marked hidden.
            int nParameterNumber = parameterID.Number;
            ParameterID lastParameterID;
            if (GetLastParameterNumber(parameterID.Port, parameterID.Type, out lastParameterID) != 0)
            {
                return -1;
            }

            do
            {
                nParameterNumber++;
                if (nParameterNumber > lastParameterID.Number)
                {
                    nParameterNumber = 1;
                }
                if (!GetParDiag(new ParameterID(parameterID.Port, nParameterNumber, parameterID.Type), out basicParameter))
                {
                    nParameterNumber = 1;
                    break;
                }
            }
            while (EnumHelper.IsBitSetUInt32(basicParameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.Hidden));

            // The result is narrowed to short, matching the field type.
            structFullParameter.nNextParameterNumber = (short)nParameterNumber;

            nParameterNumber = parameterID.Number;
            //set to previous parameter that is not marked hidden.
            do
            {
                nParameterNumber--;
                if (nParameterNumber < 1)
                {
                    nParameterNumber = lastParameterID.Number;
                }
            }
            while (GetParDiag(new ParameterID(parameterID.Port, nParameterNumber, parameterID.Type),
                out basicParameter) && EnumHelper.IsBitSetUInt32(basicParameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.Hidden));

            structFullParameter.nPreviousParameterNumber = (short)nParameterNumber;

            structFullParameter.nVersion = 1;

            return 0;
        }

        /// <summary>
        /// Maps descriptor bits onto API attributes. Several flags are the inverse of a bit, so a
        /// clear bit means the feature is present.
        /// </summary>
        private bool GetParameterDescriptorAttributes(RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem parameter, 
            out structParameterDescriptorAttributes paramAttrib)
        {
            if (parameter == null)
            {
                paramAttrib = new structParameterDescriptorAttributes();
                return false;
            }

            paramAttrib = new structParameterDescriptorAttributes();
            paramAttrib.bParameterAlwaysLoadType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.AlwaysLoadWithDevice);
            paramAttrib.bParameterEnhancedBitEnumType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.EnumIsEnhancedBitEnum);
            paramAttrib.bParameterEnhancedEnumType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.EnumIsEnhancedEnum);
            paramAttrib.bParameterEnumTextType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.EnumIsSimpleEnumList);
            paramAttrib.bParameterExtendedDescriptorType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.HasExtendedDescriptor);
            paramAttrib.bParameterFormulaLinksType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.NumberIsScaled);
            paramAttrib.bParameterHiddenType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.Hidden);
            paramAttrib.bParameterIndexedType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.StorageIsNotStandard);
            // Link sink is allowed while UseNoFeaturesIcon is clear. SetParameterLinkValue checks
            // the same bit.
            paramAttrib.bParameterLinkSinkType = !EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.UseNoFeaturesIcon);
            paramAttrib.bParameterLinkSourceType = !EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.DataLinksAreNotAllowed);
            paramAttrib.bParameterNVSRecallableType = !EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.NotStorableInNVS);
            paramAttrib.bParameterOfflineEditType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.ExtendedDescriptorIncludesOffline);
            paramAttrib.bParameterSignedType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.TypeIsSigned);
            paramAttrib.bParameterWritableEnumsType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.IndirectTypeMightChangeValue);
            paramAttrib.bParameterWritableInRunType = !EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.DeviceCallsReadOnlyInRun);
            paramAttrib.bParameterWritableType = EnumHelper.IsBitSetUInt32(parameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.DeviceCallsReadOnly);
            paramAttrib.nParameterDecimalDigits = parameter.Descriptor.GetDecimalPlaces();

            // Byte, Word and Long types depend on the enum and signed flags, with the enum flag
            // checked first. Real32, Integer and String map to one type either way.
            switch(parameter.Descriptor.ParameterType())
            {
                case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.Real32:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Float;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Float;
                    }
                    break;
                case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.Integer:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Integer;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Integer;
                    }
                    break;
                case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.String:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Text;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Text;
                    }
                    break;
                case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.Byte:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Bit_Enum;
                    }
                    else if (paramAttrib.bParameterSignedType)
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Short_Integer;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Unsigned_Short_Short_Integer;
                    }
                    break;
                case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.IpAddress:
                    paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_IP_Address;
                    break;
                case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.Word:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Bit_Integer;
                    }
                    else if (paramAttrib.bParameterSignedType)
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Long_Integer;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Unsigned_Long_Integer;
                    }
                    break;
                case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.Long:
                    if (paramAttrib.bParameterEnumTextType)
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Bit_Double_Integer;
                    }
                    else if (paramAttrib.bParameterSignedType)
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Double_Integer;
                    }
                    else
                    {
                        paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Unsigned_Double_Integer;
                    }
                    break;
                case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.Uninitialized:
                    paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Reserved;
                    break;
                case RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterType.DoubleWord:
                    paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_DoubleWord;
                    break;
                default:
                    paramAttrib.nParameterDataType = eRADrvDataType.RADrv_Type_Reserved;
                    break;
            }

            return true;
        }

        /// <summary>
        /// Maps each extended-descriptor bit to its API flag; the maximum number of float decimals
        /// is decoded separately.
        /// </summary>
        private ExtendedDescriptorAttributes GetParameterExtendedDescriptorAttributes(RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem parameter)
        {
            ExtendedDescriptorAttributes extAttrib = new ExtendedDescriptorAttributes()
            {
                CommandParameter = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.CommandParameter_EX_DSC),
                CurrentValueIsDefault = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.CmdParamCurVal_EX_DSC),
                DatalinkIn = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.DatalinkIn_EX_DSC),
                DatalinkOut = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.DatalinkOut_EX_DSC),
                HideDisableSelection = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.HideDisable_EX_DSC),
                IncludeAnalogInputList = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef1Analog_EX_DSC),
                IncludeAnalogOutputList = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef2Analog_EX_DSC),
                IncludeDigitalInputList = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef1Digital_EX_DSC),
                IncludeDigitalOutputList = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef2Digital_EX_DSC),
                IncludeFeedbackList = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef4Generic_EX_DSC),
                IncludeType05List = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef5User_EX_DSC),
                IncludeType06List = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef6User_EX_DSC),
                IncludeType07List = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef7User_EX_DSC),
                IncludeType08List = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef8User_EX_DSC),
                IncludeType09List = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef9User_EX_DSC),
                IncludeType10List = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef10User_EX_DSC),
                IncludeType11List = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef11User_EX_DSC),
                IncludeType12List = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef12User_EX_DSC),
                IncludeType13List = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef13User_EX_DSC),
                IncludeType14List = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.BARef14User_EX_DSC),
                IsDigitalIndirectSelector = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.DigIndirectSelector_EX_DSC),
                IsExtendedParameterReference = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.ExtendedIndirectReference_EX_DSC),
                IsWritableReferencedParameter = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.WritableIndirectReference_EX_DSC),
                NotWritableWhileIOActive = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.NotWritableWhileIOActive_EX_DSC),
                UseRatingTable = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.UseRatingTable_EX_DSC),
                UseZeroText = EnumHelper.IsBitSetUInt32(parameter.ExtendedDescriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterExtendedDescriptor.UseZeroText),
                FloatingPointMaxDecimals = parameter.ExtendedDescriptor.GetFPMaxDecimals()
            };
            return extAttrib;
        }

        /// <summary>
        /// Every updater is tracked until it raises Disposed. Any failure, and a disposed adapter,
        /// returns null, not an exception.
        /// </summary>
        public override ZenmeTro.IRAAcquisitionUpdate GetNewAcquisitionUpdate(ZenmeTro.CommLostEventHandler commLostEventHandler)
        {
            try
            {
                if (IsDisposed)
                {
                    return null;
                }
                AcquisitionUpdateIDFDpi updater =new AcquisitionUpdateIDFDpi(this, commLostEventHandler);
                updater.Disposed += AcquisitionUpdateDisposed;
                m_UpdateClasses.Add(updater);
                return updater;
            }
            catch
            {
                return null;
            }
        }

        private void AcquisitionUpdateDisposed(object sender, EventArgs e)
        {
            m_UpdateClasses.Remove((ZenmeTro.IRAAcquisitionUpdate)sender);
        }

        /// <summary>
        /// Only parameter instances have formula links. Other items return zero links with success.
        /// </summary>
        public override int GetParameterFormulaLinks(ParameterID parameterID, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
        {
            nMultiplierLink = 0;
            nDivisorLink = 0;
            nBaseLink = 0;
            nOffsetLink = 0;

            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(parameterID, out basicParameter))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstance realParameter = basicParameter as RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstance;
            if (realParameter != null)
            {
                nMultiplierLink = realParameter.Multiplier.ParameterInstance;
                nDivisorLink = realParameter.Divisor.ParameterInstance;
                nBaseLink = realParameter.Base.ParameterInstance;
                nOffsetLink = realParameter.Offset.ParameterInstance;
            }
            return 0;
        }

        public override int GetParameterLinkValue(ParameterID parameterID, out int nLinkValue)
        {
            nLinkValue = 0;
            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(parameterID, out basicParameter))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstance realParameter = basicParameter as RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstance;
            if (realParameter != null)
            {
                nLinkValue = realParameter.Link.LastRead.Value_Data;
            }
            return 0;
        }

        /// <summary>
        /// Lists every parameter and diagnostic a reference parameter may point to on the given
        /// port. A parameter without references gives null with return code 0.
        /// </summary>
        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterID[] parameterIDs)
        {
            parameterIDs = null;
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(indirectParameter, out basicParameter))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstanceIndirect instance = basicParameter as RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstanceIndirect;
            if (instance != null)
            {
                List<ParameterID> parIDList = new List<ParameterID>();
                RA.IDF.StdDrive.DPI.Parameters.DpiParRefList lists;
                if(! instance.GetAllAvailableReferences().TryGetValue((ushort)nPortValue, out lists))
                {
                    return -1;
                }
                foreach(ushort parNumber in lists.Parameters)
                {
                    // References on any port other than 0 are marked virtual.
                    parIDList.Add(new ParameterID(nPortValue, parNumber, false, nPortValue != 0));
                }
                foreach (ushort parNumber in lists.Diagnostics)
                {
                    parIDList.Add(new ParameterID(nPortValue, parNumber, true, nPortValue != 0));
                }

                parameterIDs = parIDList.ToArray();
            }
            return 0;
        }

        /// <summary>
        /// As above, but with names. Numbers that have no item in the port's collection are
        /// skipped, not reported.
        /// </summary>
        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterName_ID[] parameterIDs)
        {
            parameterIDs = null;
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(indirectParameter, out basicParameter))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstanceIndirect instance = basicParameter as RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstanceIndirect;
            if (instance != null)
            {
                List<ParameterName_ID> parIDList = new List<ParameterName_ID>();
                RA.IDF.StdDrive.DPI.Parameters.DpiParRefList lists;
                if (!instance.GetAllAvailableReferences().TryGetValue((ushort)nPortValue, out lists))
                {
                    return -1;
                }
                RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameters parameters;
                // Port 0 uses the normal parameter kinds and other ports use the port-zero kinds.
                // GetParameters maps these to the real and virtual slots.
                ParameterType type = ParameterType.PortZeroParameter;
                if (nPortValue == 0)
                {
                    type = ParameterType.Parameter;
                }
                if (GetParameters(nPortValue, type, out parameters))
                {
                    foreach (ushort parNumber in lists.Parameters)
                    {
                        if (parameters.Parameters.TryGetValue(parNumber, out basicParameter))
                        {
                            parIDList.Add(new ParameterName_ID(new ParameterID(nPortValue, parNumber, false, nPortValue != 0),
                                basicParameter.Name.OfflineValue.Value_Data));
                        }
                    }
                }
                type = ParameterType.PortZeroDiagnostic;
                if (nPortValue == 0)
                {
                    type = ParameterType.Diagnostic;
                }
                if (GetParameters(nPortValue, type, out parameters))
                {
                    foreach (ushort diagNumber in lists.Diagnostics)
                    {
                        if (parameters.Parameters.TryGetValue(diagNumber, out basicParameter))
                        {
                            parIDList.Add(new ParameterName_ID(new ParameterID(nPortValue, diagNumber, true, nPortValue != 0),
                                basicParameter.Name.OfflineValue.Value_Data));
                        }
                    }
                }

                parameterIDs = parIDList.ToArray();
            }
            return 0;
        }

        /// <summary>
        /// Identity comes from the port's basic ID and texts from its device info. The connection
        /// flag is true only when the connected module sits on this same port.
        /// </summary>
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, 
            out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText)
        {
            nVendorCode = 0;
            nFamilyCode = -1;
            nConfigurationCode = -1;
            bCurrentNodeConnection = false;
            strFamilyText = string.Empty;
            strConfigurationText = string.Empty;

            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if (!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.DpiPort port;
            if(!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }
            RA.IDF.StdDrive.DraroVioId id = port.BasicId;
            nVendorCode = (int)id.BrandCode;
            nFamilyCode = (int)id.FamilyCode;
            nConfigurationCode = (int)id.ConfigCode;
            strFamilyText = deviceInfo.FamilyText;
            strConfigurationText = deviceInfo.ConfigText;

            if (m_dpiNode.ConnectedModule.IsNull())
            {
                bCurrentNodeConnection = false;
            }
            else
            {
                bool isVirtual;
                port = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
                if (port == null)
                {
                    bCurrentNodeConnection = false;
                }
                else
                {
                    bCurrentNodeConnection = (port.Number == nPortValue);
                }
            }

            return 0;
        }

        /// <summary>
        /// Adds the rating code and text, trims the texts, and fails when the port has no rating
        /// table entry.
        /// </summary>
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode,
    out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText, out int nRatingCode,
    out string strRatingText)
        {
            nRatingCode = 0;
            strRatingText = string.Empty;
            nVendorCode = 0;
            nFamilyCode = -1;
            nConfigurationCode = -1;
            bCurrentNodeConnection = false;
            strFamilyText = string.Empty;
            strConfigurationText = string.Empty;

            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if (!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.DpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }
            RA.IDF.StdDrive.DraroVioId id = port.BasicId;
            nVendorCode = (int)id.BrandCode;
            nFamilyCode = (int)id.FamilyCode;
            nConfigurationCode = (int)id.ConfigCode;
            strFamilyText = deviceInfo.FamilyText.Trim();
            strConfigurationText = deviceInfo.ConfigText.Trim();

            if (m_dpiNode.ConnectedModule.IsNull())
            {
                bCurrentNodeConnection = false;
            }
            else
            {
                bool isVirtual;
                port = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
                bCurrentNodeConnection = (port.Number == nPortValue);
            }
            RA.IDF.StdDrive.DPI.RatingTable.IDpiRatingTable ratingTable;
            if (!GetRatingTable(nPortValue, out ratingTable))
            {
                return -1;
            }
            // An unsupported rating table leaves the rating code at 0 and the text empty, with
            // success.
            if (ratingTable.Supported)
            {
                nRatingCode =(int) ratingTable.RatingCode.LastRead.Value_Data;
                strRatingText = ratingTable.ActiveRatingText.LastRead.Value_Data;
            }

            return 0;
        }

        /// <summary>
        /// An unknown port is not an error here: every flag stays false and the return code is 0.
        /// </summary>
        public override int GetPortDeviceType(int nPortValue, out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort)
        {
            bCurrentNodeConnection = false;
            bHasRealPort = false;
            bHasVirtualPort = false;

            RA.IDF.StdDrive.DPI.DpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return 0;
            }

            bHasRealPort = port.Real != null;
            bHasVirtualPort = port.Virtual != null;

            if (m_dpiNode.ConnectedModule.IsNull())
            {
                bCurrentNodeConnection = false;
            }
            else
            {
                bool isVirtual;
                port = m_dpiNode.GetPort(m_dpiNode.ConnectedModule, out isVirtual);
                bCurrentNodeConnection = (port.Number == nPortValue);
            }
            return 0;
        }

        public override int GetPortsInUse(out int[] ArrayPorts)
        {
            // Device-info keys equal the port keys set in the constructor, so this lists every
            // known port in ascending order.
            ArrayPorts = new List<int>(m_portDeviceInfo.Keys).ToArray();
            return 0;
        }

        public override int GetPortSupportsIndirectSelections(int nPortValue, ParameterID indirectParameter, out bool IncludesIndirectTypesLists)
        {
            IncludesIndirectTypesLists = false;
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(indirectParameter, out basicParameter))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstanceIndirect instance = basicParameter as RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstanceIndirect;
            if (instance != null)
            {
                IncludesIndirectTypesLists = instance.GetAllAvailableReferences().ContainsKey((ushort)nPortValue);
            }

            return 0;
        }

        /// <summary>
        /// Builds the text from major and minor, with the minor padded to three digits and an
        /// invariant separator. Example: 2 and 5 give "2.005".
        /// </summary>
        public override int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev)
        {
            nMajorRev = -1;
            nMinorRev = -1;
            strProductRev = string.Empty;

            RA.IDF.StdDrive.DPI.DpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }
            nMajorRev = port.BasicId.Version.Major;
            nMinorRev = port.BasicId.Version.Minor;
            strProductRev = nMajorRev.ToString() + System.Globalization.NumberFormatInfo.InvariantInfo.NumberDecimalSeparator + nMinorRev.ToString("D3");
            return 0;
        }

        public override int GetProductSeries(int nPortValue, out int nSeries)
        {
            nSeries = 0;
            if (IsDisposed)
            {
                return -1;
            }
            RealVirtData<RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass> portDevice;
            if (!m_portDeviceInfo.TryGetValue(nPortValue, out portDevice))
            {
                return -1;
            }
            // The real device info is preferred, falling back to the virtual one.
            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass classData = portDevice.Real ?? portDevice.Virtual;
            nSeries = classData.ProductSeriesNumber;
            return 0;
        }

        public override int GetProtocol(out ZenmeTro.ProtocolFlags eProtocol)
        {
            eProtocol = ZenmeTro.ProtocolFlags.DPI;
            return 0;
        }

        /// <summary>
        /// Returns the reference last written by this adapter, without a device read.
        /// </summary>
        public override int GetReference(int nPortValue, out int nReference)
        {
            nReference = 0;
            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo networkIo;
            if(!GetNetworkIo(nPortValue, out networkIo))
            {
                return -1;
            }
            nReference = (int) networkIo.Reference.InternalValue.LastWritten.Value_Data.GetUIntToWrite();
            return 0;
        }

        protected override int GetReferenceOrFeedBackInfo(int nPortValue, out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo)
        {
            structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo();
            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo networkIo;
            if (!GetNetworkIo(nPortValue, out networkIo))
            {
                return -1;
            }

            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.PeripheralPorts.ReferenceAndFeedbackInformation>> ret
                = networkIo.DpiRefFdbkDefinition.SynchronousRead();
            if (!ret.ResultInfo.IsSuccess)
            {
                m_strLastError = ret.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            RA.IDF.StdDrive.DPI.PeripheralPorts.ReferenceAndFeedbackInformation value = ret.ResponseData.Value_Data;

            structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo()
            {
                BOOLArrayFeedbackDescriptor = (int) value.FeedbackDescriptor,
                BOOLArrayRefDescriptor = (int) value.ReferenceDescriptor,
                nFeedbackBase = (short) value.FeedbackBase,
                nFeedbackDivisor = (short) value.FeedbackDivisor,
                nFeedbackMaxValue = (int) value.FeedbackMaximumValue,
                nFeedbackMinValue = (int) value.FeedbackMinimumValue,
                nFeedbackMutiplier = (short) value.FeedbackMultiplier,
                nFeedbackOffset = value.FeedbackOffset,
                nRefBase = (short) value.ReferenceBase,
                nRefDivisor = (short) value.ReferenceDivisor,
                nRefMaxValue = (int) value.ReferenceMaximumValue,
                nRefMinValue = (int) value.ReferenceMinimumValue,
                nRefMultiplier = (short) value.ReferenceMultiplier,
                nRefOffset = value.ReferenceOffset,
                nRefValue =(int) value.ReferencePreloadValue,
                nVersion = 1,
                strFeedbackUnit = value.FeedbackUnits,
                strRefUnit = value.ReferenceUnits
            };
            return 0;
        }

        protected override int GetSIReferenceOrFeedBackInfo(int nPortValue, out StructSIReferenceOrFeedBackInfo structSIRefenceFeedBackInfo)
        {
            structSIRefenceFeedBackInfo = new StructSIReferenceOrFeedBackInfo();
            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo networkIo;
            if (!GetNetworkIo(nPortValue, out networkIo))
            {
                return -1;
            }

            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.PeripheralPorts.SIReferenceAndFeedbackInformation>> ret
                = networkIo.SiRefFdbkDefinition.SynchronousRead();
            if (!ret.ResultInfo.IsSuccess)
            {
                m_strLastError = ret.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            RA.IDF.StdDrive.DPI.PeripheralPorts.SIReferenceAndFeedbackInformation value = ret.ResponseData.Value_Data;

            structSIRefenceFeedBackInfo = new StructSIReferenceOrFeedBackInfo()
            {
                fFeedbackMaxValue = value.FeedbackMaximumValue,
                fFeedbackMinValue = value.FeedbackMinimumValue,
                fRefMaxValue = value.ReferenceMaximumValue,
                fRefMinValue = value.ReferenceMinimumValue,
                fRefPreloadValue = value.ReferencePreloadValue,
                nFeedbackMaxDecimals = value.FeedbackMaxDecimals,
                nFeedbackSignificantDigits = value.FeedbackSignificantDigits,
                nRefMaxDecimals = value.ReferenceMaxDecimals,
                nRefSignificantDigits = value.ReferenceSignificantDigits,
                sFeedbackUnits = value.FeedbackUnits,
                sReferenceUnits = value.ReferenceUnits
            };
            return 0;
        }

        /// <summary>
        /// DPI adapters always report single-drive mode.
        /// </summary>
        public override int IsMultiDriveMode(out bool bMultiDriveMode)
        {
            bMultiDriveMode = false;
            return 0;
        }

        public override int PortIsDualPort(int nPortValue, out bool bDualPort)
        {
            bDualPort = false;
            RA.IDF.StdDrive.DPI.DpiPort port;
            if (!GetDpiPort(nPortValue, out port))
            {
                return -1;
            }
            bDualPort = port.IsDual;
            return 0;
        }

        /// <summary>
        /// Disabled text belongs to the parameter class, not to an item. Diagnostic collections
        /// leave it empty, with success.
        /// </summary>
        public override int ReadDisabledText(ParameterID parameterID, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;

            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameters parameters;
            if (!GetParameters(parameterID.Port, parameterID.Type, out parameters))
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterClass parameterClass = parameters as RA.IDF.StdDrive.DPI.Parameters.IDpiParameterClass;
            if(parameterClass !=null)
            {
                strParameterEngineerValue = parameterClass.DisabledText;
            }
            return 0;
        }

        /// <summary>
        /// Only reference parameters carry zero text. Other parameters return an empty string with
        /// success.
        /// </summary>
        public override int ReadZeroText(ParameterID parameterID, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;

            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(parameterID, out basicParameter))
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstanceIndirect indirectInstance = basicParameter as RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstanceIndirect;
            if(indirectInstance !=null)
            {
                strParameterEngineerValue = indirectInstance.ZeroText;
            }

            return 0;
        }

        /// <summary>
        /// A reset is a fault-object command, sent like the clear commands but with the Reset
        /// service.
        /// </summary>
        public override int ResetDevice(int nPortValue)
        {
            RA.IDF.StdDrive.DPI.Faults.IDpiFaults faults;
            if (!GetFaults(nPortValue, out faults))
            {
                return -1;
            }

            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<RA.IDF.StdDrive.DPI.Faults.DpiFaultService>> responseMessage;

            responseMessage = faults.FaultCommand.SynchronousWrite(RA.IDF.StdDrive.DPI.Faults.DpiFaultService.Reset);
            if (!responseMessage.ResultInfo.IsSuccess)
            {
                m_strLastError = responseMessage.ResultInfo.ErrorMessage.Message;
            }
            if (!responseMessage.ResultInfo.IsSuccess)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The timeout is in milliseconds. For example, 2500 gives 2.5 seconds.
        /// </summary>
        public override int SetControlState(int nApplicationTimeOutValue)
        {
            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.BasicObjects.ResponseMessage responseMessage = m_dpiNode.Control.StartControl(new TimeSpan(0, 0, 0, 0, nApplicationTimeOutValue));

            if (!responseMessage.ResultInfo.IsSuccess)
            {
                m_strLastError = responseMessage.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            return 0;
        }

        public override int SetDeviceUserText(int nPortValue, string strDeviceUserText)
        {
            RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
            if(!GetDeviceInfo(nPortValue, out deviceInfo))
            {
                return -1;
            }
            RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<string>> ret =
                deviceInfo.UserText.SynchronousWrite(strDeviceUserText);
            if (!ret.ResultInfo.IsSuccess)
            {
                m_strLastError = ret.ResultInfo.ErrorMessage.Message;
            }
            if (!ret.ResultInfo.IsSuccess)
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// The command is always sent to port 0. The reference comes before the logic command in
        /// the write call.
        /// </summary>
        public override int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue)
        {
            if (IsDisposed)
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo networkIo;
            if(!GetNetworkIo(0, out networkIo))
            {
                return -1;
            }

            RA.IDF.BasicObjects.ResponseMessage responseMessages = networkIo.Reference.InternalValue.SynchronousWrite((uint)nReferenceValue, (uint)nLogicCommandValue);

            if (!responseMessages.ResultInfo.IsSuccess)
            {
                m_strLastError = responseMessages.ResultInfo.ErrorMessage.Message;
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Only parameter instances that accept a link sink are written. All others return success
        /// with no write.
        /// </summary>
        public override int SetParameterLinkValue(ParameterID parameterID, int nSinkValue)
        {
            if (IsDisposed)
            {
                return -1;
            }
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (!GetParDiag(parameterID, out basicParameter))
            {
                return -1;
            }

            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstance realParameter = basicParameter as RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstance;
            if ((realParameter != null) && (!EnumHelper.IsBitSetUInt32(realParameter.Descriptor, RA.IDF.StdDrive.DPI.BasicParameters.DpiParameterDescriptor.UseNoFeaturesIcon)))
            {

                RA.IDF.BasicObjects.ResponseMessage<RA.IDF.BasicObjects.KindredData<ushort>> ret =
                    realParameter.Link.SynchronousWrite((ushort)nSinkValue);

                if (!ret.ResultInfo.IsSuccess)
                {
                    m_strLastError = ret.ResultInfo.ErrorMessage.Message;
                    return -1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Opens the parameter editor as a modal dialog over the process window. Help comes from
        /// the port-0 device info, and the editor is not shown when that info is missing.
        /// </summary>
        public override int ShowParameterPropertiesWindow(ParameterID parameterID)
        {
            RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem basicParameter;
            if (GetParDiag(parameterID, out basicParameter))
            {
                RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo;
                if (GetDeviceInfo(0, out deviceInfo))
                {
                    using (RA.IDF.GUI.ParameterEditor.DpiParameterEditor.DpiParameterEditorForm form =
                        new RA.IDF.GUI.ParameterEditor.DpiParameterEditor.DpiParameterEditorForm(basicParameter, deviceInfo.DeviceHelpPath))
                    {
                        form.ShowDialog(RA.Utilities.Win32WindowWrapper.CurrentProcessWindow);
                    }
                }
            }
            else
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// Uses the last value read of the node's write-enable state, without a device read.
        /// </summary>
        public override bool IsDeviceReadOnly()
        {
            return !m_dpiNode.WriteEnabled.LastRead.Value_Data.CanWrite;
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Resolves an ID against the real or virtual collection of its port, chosen by the ID's
        /// Virtual flag. Diagnostics and parameters are looked up in separate maps.
        /// </summary>
        internal bool GetParDiag(ParameterID pid, out RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem parameter)
        {
            parameter = null;
            if(IsDisposed)
            {
                return false;
            }
            RealVirtData<RA.IDF.StdDrive.DPI.IDpiDiagnosticClass> portDiag;
            RA.IDF.StdDrive.DPI.IDpiDiagnosticClass diagClass;
            RA.IDF.StdDrive.DPI.IDpiDiagnosticInstance diagInstance;
            if (pid.Diagnostic)
            {
                if(!m_portDiagnostics.TryGetValue(pid.Port, out portDiag))
                {
                    return false;
                }
                diagClass = pid.Virtual ? portDiag.Virtual : portDiag.Real;
                if(diagClass ==null)
                {
                    return false;
                }
                // Numbers are narrowed to ushort, so out-of-range numbers wrap before the lookup.
                if(!diagClass.Items.TryGetValue((ushort) pid.Number, out diagInstance))
                {
                    return false;
                }
                parameter = diagInstance;
                return true;
            }
            RealVirtData<RA.IDF.StdDrive.DPI.Parameters.IDpiParameterClass> portPar;
            if(!m_portParameters.TryGetValue(pid.Port, out portPar))
            {
                return false;
            }
            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterClass parClass = pid.Virtual ? portPar.Virtual : portPar.Real;
            if(parClass ==null)
            {
                return false;
            }
            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterInstance parInstance;
            if(!parClass.Parameters.TryGetValue((ushort) pid.Number, out parInstance))
            {
                return false;
            }
            parameter = parInstance;
            return true;
        }

        /// <summary>
        /// The reverse of GetParDiag: the virtual flag comes from the owning device and the
        /// diagnostic flag from the item's type.
        /// </summary>
        internal bool GetParameter(RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameterItem parameter, out ParameterID pid)
        {
            pid = null;
            if (IsDisposed)
            {
                return false;
            }
            if (parameter == null)
            {
                return false;
            }

            pid = new ParameterID(parameter.Owner.Port.Number, parameter.Number, parameter is RA.IDF.StdDrive.DPI.IDpiDiagnosticInstance, parameter.Owner.IsVirtualDevice);

            return true;
        }

        /// <summary>
        /// Any known port succeeds, even if both slots are null, in which case deviceInfo is null.
        /// </summary>
        internal bool GetDeviceInfo(int port, out RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass deviceInfo)
        {
            deviceInfo = null;
            if (IsDisposed)
            {
                return false;
            }
            RealVirtData<RA.IDF.StdDrive.DPI.DeviceInfo.IDpiDeviceInfoClass> realVirt;
            if(! m_portDeviceInfo.TryGetValue(port, out realVirt))
            {
                return false;
            }
            deviceInfo = realVirt.Real ?? realVirt.Virtual;
            return true;
        }

        internal bool GetNetworkIo(int port, out RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo networkIo)
        {
            networkIo = null;
            if (IsDisposed)
            {
                return false;
            }
            RealVirtData<RA.IDF.StdDrive.DPI.NetworkIo.IDpiNetworkIo> realVirtIo;
            if (!m_portNetworkIo.TryGetValue(port, out realVirtIo))
            {
                return false;
            }
            networkIo = realVirtIo.Real ?? realVirtIo.Virtual;
            return true;
        }

        /// <summary>
        /// Diagnostic and Parameter select the real slot; PortZeroDiagnostic and PortZeroParameter
        /// select the virtual slot.
        /// </summary>
        internal bool GetParameters(int port, ParameterType parType, out RA.IDF.StdDrive.DPI.BasicParameters.IDpiBasicParameters parameters)
        {
            parameters = null;
            if (IsDisposed)
            {
                return false;
            }
            RealVirtData<RA.IDF.StdDrive.DPI.IDpiDiagnosticClass> diagnostics;
            if (parType == ParameterType.Diagnostic || parType==ParameterType.PortZeroDiagnostic)
            {
                RA.IDF.StdDrive.DPI.IDpiDiagnosticClass diagClass;
                if (!m_portDiagnostics.TryGetValue(port, out diagnostics))
                {
                    return false;
                }
                diagClass = parType == ParameterType.Diagnostic ? diagnostics.Real : diagnostics.Virtual;
                if (diagClass == null)
                {
                    return false;
                }
                parameters = diagClass;
                return true;
            }
            RealVirtData<RA.IDF.StdDrive.DPI.Parameters.IDpiParameterClass> parameter;
            if (!m_portParameters.TryGetValue(port, out parameter))
            {
                return false;
            }
            // Every type other than PortZeroParameter, including diagnostic kinds that reach this
            // line, selects the real slot.
            RA.IDF.StdDrive.DPI.Parameters.IDpiParameterClass parClass = parType != ParameterType.PortZeroParameter ?parameter.Real : parameter.Virtual ;
            parameters = parClass;
            if(parameters ==null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true for any known port. Types other than Parameter and PortZeroParameter leave
        /// fileGroup null, so callers must check for null.
        /// </summary>
        internal bool GetFileGroup(int port, ParameterType parType, out RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass fileGroup)
        {
            fileGroup = null;
            if (IsDisposed)
            {
                return false;
            }
            RealVirtData<RA.IDF.StdDrive.DPI.FileGroups.IDpiFileGroupClass> realVirtFileGroup;
            if (!m_portFileGroup.TryGetValue(port, out realVirtFileGroup))
            {
                return false;
            }

            if (parType == ParameterType.Parameter)
            {
                fileGroup = realVirtFileGroup.Real;
            }
            else if (parType == ParameterType.PortZeroParameter)
            {
                fileGroup = realVirtFileGroup.Virtual;
            }

            return true;
        }

        /// <summary>
        /// Port keys are bytes, so values outside 0 to 255 are rejected instead of wrapped by the
        /// cast.
        /// </summary>
        internal bool GetDpiPort(int port, out RA.IDF.StdDrive.DPI.DpiPort dpiPort)
        {
            if ((port < 0) || (port > 255))
            {
                dpiPort = null;
                return false;
            }
            return m_portModule.TryGetValue((byte)port, out dpiPort);
        }

        /// <summary>
        /// The fault object is looked up on the port's default module, not through the per-port
        /// maps.
        /// </summary>
        internal bool GetFaults(int port, out RA.IDF.StdDrive.DPI.Faults.IDpiFaults faults)
        {
            if ((port < 0) || (port > 255))
            {
                faults = null; return false;
            }
            RA.IDF.StdDrive.DPI.DpiPort dpiPort;
            if (!m_portModule.TryGetValue((byte)port, out dpiPort))
            {
                faults = null; return false;
            }

            // The fault object is looked up on the port's default module, not through the per-port
            // maps.
            if(!dpiPort.DefaultModule.Data_TryGetValue(out faults))
            {
                return false;
            }
            return true;
        }

        internal bool GetRatingTable(int port, out RA.IDF.StdDrive.DPI.RatingTable.IDpiRatingTable ratingTable)
        {
            ratingTable = null;
            if (IsDisposed)
            {
                return false;
            }
            RealVirtData<RA.IDF.StdDrive.DPI.RatingTable.IDpiRatingTable> realVirtTable;
            if (!m_portRatingTable.TryGetValue(port, out realVirtTable))
            {
                return false;
            }
            // The real rating table is preferred over the virtual one. A known port whose slots
            // are both null still returns true, with a null table.
            ratingTable = realVirtTable.Real ?? realVirtTable.Virtual;
            return true;

        }
        #endregion

        #endregion
    }
}
