using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using ZalmeNex;
using ZalmeNex.My.Resources;
using ZenmeTro;

namespace DriveExplorerInterfaceNativeMethods
{
    /// <summary>
    /// One device (port) that the communication library found. Each request goes to the library
    /// with a message id of its own and waits for the call-back with that id; the answer is a
    /// parameter's full record (DPI_DIAGNOSTIC_PARM), a four-byte value, a text, or a write status
    /// word (0 written, 1 out of range, 2 no such parameter). Parameter records are kept in a
    /// ParamData table of the port's size. Failures return -1 and leave their reason in the shared
    /// ErrorInfo.
    /// </summary>
    public class DeviceInfo
    {
        private const int AnswerTimeout = 5000;
        private const int WriteOk = 0;
        private const int WriteOutOfRange = 1;
        private const int RealDataType = 6;

        private static int s_nMsgID;

        private readonly int m_nPortNumber;
        private readonly ParamData[] m_Params;
        private readonly ErrorInfo m_ErrorInfo;
        private bool m_bDriveExplorerConnected;

        public DeviceInfo(int nPortNumber, int nSize, ErrorInfo errorInfo)
            : this(nPortNumber, nSize, errorInfo, false)
        {
        }

        public DeviceInfo(int nPortNumber, int nSize, ErrorInfo errorInfo, bool bAddDriveExplorerConnected)
        {
            m_nPortNumber = nPortNumber;
            m_Params = new ParamData[Math.Max(nSize, 0)];
            m_ErrorInfo = errorInfo;
            m_bDriveExplorerConnected = bAddDriveExplorerConnected;
        }

        public int PortNumber
        {
            get { return m_nPortNumber; }
        }

        /// <summary>True while the drive explorer holds the connection of the common device.</summary>
        public bool IsDriveExplorerConnected
        {
            get { return m_bDriveExplorerConnected; }
        }

        public void DriveExplorerConnected()
        {
            m_bDriveExplorerConnected = true;
        }

        public void DriveExplorerDisconnected()
        {
            m_bDriveExplorerConnected = false;
        }

        #region Requests

        /// <summary>Sends a request and waits for its answer; null (with the error set) when the
        /// library refuses it or does not answer in time.</summary>
        private byte[] Request(Func<int, CallBack, int> send, string error)
        {
            int id = Interlocked.Increment(ref s_nMsgID);
            byte[] answer = null;
            using (ManualResetEvent answered = new ManualResetEvent(false))
            {
                CallBack callBack = (size, buffer, msgId, ready, dataSize) =>
                {
                    if (msgId != id) return;
                    answer = new byte[Math.Min(size, buffer == null ? 0 : buffer.Length)];
                    if (buffer != null) Array.Copy(buffer, answer, answer.Length);
                    answered.Set();
                };
                if (send(id, callBack) != 0)
                {
                    m_ErrorInfo.m_PortError = error;
                    return null;
                }
                if (!answered.WaitOne(AnswerTimeout))
                {
                    m_ErrorInfo.m_PortError = ZalmeNexResource.time_expire;
                    return null;
                }
                GC.KeepAlive(callBack);
            }
            return answer;
        }

        private static string Ansi(byte[] answer)
        {
            return Encoding.GetEncoding(1252).GetString(answer).TrimEnd('\0');
        }

        /// <summary>A write's status word: 0, or -1 with the reason set.</summary>
        private int WriteStatus(byte[] answer, string error)
        {
            if (answer == null) return -1;
            int status = answer.Length >= 4 ? BitConverter.ToInt32(answer, 0) : -1;
            if (status == WriteOk) return 0;
            m_ErrorInfo.m_PortError = status == WriteOutOfRange ? ZalmeNexResource.data_out_range : error;
            return -1;
        }

        #endregion

        #region Parameter records

        /// <summary>Reads a parameter's full record (value included) into the table.</summary>
        private ParamData Read(int nParameterNumber)
        {
            if (nParameterNumber <= 0 || nParameterNumber >= m_Params.Length)
            {
                m_ErrorInfo.m_PortError = string.Format(CultureInfo.CurrentCulture, ZalmeNexResource.param_read_error, nParameterNumber);
                return null;
            }
            byte[] answer = Request((id, cb) => LibWrap.ReadParameterFull(m_nPortNumber, nParameterNumber, id, cb),
                string.Format(CultureInfo.CurrentCulture, ZalmeNexResource.param_read_error, nParameterNumber));
            if (answer == null) return null;
            DPI_DIAGNOSTIC_PARM r;
            IntPtr buffer = Marshal.AllocHGlobal(answer.Length);
            try
            {
                Marshal.Copy(answer, 0, buffer, answer.Length);
                r = (DPI_DIAGNOSTIC_PARM)Marshal.PtrToStructure(buffer, typeof(DPI_DIAGNOSTIC_PARM));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            ParamData p = m_Params[nParameterNumber] ?? (m_Params[nParameterNumber] = new ParamData());
            p.SetData(r.iDescriptor, (int)r.iValue, 0, r.szName, r.szUnits, (int)r.iDefault, (int)r.iMin, (int)r.iMax,
                (short)Neighbour(nParameterNumber, -1), (short)Neighbour(nParameterNumber, 1),
                (short)r.wDiv, (short)r.wMul, (short)r.wBase, r.wOffset, DataType(r.iDescriptor));
            return p;
        }

        /// <summary>The table entry, read once.</summary>
        private ParamData Known(int nParameterNumber)
        {
            if (nParameterNumber > 0 && nParameterNumber < m_Params.Length && m_Params[nParameterNumber] != null && m_Params[nParameterNumber].ReadOnce)
                return m_Params[nParameterNumber];
            return Read(nParameterNumber);
        }

        /// <summary>The parameter next to one in the table's range (0 at either end).</summary>
        private int Neighbour(int nParameterNumber, int step)
        {
            int n = nParameterNumber + step;
            return n > 0 && n < m_Params.Length ? n : 0;
        }

        /// <summary>The data type of a DPI descriptor: 16-bit, 32-bit (signed or not) or REAL.</summary>
        private static int DataType(int descriptor)
        {
            bool signed = (descriptor & DefineDeviceMasks.SIGN_TYPE_MASK) != 0;
            switch (descriptor & DefineDeviceMasks.DATA_TYPE_MASK)
            {
                case ParamType.PARAM_DWORD: return signed ? (int)ParamDataType.longParam : (int)ParamDataType.ulongParam;
                case ParamType.PARAM_FP32: return (int)ParamDataType.long32Param;
                case ParamType.PARAM_VAL8: return signed ? (int)ParamDataType.short8Param : (int)ParamDataType.byteParam;
                default: return signed ? (int)ParamDataType.shortParam : (int)ParamDataType.ushortParam;
            }
        }

        private static int Decimals(ParamData p)
        {
            return (p.Descriptor & DefineDeviceMasks.DECPTS_MASK) >> DefineDeviceMasks.DECPTS_SHIFT;
        }

        private static bool IsEnum(ParamData p)
        {
            return (p.Descriptor & DefineDeviceMasks.ENUM_MASK) != 0;
        }

        private static eRADrvDataType SdkType(ParamData p)
        {
            bool signed = (p.Descriptor & DefineDeviceMasks.SIGN_TYPE_MASK) != 0;
            switch (p.Descriptor & DefineDeviceMasks.DATA_TYPE_MASK)
            {
                case ParamType.PARAM_FP32: return eRADrvDataType._DATATYPE_REAL_32;
                case ParamType.PARAM_DWORD: return signed ? eRADrvDataType._DATATYPE_INT_32 : IsEnum(p) ? eRADrvDataType._DATATYPE_UINT_32_ENUM : eRADrvDataType._DATATYPE_UINT_32;
                default: return signed ? eRADrvDataType._DATATYPE_INT_16 : IsEnum(p) ? eRADrvDataType._DATATYPE_UINT_16_ENUM : eRADrvDataType._DATATYPE_UINT_16;
            }
        }

        private static structParameterDescriptorAttributes Attributes(ParamData p)
        {
            structParameterDescriptorAttributes a = new structParameterDescriptorAttributes();
            a.SetToDefault();
            a.nParameterDataType = SdkType(p);
            a.bParameterSignedType = (p.Descriptor & DefineDeviceMasks.SIGN_TYPE_MASK) != 0;
            a.bParameterHiddenType = (p.Descriptor & DefineDeviceMasks.HIDDEN_MASK) != 0;
            a.bParameterLinkSinkType = (p.Descriptor & DefineDeviceMasks.LINK_MASK) != 0;
            a.bParameterNVSRecallableType = (p.Descriptor & DefineDeviceMasks.RECALL_MASK) != 0;
            a.bParameterEnumTextType = IsEnum(p);
            a.bParameterWritableType = (p.Descriptor & DefineDeviceMasks.WRITE_MASK) != 0;
            a.bParameterWritableInRunType = (p.Descriptor & DefineDeviceMasks.RUN_WRITE_MASK) != 0;
            a.bParameterIndexedType = (p.Descriptor & DefineDeviceMasks.VAL_IS_INDEX) != 0;
            a.nParameterDecimalDigits = Decimals(p);
            return a;
        }

        #endregion

        #region Parameters

        public int GetParameterValue(int nParameterNumber, ParameterType type, out int nParameterValue)
        {
            ParamData p = Read(nParameterNumber);
            nParameterValue = p == null ? 0 : p.Value;
            return p == null ? -1 : 0;
        }

        public int SetParameterValue(int nParameterNumber, ParameterType type, int nParameterValue)
        {
            ParamData p = Known(nParameterNumber);
            if (p == null) return -1;
            string error = string.Format(CultureInfo.CurrentCulture, ZalmeNexResource.param_write_error, nParameterNumber);
            int result = WriteStatus(Request((id, cb) => LibWrap.SetParameterValue(m_nPortNumber, nParameterNumber, nParameterValue, p.GetDataSize(), p.Descriptor & DefineDeviceMasks.DATA_TYPE_MASK, id, cb), error), error);
            if (result == 0) p.Value = nParameterValue;
            return result;
        }

        public int GetParameterStringValue(int nParameterNumber, ParameterType type, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = null;
            ParamData p = Read(nParameterNumber);
            return p == null ? -1 : ConvertParameterInternalValueToEngineer(false, false, nParameterNumber, p.Value, out strParameterEngineerValue);
        }

        public int SetParameterEngineerValueString(int nParameterNumber, ParameterType type, string strParameterEngineerValue)
        {
            int value;
            int result = ConvertParameterEngineerValueStringToInternal(nParameterNumber, type, strParameterEngineerValue, out value);
            return result != 0 ? result : SetParameterValue(nParameterNumber, type, value);
        }

        /// <summary>Engineering text to internal value: an enumerated parameter's text by its
        /// choices, any other through the library's scaling.</summary>
        public int ConvertParameterEngineerValueStringToInternal(int nParameterNumber, ParameterType type, string strParameterEngineerValue, out int nParameterValue)
        {
            nParameterValue = 0;
            ParamData p = Known(nParameterNumber);
            if (p == null) return -1;
            if (IsEnum(p))
            {
                if (p.EnumArray == null)
                    for (int v = p.MinValue; v <= p.MaxValue; v++)
                    {
                        string text;
                        if (ReadEnum(nParameterNumber, false, false, false, v, out text) != 0) return -1;
                        p.AddEnum(text);
                    }
                if (p.FindEnum(strParameterEngineerValue, out nParameterValue) == 0) return 0;
            }
            double value;
            if (!double.TryParse(strParameterEngineerValue, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.data_out_range;
                return -1;
            }
            LibWrap.ConvertParameterEngineerValueStringToInternal(value, p.Descriptor & DefineDeviceMasks.DATA_TYPE_MASK,
                p.Multiplier, p.Base, p.Divisor, p.Offset, Decimals(p), out nParameterValue);
            return 0;
        }

        /// <summary>Internal value to engineering text: an enumerated parameter's choice text, any
        /// other through the library's scaling.</summary>
        public int ConvertParameterInternalValueToEngineer(bool bIsIndirectType, bool bIsSplit, int nParameterNumber, int nParameterValue, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = null;
            ParamData p = Known(nParameterNumber);
            if (p == null) return -1;
            if (IsEnum(p)) return ReadEnum(nParameterNumber, bIsIndirectType, false, bIsSplit, nParameterValue, out strParameterEngineerValue);
            int ret;
            strParameterEngineerValue = Marshal.PtrToStringAuto(LibWrap.ConvertInternalToEngineering(nParameterValue, p.MaxValue,
                p.Multiplier, p.Base, p.Divisor, p.Offset, p.Descriptor, Decimals(p), p.Descriptor & DefineDeviceMasks.DATA_TYPE_MASK, out ret));
            return ret;
        }

        public int ReadEnum(int nParameterNumber, bool bIsIndirectType, bool bIsDualPortIndirectValue, bool bIsSplit, int nEnumValue, out string strEnumText)
        {
            byte[] answer = Request((id, cb) => LibWrap.ReadEnumValue(m_nPortNumber, nParameterNumber, nEnumValue, id, cb), ZalmeNexResource.enum_read_error);
            strEnumText = answer == null ? null : Ansi(answer);
            return answer == null ? -1 : 0;
        }

        public int GetParameterLinkValue(int nParameterNumber, ParameterType type, out int nLinkValue)
        {
            byte[] answer = Request((id, cb) => LibWrap.GetParameterLinkValue(m_nPortNumber, nParameterNumber, id, cb), ZalmeNexResource.link_read_error);
            nLinkValue = answer == null || answer.Length < 4 ? 0 : BitConverter.ToInt32(answer, 0);
            return answer == null ? -1 : 0;
        }

        public int SetParameterLinkValue(int nParameterNumber, int nSinkValue)
        {
            return WriteStatus(Request((id, cb) => LibWrap.SetParameterLinkValue(m_nPortNumber, nParameterNumber, nSinkValue, id, cb), ZalmeNexResource.link_write_error), ZalmeNexResource.link_write_error);
        }

        /// <summary>The parameters that hold a parameter's scaling terms (-1: a number, not a link).</summary>
        public int GetParameterFormulaLinks(ParameterID parameterID, ref int nMultiplierLink, ref int nDivisorLink, ref int nBaseLink, ref int nOffsetLink)
        {
            ParamData p = Known(parameterID.Number);
            if (p == null) return -1;
            nMultiplierLink = p.MultiplierLink;
            nDivisorLink = p.DivisorLink;
            nBaseLink = p.BaseLink;
            nOffsetLink = p.OffsetLink;
            return 0;
        }

        public int GetDescriptorAttributes(int nParameterNumber, ParameterType type, ref structParameterDescriptorAttributes DescriptorAttributes)
        {
            ParamData p = Known(nParameterNumber);
            if (p == null) return -1;
            DescriptorAttributes = Attributes(p);
            return 0;
        }

        public int GetFullParameterDescription(ParameterID parameterID, ref structFullParameterInfo structFullParameter)
        {
            ParamData p = Read(parameterID.Number);
            structFullParameter.SetToDefault();
            if (p == null)
            {
                structFullParameter.Exists_Valid = false;
                return -1;
            }
            int link;
            GetParameterLinkValue(parameterID.Number, parameterID.Type, out link);
            structFullParameter.nValue = p.Value;
            structFullParameter.nMinValue = p.MinValue;
            structFullParameter.nMaxValue = p.MaxValue;
            structFullParameter.nDefaultValue = p.DefaultValue;
            structFullParameter.nPreviousParameterNumber = (short)Neighbour(parameterID.Number, -1);
            structFullParameter.nNextParameterNumber = (short)Neighbour(parameterID.Number, 1);
            structFullParameter.strName = p.Name;
            structFullParameter.strUnit = p.Units;
            structFullParameter.nMultiplier = (short)p.Multiplier;
            structFullParameter.nDivisor = (short)p.Divisor;
            structFullParameter.nBase = (short)p.Base;
            structFullParameter.nOffset = (short)p.Offset;
            structFullParameter.nLinkValue = link;
            structFullParameter.descriptorAttributes = Attributes(p);
            structFullParameter.enumTypeParameter = structFullParameter.descriptorAttributes.nParameterDataType;
            structFullParameter.Exists_Valid = true;
            return 0;
        }

        public int GetFullParameterOfflineDescription(ParameterID parameterID, ref structFullParameterOfflineInfo structFullParameterOffline)
        {
            ParamData p = Known(parameterID.Number);
            if (p == null)
            {
                structFullParameterOffline.Exists_Valid = false;
                return -1;
            }
            structFullParameterOffline.descriptorAttributes = Attributes(p);
            structFullParameterOffline.nMinValue = p.MinValue;
            structFullParameterOffline.nMaxValue = p.MaxValue;
            structFullParameterOffline.nDefaultValue = p.DefaultValue;
            structFullParameterOffline.strName = p.Name;
            structFullParameterOffline.strUnit = p.Units;
            structFullParameterOffline.Exists_Valid = true;
            return 0;
        }

        public int GetLastParameterNumber(ParameterType Type, ref ParameterID lastParameter)
        {
            lastParameter = new ParameterID(m_nPortNumber, m_Params.Length - 1, Type);
            return m_Params.Length > 0 ? 0 : -1;
        }

        /// <summary>The stand-in library gives no selector lists: no indirect selections.</summary>
        public int GetParametersForIndirects(int nPortToQuery, ParameterID indirectParameter, ref ParameterID[] parameterIDs)
        {
            parameterIDs = new ParameterID[0];
            m_ErrorInfo.m_PortError = ZalmeNexResource.links_par_not_supported;
            return -1;
        }

        public int GetParametersForIndirects(int nPortToQuery, ParameterID indirectParameter, ref ParameterName_ID[] parameterIDs)
        {
            parameterIDs = new ParameterName_ID[0];
            m_ErrorInfo.m_PortError = ZalmeNexResource.links_par_not_supported;
            return -1;
        }

        public int GetPortSupportsIndirectSelections(int nPortToQuery, int nParameterNumber, ref bool IncludesIndirectTypesLists)
        {
            IncludesIndirectTypesLists = false;
            return 0;
        }

        #endregion

        #region Files and groups

        /// <summary>The device's one file holds one group with every parameter in its table.</summary>
        public int GetFileCount(ParameterType Type, ref int nFileCount)
        {
            nFileCount = 1;
            return 0;
        }

        public int GetFileName(ParameterType Type, int nFileNumber, ref string strFileName)
        {
            strFileName = ZalmeNexResource.param;
            return nFileNumber == 1 ? 0 : -1;
        }

        public int GetGroupCount(ParameterType Type, int nFileNumber, ref int nGroupCount)
        {
            nGroupCount = nFileNumber == 1 ? 1 : 0;
            return nFileNumber == 1 ? 0 : -1;
        }

        public int GetGroupName(ParameterType Type, int nFileNumber, int nGroupNumber, ref string strGroupName)
        {
            strGroupName = ZalmeNexResource.param;
            return nFileNumber == 1 && nGroupNumber == 1 ? 0 : -1;
        }

        public int GetGroupParameterCount(ParameterType Type, int nFileNumber, int nGroupNumber, out byte count)
        {
            count = (byte)Math.Min(GroupParameters().Count, byte.MaxValue);
            return nFileNumber == 1 && nGroupNumber == 1 ? 0 : -1;
        }

        public int GetGroupParameter(ParameterType Type, int nFileNumber, int nGroupNumber, byte parameterIndex, out ParameterID parameter)
        {
            List<int> numbers = GroupParameters();
            parameter = parameterIndex < numbers.Count ? new ParameterID(m_nPortNumber, numbers[parameterIndex], Type) : null;
            return parameter != null && nFileNumber == 1 && nGroupNumber == 1 ? 0 : -1;
        }

        /// <summary>The parameters of the table that the device answers for.</summary>
        private List<int> GroupParameters()
        {
            List<int> numbers = new List<int>();
            for (int n = 1; n < m_Params.Length; n++)
                if (Known(n) != null) numbers.Add(n);
            return numbers;
        }

        #endregion

        #region Device

        public int GetProtocol(out ProtocolFlags eProtocol)
        {
            eProtocol = ProtocolFlags.DPI;
            return 0;
        }

        public int ReadBrandCode(out int nBrandCode)
        {
            if (LibWrap.ReadBrandCode(m_nPortNumber, out nBrandCode) == 0) return 0;
            m_ErrorInfo.m_PortError = ZalmeNexResource.brand_read_error;
            return -1;
        }

        public int ReadFamilyCode(out int nFamilyCode)
        {
            if (LibWrap.ReadFamilyCode(m_nPortNumber, out nFamilyCode) == 0) return 0;
            m_ErrorInfo.m_PortError = ZalmeNexResource.family_read_error;
            return -1;
        }

        public int ReadConfigurationCode(out int nConfigCode)
        {
            if (LibWrap.ReadConfigCode(m_nPortNumber, out nConfigCode) == 0) return 0;
            m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            return -1;
        }

        public string GetDeviceFamilyText()
        {
            return Marshal.PtrToStringAuto(LibWrap.ReadFamilyText(m_nPortNumber));
        }

        public string GetDeviceConfigurationText()
        {
            return Marshal.PtrToStringAuto(LibWrap.ReadConfigText(m_nPortNumber));
        }

        public int GetDeviceStatusText(out string strStatusText)
        {
            byte[] answer = Request((id, cb) => LibWrap.ReadStatusText(m_nPortNumber, id, cb), ZalmeNexResource.status_read_error);
            strStatusText = answer == null ? null : Ansi(answer);
            return answer == null ? -1 : 0;
        }

        public int GetDeviceUserText(out string strDeviceUserText)
        {
            byte[] answer = Request((id, cb) => LibWrap.ReadUserText(m_nPortNumber, id, cb), ZalmeNexResource.user_read_error);
            strDeviceUserText = answer == null ? null : Ansi(answer);
            return answer == null ? -1 : 0;
        }

        public int SetDeviceUserText(string strDeviceUserText)
        {
            return WriteStatus(Request((id, cb) => LibWrap.SetDeviceUserText(m_nPortNumber, strDeviceUserText, id, cb), ZalmeNexResource.user_text_not_supported), ZalmeNexResource.user_text_not_supported);
        }

        public int GetPortDeviceInfo(out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText)
        {
            nVendorCode = nFamilyCode = nConfigurationCode = 0;
            bCurrentNodeConnection = LibWrap.IsLocalPort(m_nPortNumber);
            strFamilyText = strConfigurationText = null;
            if (ReadBrandCode(out nVendorCode) != 0 || ReadFamilyCode(out nFamilyCode) != 0 || ReadConfigurationCode(out nConfigurationCode) != 0)
                return -1;
            strFamilyText = GetDeviceFamilyText();
            strConfigurationText = GetDeviceConfigurationText();
            return 0;
        }

        public int GetPortDeviceInfo(ref int nVendorCode, ref int nFamilyCode, ref int nConfigurationCode, ref bool bCurrentNodeConnection, ref string strFamilyText, ref string strConfigurationText, ref int nRatingCode, ref string strRatingText)
        {
            int result = GetPortDeviceInfo(out nVendorCode, out nFamilyCode, out nConfigurationCode, out bCurrentNodeConnection, out strFamilyText, out strConfigurationText);
            bool supportsRating;
            nRatingCode = 0;
            strRatingText = string.Empty;
            if (result == 0 && LibWrap.DeviceSupportsRatingCode(m_nPortNumber, out supportsRating) == 0 && !supportsRating)
                strRatingText = strConfigurationText;
            return result;
        }

        public int GetPortDeviceType(ref bool bCurrentNodeConnection, ref bool bHasRealPort, ref bool bHasVirtualPort)
        {
            bCurrentNodeConnection = LibWrap.IsLocalPort(m_nPortNumber);
            bool bVirtual;
            if (LibWrap.PortIsVirtualPort(m_nPortNumber, out bVirtual) != 0)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                return -1;
            }
            bHasRealPort = !bVirtual;
            bHasVirtualPort = bVirtual;
            return 0;
        }

        public int PortIsDualPort(out bool bDualPort)
        {
            return LibWrap.PortIsDualPort(m_nPortNumber, out bDualPort);
        }

        public int PortIsVirtualPort(out bool bVirtualPort)
        {
            return LibWrap.PortIsVirtualPort(m_nPortNumber, out bVirtualPort);
        }

        /// <summary>The library reports no option support bits: none set.</summary>
        public int GetPortDeviceSupportBits(bool bVirtual, ref ProductOptionSupportBits supportBits)
        {
            supportBits = new ProductOptionSupportBits();
            return 0;
        }

        public int GetExendedPortDeviceSupportBits(bool bVirtual, ref ExtendedProductOptionSupportBits extendedSupportBits)
        {
            extendedSupportBits = new ExtendedProductOptionSupportBits();
            return 0;
        }

        public int SendGeneric(int nPortValue, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {
            return SendGeneric(nPortValue, false, nService, nClass, nInstance, nAttribute, ref DataArray, ref nDataSize);
        }

        public int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {
            byte[] data = DataArray;
            int size = nDataSize;
            byte[] answer = Request((id, cb) => LibWrap.SendGenericExt(nPortValue, bPortIsVirtual, nService, nClass, nInstance, nAttribute, data, size, id, cb), ZalmeNexResource.message_not_supported);
            if (answer == null) return -1;
            DataArray = answer;
            nDataSize = answer.Length;
            return 0;
        }

        #endregion

        #region Control and faults

        public int ResetDevice()
        {
            return WriteStatus(Request((id, cb) => LibWrap.ResetDevice(m_nPortNumber, id, cb), ZalmeNexResource.reset_not_supported), ZalmeNexResource.reset_not_supported);
        }

        public int ClearDeviceFaultOrEvent()
        {
            return WriteStatus(Request((id, cb) => LibWrap.ClearDeviceFaultOrEvent(m_nPortNumber, id, cb), ZalmeNexResource.command_write_error), ZalmeNexResource.command_write_error);
        }

        public int ClearDeviceFaultOrEventQueue()
        {
            return WriteStatus(Request((id, cb) => LibWrap.ClearDeviceFaultOrEventQueue(m_nPortNumber, id, cb), ZalmeNexResource.command_write_error), ZalmeNexResource.command_write_error);
        }

        public int SetControlState(int nApplicationTimeOutValue)
        {
            return WriteStatus(Request((id, cb) => LibWrap.SetControlState(m_nPortNumber, nApplicationTimeOutValue, id, cb), ZalmeNexResource.control_write_error), ZalmeNexResource.control_write_error);
        }

        public int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue)
        {
            return WriteStatus(Request((id, cb) => LibWrap.SetLogicCommandAndReference(m_nPortNumber, nLogicCommandValue, nReferenceValue, 0, id, cb), ZalmeNexResource.command_write_error), ZalmeNexResource.command_write_error);
        }

        public int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out int nFeedBackValue)
        {
            byte[] answer = Request((id, cb) => LibWrap.GetLogicStatusAndFeedBack(m_nPortNumber, id, cb), ZalmeNexResource.logicStatus_fdbk_read_error);
            nLogicStatusValue = answer == null ? 0 : BitConverter.ToInt32(answer, 0);
            nFeedBackValue = answer == null ? 0 : BitConverter.ToInt32(answer, 4);
            return answer == null ? -1 : 0;
        }

        /// <summary>The feedback scaled by the feedback's decimals.</summary>
        public int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out float fFeedBackValue)
        {
            int nFeedBackValue;
            StructReferenceOrFeedBackInfo info;
            fFeedBackValue = 0;
            int result = GetLogicStatusAndFeedBack(out nLogicStatusValue, out nFeedBackValue);
            if (result != 0 || GetReferenceOrFeedBackInfo(out info) != 0) return -1;
            fFeedBackValue = (float)(nFeedBackValue / Math.Pow(10, (info.BOOLArrayFeedbackDescriptor & DefineDeviceMasks.DECPTS_MASK) >> DefineDeviceMasks.DECPTS_SHIFT));
            return 0;
        }

        public int GetReference(out int nReference)
        {
            byte[] answer = Request((id, cb) => LibWrap.GetLogicCommandAndReference(m_nPortNumber, id, cb), ZalmeNexResource.logicCommand_ref_read_error);
            nReference = answer == null ? 0 : BitConverter.ToInt32(answer, 4);
            return answer == null ? -1 : 0;
        }

        public int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structReferenceFeedBackInfo)
        {
            return GetReferenceOrFeedBackInfo(out structReferenceFeedBackInfo, false);
        }

        /// <summary>The reference and feedback scaling (DPI_REF_FBK_RESPONSE) and the present
        /// reference.</summary>
        public int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structReferenceFeedBackInfo, bool bForceRefreshRefFdbkInfo)
        {
            structReferenceFeedBackInfo = new StructReferenceOrFeedBackInfo();
            byte[] answer = Request((id, cb) => LibWrap.ReadDPIRefFbkInfo(m_nPortNumber, id, cb), ZalmeNexResource.read_fdbkInfo_error);
            int reference;
            if (answer == null || GetReference(out reference) != 0) return -1;
            DPI_REF_FBK_RESPONSE r;
            IntPtr buffer = Marshal.AllocHGlobal(answer.Length);
            try
            {
                Marshal.Copy(answer, 0, buffer, answer.Length);
                r = (DPI_REF_FBK_RESPONSE)Marshal.PtrToStructure(buffer, typeof(DPI_REF_FBK_RESPONSE));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            structReferenceFeedBackInfo.nVersion = 1;
            structReferenceFeedBackInfo.BOOLArrayRefDescriptor = r.iRefDescriptor;
            structReferenceFeedBackInfo.nRefValue = reference;
            structReferenceFeedBackInfo.nRefMinValue = (int)r.iRefMin;
            structReferenceFeedBackInfo.nRefMaxValue = (int)r.iRefMax;
            structReferenceFeedBackInfo.nRefMultiplier = (short)r.wRefMul;
            structReferenceFeedBackInfo.nRefDivisor = (short)r.wRefDiv;
            structReferenceFeedBackInfo.nRefBase = (short)r.wRefBase;
            structReferenceFeedBackInfo.nRefOffset = r.wRefOffset;
            structReferenceFeedBackInfo.strRefUnit = r.szRefUnits;
            structReferenceFeedBackInfo.BOOLArrayFeedbackDescriptor = r.iFbkDescriptor;
            structReferenceFeedBackInfo.nFeedbackMinValue = (int)r.iFbkMin;
            structReferenceFeedBackInfo.nFeedbackMaxValue = (int)r.iFbkMax;
            structReferenceFeedBackInfo.nFeedbackMutiplier = (short)r.wFbkMul;
            structReferenceFeedBackInfo.nFeedbackDivisor = (short)r.wFbkDiv;
            structReferenceFeedBackInfo.nFeedbackBase = (short)r.wFbkBase;
            structReferenceFeedBackInfo.nFeedbackOffset = r.wFbkOffset;
            structReferenceFeedBackInfo.strFeedbackUnit = r.szFbkUnits;
            return 0;
        }

        /// <summary>Only an SI connection carries these; the library connects over DPI.</summary>
        public int GetSIReferenceOrFeedBackInfo(out StructSIReferenceOrFeedBackInfo structSIReferenceFeedBackInfo)
        {
            structSIReferenceFeedBackInfo = new StructSIReferenceOrFeedBackInfo();
            bool si;
            if (LibWrap.IsSIConnection(out si) == 0 && si) return 0;
            m_ErrorInfo.m_PortError = ZalmeNexResource.GRFBI_not_scanport;
            return -1;
        }

        #endregion
    }
}
