/*
 * Presents one device as a single DeviceAccess built from two DeviceAccessDT objects: an offline
 * one and an online one. Each call goes to one of them. Parameter values, link values, user text
 * and several identity queries use the offline object, while files, groups, status, logic commands
 * and generic messages use the online object. Parameter metadata comes from GetFullInfo, which
 * asks the online device for a parameter's scaling record and merges it with the offline
 * description. The engineer-unit conversions then apply that scaling to values read from or
 * written to the offline side. TryWriteMessages replays a list of queued messages on the online
 * device and returns the ones that failed.
 */
namespace PelreVo
{
    using ZenmeTro;
    using DALMELIO.DrvAPI.Protocols.LanviNix;
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// Nearly every member forwards to OfflineDA or OnlineDA unchanged, so which side answers a
    /// query is decided here per method; changing a forward from one side to the other changes
    /// where data is read or written.
    /// </summary>
    public class DeviceAccessAdcDt : DeviceAccess
    {
        /// <summary>
        /// Receives parameter values, link values, user text, brand code, language, protocol,
        /// read-only and online-state queries, plus the merged offline description used by
        /// GetFullInfo.
        /// </summary>
        private DeviceAccessDT m_offlineDA;
        /// <summary>
        /// Receives device traffic such as SendGeneric, status text, file and group listings, and
        /// references, and supplies the raw scaling record that GetFullInfo parses.
        /// </summary>
        private DeviceAccessDT m_onlineDA;
        /// <summary>
        /// Unit and name text in the device's scaling record is decoded one byte per character with
        /// ISO-8859-1, so a 4-byte unit field always becomes a 4-character string.
        /// </summary>
        private static readonly Encoding WestEuropeEncoding = Encoding.GetEncoding("iso-8859-1");

        /// <summary>
        /// Both wrapped objects become owned by this instance; Dispose(true) disposes them, so
        /// callers must not keep using them after disposing the wrapper.
        /// </summary>
        public DeviceAccessAdcDt(DeviceAccessDT offlineDA, DeviceAccessDT onlineDA)
        {
            this.m_offlineDA = offlineDA;
            this.m_onlineDA = onlineDA;
        }

        /// <summary>
        /// Takes the same lock that GetFullInfo holds, so clearing cannot interleave with a lookup;
        /// because Clone hands the same dictionary to the copy, clearing on either instance empties
        /// it for both.
        /// </summary>
        public void ClearOnlineCache()
        {
            lock (this.m_onlineScaleCache)
            {
                this.m_onlineScaleCache.Clear();
            }
        }

        /// <summary>
        /// Turns a raw descriptor bit set into the driver's attribute structure and picks a data
        /// type from the parameter's base type plus its enum and sign flags.
        /// </summary>
        private structParameterDescriptorAttributes GetParameterDescriptorAttributes(DpiParameterDescriptor descriptor)
        {
            // Three Not… bits (NotALinkSink, NotALinkSource, NotRecallable) and
            // NotWritableWhenEnabled are inverted, so a clear bit means the capability is present;
            // every other flag is copied as set.
            structParameterDescriptorAttributes attributes = new structParameterDescriptorAttributes {
                bParameterAlwaysLoadType = descriptor.HasBit(DpiParameterDescriptor.AlwaysUploadAndDownload),
                bParameterEnhancedBitEnumType = descriptor.HasBit(DpiParameterDescriptor.EnhancedBitEnum),
                bParameterEnhancedEnumType = descriptor.HasBit(DpiParameterDescriptor.EnhancedEnum),
                bParameterEnumTextType = descriptor.HasBit(DpiParameterDescriptor.Enum),
                bParameterExtendedDescriptorType = descriptor.HasBit(DpiParameterDescriptor.ExtendedDescriptor),
                bParameterFormulaLinksType = descriptor.HasBit(DpiParameterDescriptor.FormulaLink),
                bParameterHiddenType = descriptor.HasBit(DpiParameterDescriptor.Hidden),
                bParameterIndexedType = descriptor.HasBit(DpiParameterDescriptor.Instance),
                bParameterLinkSinkType = !descriptor.HasBit(DpiParameterDescriptor.NotALinkSink),
                bParameterLinkSourceType = !descriptor.HasBit(DpiParameterDescriptor.NotALinkSource),
                bParameterNVSRecallableType = !descriptor.HasBit(DpiParameterDescriptor.NotRecallable),
                bParameterOfflineEditType = descriptor.HasBit(DpiParameterDescriptor.ParameterExists),
                bParameterSignedType = descriptor.HasBit(DpiParameterDescriptor.SignType),
                bParameterWritableEnumsType = descriptor.HasBit(DpiParameterDescriptor.WritableEnums),
                bParameterWritableInRunType = !descriptor.HasBit(DpiParameterDescriptor.NotWritableWhenEnabled),
                bParameterWritableType = descriptor.HasBit(DpiParameterDescriptor.Writable),
                nParameterDecimalDigits = descriptor.GetDecimalPlaces()
            };
            // For Byte, Int16 and Int32 the Enum flag is checked before the sign flag, so a
            // parameter marked both enum and signed still gets the unsigned enum type; the Bool
            // and Char types ignore both flags.
            switch (MyExt.ParameterType(descriptor))
            {
                case DpiParameterType.Bool_16:
                    attributes.nParameterDataType = eRADrvDataType._DATATYPE_BOOL_16;
                    break;

                case DpiParameterType.Bool_32:
                    attributes.nParameterDataType = eRADrvDataType._DATATYPE_BOOL_32;
                    break;

                case DpiParameterType.Bool_8:
                    attributes.nParameterDataType = eRADrvDataType._DATATYPE_BOOL_8;
                    break;

                case DpiParameterType.Byte:
                    // Example: a Byte descriptor with Enum clear and SignType set yields
                    // _DATATYPE_INT_8; with both clear it yields _DATATYPE_UINT_8.
                    if (attributes.bParameterEnumTextType)
                    {
                        attributes.nParameterDataType = eRADrvDataType._DATATYPE_UINT_8_ENUM;
                    }
                    else if (attributes.bParameterSignedType)
                    {
                        attributes.nParameterDataType = eRADrvDataType._DATATYPE_INT_8;
                    }
                    else
                    {
                        attributes.nParameterDataType = eRADrvDataType._DATATYPE_UINT_8;
                    }
                    break;

                case DpiParameterType.Char:
                    attributes.nParameterDataType = eRADrvDataType._DATATYPE_CHAR;
                    break;

                case DpiParameterType.Int16:
                    if (attributes.bParameterEnumTextType)
                    {
                        attributes.nParameterDataType = eRADrvDataType._DATATYPE_UINT_16_ENUM;
                    }
                    else if (attributes.bParameterSignedType)
                    {
                        attributes.nParameterDataType = eRADrvDataType._DATATYPE_INT_16;
                    }
                    else
                    {
                        attributes.nParameterDataType = eRADrvDataType._DATATYPE_UINT_16;
                    }
                    break;

                case DpiParameterType.Int32:
                    if (attributes.bParameterEnumTextType)
                    {
                        attributes.nParameterDataType = eRADrvDataType._DATATYPE_UINT_32_ENUM;
                    }
                    else if (attributes.bParameterSignedType)
                    {
                        attributes.nParameterDataType = eRADrvDataType._DATATYPE_INT_32;
                    }
                    else
                    {
                        attributes.nParameterDataType = eRADrvDataType._DATATYPE_UINT_32;
                    }
                    break;

                case DpiParameterType.Single:
                    attributes.nParameterDataType = eRADrvDataType._DATATYPE_REAL_32;
                    break;

                // Any base type not listed, including a Single-like type the mapping has no case
                // for, ends as _DATATYPE_UNKNOWN, which the conversions below then treat as a
                // signed integer.
                default:
                    attributes.nParameterDataType = eRADrvDataType._DATATYPE_UNKNOWN;
                    break;
            }
            return attributes;
        }

        /// <summary>
        /// Fault and event clearing acts on the live device only.
        /// </summary>
        public override int ClearDeviceFaultOrEvent(int nPortValue)
        {
            return this.m_onlineDA.ClearDeviceFaultOrEvent(nPortValue);
        }

        public override int ClearDeviceFaultOrEventQueue(int nPortValue)
        {
            return this.m_onlineDA.ClearDeviceFaultOrEventQueue(nPortValue);
        }

        /// <summary>
        /// Clones both wrapped objects so the copy owns separate instances it may dispose, but
        /// shares the scale dictionary by reference, so both copies also share its lock.
        /// </summary>
        public override DeviceAccess Clone()
        {
            DeviceAccessAdcDt dt = new DeviceAccessAdcDt((DeviceAccessDT) this.m_offlineDA.Clone(), (DeviceAccessDT) this.m_onlineDA.Clone());
            dt.m_onlineScaleCache = this.m_onlineScaleCache;
            return dt;
        }

        /// <summary>
        /// The base class is disposed first; the wrapped objects are only released on an explicit
        /// dispose, not from a finalizer path.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                this.m_offlineDA.Dispose();
                this.m_onlineDA.Dispose();
            }
        }

        public override bool FastOfflineLaunch
        {
            get
            {
                return false;
            }
        }

        public override int ConvertParameterEngineerValueStringToInternal(int nPortValue, int nParameterNumber, string strParameterEngineerValue, out int nParameterValue)
        {
            // The bool/bool constructor is used here, while the sibling overloads build the ID
            // with ParameterType.RealParameter. Both forms are kept as they stand.
            return this.ConvertParameterEngineerValueStringToInternal(new ParameterID(nPortValue, nParameterNumber, false, false), strParameterEngineerValue, out nParameterValue);
        }

        /// <summary>
        /// Turns an engineer-unit string into the raw integer the device stores, using the merged
        /// scaling from GetFullInfo; a GetFullInfo failure is returned unchanged, a parse or
        /// arithmetic failure returns -1, and 0 means success.
        /// </summary>
        public override int ConvertParameterEngineerValueStringToInternal(ParameterID parameterID, string strParameterEngineerValue, out int nParameterValue)
        {
            // The out value is zeroed first so every early return leaves 0 rather than an
            // unassigned result.
            nParameterValue = 0;
            ParamData data;
            int returnCode = this.GetFullInfo(parameterID, out data);
            if (returnCode != 0)
            {
                return returnCode;
            }
            // Enum and bit-field parameters are text-to-value lookups rather than scaled numbers,
            // so their conversion is left to the online object.
            if (data.Info.descriptorAttributes.IsValEnum())
            {
                return this.m_onlineDA.ConvertParameterEngineerValueStringToInternal(parameterID, strParameterEngineerValue, out nParameterValue);
            }
            if (data.Info.descriptorAttributes.IsBitValue())
            {
                return this.m_onlineDA.ConvertParameterEngineerValueStringToInternal(parameterID, strParameterEngineerValue, out nParameterValue);
            }
            double result = 0.0;
            // double.TryParse without a culture argument follows the thread's current culture, so
            // the decimal separator expected in the input depends on that setting.
            if (!double.TryParse(strParameterEngineerValue, out result))
            {
                return -1;
            }
            try
            {
                // Real parameters are scaled without the decimal-place factor: internal = value ×
                // divisor ÷ (base × multiplier) − offset, then stored as the Int32 view of the
                // resulting float via Int32Float.
                if (data.Info.enumTypeParameter == eRADrvDataType._DATATYPE_REAL_32)
                {
                    result *= data.Info.nDivisor;
                    result /= data.Info.nBase * data.Info.nMultiplier;
                    result -= data.Info.nOffset;
                    nParameterValue = new Int32Float { Float = (float) result }.Int32;
                }
                else
                {
                    // Integer parameters add a 10^decimals factor. Example: "12.5" with divisor 1,
                    // one decimal digit, base 1, multiplier 1 and offset 0 gives 12.5 × 10 ÷ 1 − 0
                    // = 125.
                    result *= data.Info.nDivisor * Math.Pow(10.0, (double) data.Info.descriptorAttributes.nParameterDecimalDigits);
                    result /= data.Info.nBase * data.Info.nMultiplier;
                    result -= data.Info.nOffset;
                    // The cast to long truncates toward zero, so 12.99 becomes 12 and −12.99
                    // becomes −12; no rounding takes place.
                    long rawValue = (long) result;
                    // Both branches keep the low 32 bits in the default unchecked context; the
                    // unsigned path lets values such as 3000000000 pass through as the bit pattern
                    // of a negative int.
                    if (data.Info.descriptorAttributes.IsSignedValue())
                    {
                        nParameterValue = (int) rawValue;
                    }
                    else
                    {
                        nParameterValue = (int) ((uint) rawValue);
                    }
                }
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Builds the ID with ParameterType.RealParameter, so this overload always converts for a
        /// real, not virtual or diagnostic, parameter.
        /// </summary>
        public override int ConvertParameterInternalValueToEngineer(int nPortValue, int nParameterNumber, int nParameterValue, out string strParameterEngineerValue)
        {
            return this.ConvertParameterInternalValueToEngineer(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), nParameterValue, out strParameterEngineerValue);
        }

        /// <summary>
        /// Inverse of the string-to-internal conversion: engineer = (internal + offset) × base ×
        /// multiplier ÷ (divisor × 10^decimals) for integers, and without the 10^decimals term for
        /// reals; the output string stays empty on every failure path.
        /// </summary>
        public override int ConvertParameterInternalValueToEngineer(ParameterID parameterID, int nParameterValue, out string strParameterEngineerValue)
        {
            strParameterEngineerValue = string.Empty;
            ParamData data;
            int returnCode = this.GetFullInfo(parameterID, out data);
            if (returnCode != 0)
            {
                return returnCode;
            }
            if (data.Info.descriptorAttributes.IsValEnum())
            {
                return this.m_onlineDA.ConvertParameterInternalValueToEngineer(parameterID, nParameterValue, out strParameterEngineerValue);
            }
            if (data.Info.descriptorAttributes.IsBitValue())
            {
                return this.m_onlineDA.ConvertParameterInternalValueToEngineer(parameterID, nParameterValue, out strParameterEngineerValue);
            }
            try
            {
                double engineerValue;
                ushort decimalDigits;
                if (data.Info.enumTypeParameter == eRADrvDataType._DATATYPE_REAL_32)
                {
                    // The raw int is read back through Int32Float's Float view, matching how the
                    // reverse conversion packed it.
                    engineerValue = new Int32Float { Int32 = nParameterValue }.Float;
                    engineerValue += data.Info.nOffset;
                    engineerValue *= data.Info.nBase * data.Info.nMultiplier;
                    engineerValue /= data.Info.nDivisor;
                }
                else
                {
                    // Only the two 32-bit unsigned types widen through uint, so raw 0xFFFFFFFF
                    // shows as 4294967295 there but as −1 for every other integer type, including
                    // 8- and 16-bit unsigned ones.
                    if ((data.Info.enumTypeParameter == eRADrvDataType._DATATYPE_UINT_32) || (data.Info.enumTypeParameter == eRADrvDataType._DATATYPE_UINT_32_ENUM))
                    {
                        engineerValue = (uint) nParameterValue;
                    }
                    else
                    {
                        engineerValue = nParameterValue;
                    }
                    // Example reversing the earlier case: raw 125 with offset 0, base 1,
                    // multiplier 1, divisor 1 and one decimal digit gives (125 + 0) × 1 ÷ (1 × 10)
                    // = 12.5.
                    engineerValue += data.Info.nOffset;
                    engineerValue *= data.Info.nBase * data.Info.nMultiplier;
                    engineerValue /= data.Info.nDivisor * Math.Pow(10.0, (double) data.Info.descriptorAttributes.nParameterDecimalDigits);
                }
                // The decimal count is narrowed to ushort, and a count of zero is passed on as
                // 0xffff rather than 0; the text is formatted with the UI culture together with
                // the extended descriptor's FloatingPointMaxDecimals.
                decimalDigits = (ushort) data.Info.descriptorAttributes.nParameterDecimalDigits;
                if (decimalDigits == 0)
                {
                    decimalDigits = 0xffff;
                }
                strParameterEngineerValue = engineerValue.ToString(System.Threading.Thread.CurrentThread.CurrentUICulture, decimalDigits, (ushort) data.Info.extendedDescriptorAttributes.FloatingPointMaxDecimals);
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Brand code is answered from the offline object while the family, config and custom codes
        /// below are answered from the online one.
        /// </summary>
        public override int GetBrandCode(int nPortValue, out int nBrandCode)
        {
            return this.m_offlineDA.GetBrandCode(nPortValue, out nBrandCode);
        }

        public override int GetConfigCode(int nPortValue, out int nConfigCode)
        {
            return this.m_onlineDA.GetConfigCode(nPortValue, out nConfigCode);
        }

        public override int GetConnectedPortValue(out int nConnectedPortValue)
        {
            return this.m_onlineDA.GetConnectedPortValue(out nConnectedPortValue);
        }

        public override int GetCustomCode(int nPortValue, out int nCustomCode)
        {
            return this.m_onlineDA.GetCustomCode(nPortValue, out nCustomCode);
        }

        public override int GetCustomRev(int nPortValue, out int nCustomRev)
        {
            return this.m_onlineDA.GetCustomRev(nPortValue, out nCustomRev);
        }

        /// <summary>
        /// Returns the descriptor attributes of the merged record, which GetFullInfo takes from the
        /// offline description, not the flags the online device reported.
        /// </summary>
        public override int GetDescriptorAttributes(int nPortValue, int nParameterNumber, out structParameterDescriptorAttributes DescriptorAttributes)
        {
            DescriptorAttributes = new structParameterDescriptorAttributes();
            ParamData data;
            int returnCode = this.GetFullInfo(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out data);
            if (returnCode != 0)
            {
                return returnCode;
            }
            DescriptorAttributes = data.Info.descriptorAttributes;
            return 0;
        }

        public override int GetDeviceConfigurationText(int nPortValue, out string strConfigurationText)
        {
            return this.m_onlineDA.GetDeviceConfigurationText(nPortValue, out strConfigurationText);
        }

        public override int GetDeviceFamilyText(int nPortValue, out string strFamilyText)
        {
            return this.m_offlineDA.GetDeviceFamilyText(nPortValue, out strFamilyText);
        }

        public override int GetDeviceStatusText(int nPortValue, out string strStatusText)
        {
            return this.m_onlineDA.GetDeviceStatusText(nPortValue, out strStatusText);
        }

        public override int GetDeviceUserText(int nPortValue, out string strDeviceUserText)
        {
            return this.m_offlineDA.GetDeviceUserText(nPortValue, out strDeviceUserText);
        }

        public override int GetDoesParameterExists(ParameterID parameterID, out bool bDoesExist)
        {
            return this.m_onlineDA.GetDoesParameterExists(parameterID, out bDoesExist);
        }

        public override int GetEnumText(int nPortValue, int nParameterNumber, int nEnumValue, out string strEnumText)
        {
            return this.GetEnumText(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), nEnumValue, out strEnumText);
        }

        public override int GetEnumText(ParameterID parameterID, int nEnumValue, out string strEnumText)
        {
            return this.m_onlineDA.GetEnumText(parameterID, nEnumValue, out strEnumText);
        }

        public override int GetFamilyCode(int nPortValue, out int nFamilyCode)
        {
            return this.m_onlineDA.GetFamilyCode(nPortValue, out nFamilyCode);
        }

        public override int GetFileCount(int nPortValue, out int nFileCount)
        {
            return this.GetFileCount(nPortValue, ParameterType.RealParameter, out nFileCount);
        }

        public override int GetFileCount(int nPortValue, ParameterType Type, out int nFileCount)
        {
            return this.m_onlineDA.GetFileCount(nPortValue, Type, out nFileCount);
        }

        public override int GetFileName(int nPortValue, int nFileNumber, out string strFileName)
        {
            return this.GetFileName(nPortValue, ParameterType.RealParameter, nFileNumber, out strFileName);
        }

        public override int GetFileName(int nPortValue, ParameterType Type, int nFileNumber, out string strFileName)
        {
            return this.m_onlineDA.GetFileName(nPortValue, Type, nFileNumber, out strFileName);
        }

        /// <summary>
        /// Builds the ID with ParameterType.RealParameter, so this overload always describes a real
        /// parameter.
        /// </summary>
        public override int GetFullParameterDescription(int nPortValue, int nParameterNumber, out structFullParameterInfo structFullParameter)
        {
            return this.GetFullParameterDescription(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out structFullParameter);
        }

        /// <summary>
        /// On failure the out structure is a fresh default one, so callers cannot mistake partially
        /// filled data for a result.
        /// </summary>
        public override int GetFullParameterDescription(ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            ParamData data;
            int returnCode = this.GetFullInfo(parameterID, out data);
            if (returnCode != 0)
            {
                structFullParameter = new structFullParameterInfo();
                return returnCode;
            }
            structFullParameter = data.Info;
            return 0;
        }

        /// <summary>
        /// The offline record handed back carries the online device's scaling, limits and default,
        /// because GetFullInfo copies them in.
        /// </summary>
        public override int GetFullParameterOfflineDescription(ParameterID parameterID, out structFullParameterOfflineInfo structFullParameterOffline)
        {
            ParamData data;
            int returnCode = this.GetFullInfo(parameterID, out data);
            if (returnCode != 0)
            {
                structFullParameterOffline = new structFullParameterOfflineInfo();
                return returnCode;
            }
            structFullParameterOffline = data.OfflineInfo;
            return 0;
        }

        /// <summary>
        /// Builds the merged description of one parameter: a lookup in the shared dictionary, else
        /// a scaling request to the online device, then the offline description, with fields taken
        /// from each side. Any send failure, wrong reply size or offline failure returns -1.
        /// </summary>
        private int GetFullInfo(ParameterID parameter, out ParamData parData)
        {
            structFullParameterInfo info = new structFullParameterInfo();
            structFullParameterOfflineInfo info2 = new structFullParameterOfflineInfo();
            // The whole lookup, including both device requests and the offline queries, runs under
            // the dictionary's lock, so concurrent callers on this instance or its clones are
            // serialised.
            lock (this.m_onlineScaleCache)
            {
                // On a hit the stored entry is returned at once with no device traffic; on a miss
                // TryGetValue has left parData at its default, which is what every -1 return hands
                // back.
                if (this.m_onlineScaleCache.TryGetValue(parameter, out parData))
                {
                    return 0;
                }
                info = new structFullParameterInfo();
                // A 256-byte buffer is offered; SendGeneric receives it by ref and reports the
                // reply length in nDataSize.
                byte[] DataArray = new byte[0x100];
                int nDataSize = 0;
                // Diagnostic items, real or virtual, use a different request than parameters; for
                // both kinds the virtual flag comes from the parameter type.
                if ((parameter.Type == ParameterType.RealDiagnostic) || (parameter.Type == ParameterType.VirtualDiagnostic))
                {
                    if (this.m_onlineDA.SendGeneric(parameter.Port, parameter.Type == ParameterType.VirtualDiagnostic, 0, 0x21, parameter.Number, 0, ref DataArray, ref nDataSize) != 0)
                    {
                        return -1;
                    }
                    // The reply must be exactly 0x38 bytes; a shorter or longer reply is treated
                    // as failure rather than parsed partially, so the fixed offsets below never
                    // read past the data.
                    if (nDataSize != 0x38)
                    {
                        return -1;
                    }
                    int index = 0;
                    // Fixed layout: descriptor at 0, value/min/max/default as Int32 at 4, 8, 12
                    // and 16, unit text at 24, multiplier/divisor/base/offset as Int16 at 28 to 34
                    // and name text at 40. BitConverter reads in the platform's byte order.
                    info.descriptorAttributes = this.GetParameterDescriptorAttributes((DpiParameterDescriptor) BitConverter.ToInt32(DataArray, index + 0));
                    info.nValue = BitConverter.ToInt32(DataArray, index + 4);
                    info.nMinValue = BitConverter.ToInt32(DataArray, index + 8);
                    info.nMaxValue = BitConverter.ToInt32(DataArray, index + 12);
                    info.nDefaultValue = BitConverter.ToInt32(DataArray, index + 0x10);
                    // Only the diagnostic layout carries next/previous numbers and a link value at
                    // 20, 22 and 36, though the offline description overwrites all three further
                    // down.
                    info.nNextParameterNumber = BitConverter.ToInt16(DataArray, index + 20);
                    info.nPreviousParameterNumber = BitConverter.ToInt16(DataArray, index + 0x16);
                    info.strUnit = WestEuropeEncoding.GetString(DataArray, index + 0x18, 4);
                    info.nMultiplier = BitConverter.ToInt16(DataArray, index + 0x1c);
                    info.nDivisor = BitConverter.ToInt16(DataArray, index + 30);
                    info.nBase = BitConverter.ToInt16(DataArray, index + 0x20);
                    info.nOffset = BitConverter.ToInt16(DataArray, index + 0x22);
                    info.nLinkValue = (ushort) BitConverter.ToUInt16(DataArray, index + 0x24);
                    info.strName = WestEuropeEncoding.GetString(DataArray, index + 40, 0x10);
                }
                else
                {
                    // Parameter requests use the same 0x38-byte layout as diagnostics minus the
                    // navigation and link fields.
                    if (this.m_onlineDA.SendGeneric(parameter.Port, parameter.Type == ParameterType.VirtualParameter, 0, 3, parameter.Number, 7, ref DataArray, ref nDataSize) != 0)
                    {
                        return -1;
                    }
                    if (nDataSize != 0x38)
                    {
                        return -1;
                    }
                    int dataOffset = 0;
                    info.descriptorAttributes = this.GetParameterDescriptorAttributes((DpiParameterDescriptor) BitConverter.ToInt32(DataArray, dataOffset + 0));
                    info.nValue = BitConverter.ToInt32(DataArray, dataOffset + 4);
                    info.nMinValue = BitConverter.ToInt32(DataArray, dataOffset + 8);
                    info.nMaxValue = BitConverter.ToInt32(DataArray, dataOffset + 12);
                    info.nDefaultValue = BitConverter.ToInt32(DataArray, dataOffset + 0x10);
                    info.strUnit = WestEuropeEncoding.GetString(DataArray, dataOffset + 0x18, 4);
                    info.nMultiplier = BitConverter.ToInt16(DataArray, dataOffset + 0x1c);
                    info.nDivisor = BitConverter.ToInt16(DataArray, dataOffset + 30);
                    info.nBase = BitConverter.ToInt16(DataArray, dataOffset + 0x20);
                    info.nOffset = BitConverter.ToInt16(DataArray, dataOffset + 0x22);
                    info.strName = WestEuropeEncoding.GetString(DataArray, dataOffset + 40, 0x10);
                }
                // The offline object must describe the parameter too; if either offline call fails
                // the parameter is reported as missing even though the device answered.
                structFullParameterInfo info3 = new structFullParameterInfo();
                if (this.m_offlineDA.GetFullParameterDescription(parameter, out info3) != 0)
                {
                    return -1;
                }
                if (this.m_offlineDA.GetFullParameterOfflineDescription(parameter, out info2) != 0)
                {
                    return -1;
                }
                // Descriptor flags, data type, existence, extended attributes, navigation, link,
                // current value and version come from the offline description. Scaling, limits,
                // default, unit and name stay as the online device sent them.
                info.descriptorAttributes = info3.descriptorAttributes;
                info.enumTypeParameter = info3.enumTypeParameter;
                info.Exists_Valid = info3.Exists_Valid;
                info.extendedDescriptorAttributes = info3.extendedDescriptorAttributes;
                info.nLinkValue = info3.nLinkValue;
                info.nNextParameterNumber = info3.nNextParameterNumber;
                info.nPreviousParameterNumber = info3.nPreviousParameterNumber;
                info.nValue = info3.nValue;
                info.nVersion = info3.nVersion;
                // The online scaling, limits and default are copied into the offline record, so
                // both records returned for this parameter give the same numbers.
                info2.nBase = info.nBase;
                info2.nDefaultValue = info.nDefaultValue;
                info2.nDivisor = info.nDivisor;
                info2.nMaxValue = info.nMaxValue;
                info2.nMinValue = info.nMinValue;
                info2.nMultiplier = info.nMultiplier;
                info2.nOffset = info.nOffset;
                // The result is built fresh from this call's replies; nothing here adds it to the
                // dictionary.
                parData = new ParamData { Parameter = parameter, Info = info, OfflineInfo = info2 };
                return 0;
            }
        }

        public override int GetGroupCount(int nPortValue, int nFileNumber, out int nGroupCount)
        {
            return this.GetGroupCount(nPortValue, ParameterType.RealParameter, nFileNumber, out nGroupCount);
        }

        public override int GetGroupCount(int nPortValue, ParameterType Type, int nFileNumber, out int nGroupCount)
        {
            return this.m_onlineDA.GetGroupCount(nPortValue, Type, nFileNumber, out nGroupCount);
        }

        public override int GetGroupName(int nPortValue, int nFileNumber, int nGroupNumber, out string strGroupName)
        {
            return this.GetGroupName(nPortValue, ParameterType.RealParameter, nFileNumber, nGroupNumber, out strGroupName);
        }

        public override int GetGroupName(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out string strGroupName)
        {
            return this.m_onlineDA.GetGroupName(nPortValue, Type, nFileNumber, nGroupNumber, out strGroupName);
        }

        /// <summary>
        /// Real-parameter convenience form that strips each returned ID down to its number; on
        /// failure the array is null, not empty.
        /// </summary>
        public override int GetGroupParameters(int nPortValue, int nFileNumber, int nGroupNumber, out int[] ParameterNumbers)
        {
            ParameterID[] rids;
            int returnCode = this.GetGroupParameters(nPortValue, ParameterType.RealParameter, nFileNumber, nGroupNumber, out rids);
            if (returnCode != 0)
            {
                ParameterNumbers = null;
                return returnCode;
            }
            ParameterNumbers = new int[rids.Length];
            for (int i = 0; i < rids.Length; i++)
            {
                ParameterNumbers[i] = rids[i].Number;
            }
            return 0;
        }

        public override int GetGroupParameters(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out ParameterID[] parameterIDs)
        {
            return this.m_onlineDA.GetGroupParameters(nPortValue, Type, nFileNumber, nGroupNumber, out parameterIDs);
        }

        public override int GetLanguageCode(out int nLanguageCode)
        {
            return this.m_offlineDA.GetLanguageCode(out nLanguageCode);
        }

        /// <summary>
        /// Reports only the Number of the last real parameter, or 0 with the error code when the
        /// lookup fails.
        /// </summary>
        public override int GetLastParameterNumber(int nPortValue, out int nParameterNumber)
        {
            ParameterID id;
            int returnCode = this.GetLastParameterNumber(nPortValue, ParameterType.RealParameter, out id);
            if (returnCode != 0)
            {
                nParameterNumber = 0;
                return returnCode;
            }
            nParameterNumber = id.Number;
            return 0;
        }

        public override int GetLastParameterNumber(int nPortValue, ParameterType Type, out ParameterID lastParameter)
        {
            return this.m_onlineDA.GetLastParameterNumber(nPortValue, Type, out lastParameter);
        }

        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out float fFeedBackValue)
        {
            return this.m_onlineDA.GetLogicStatusAndFeedBack(nPort, out nLogicStatusValue, out fFeedBackValue);
        }

        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out int nFeedBackValue)
        {
            return this.m_onlineDA.GetLogicStatusAndFeedBack(nPort, out nLogicStatusValue, out nFeedBackValue);
        }

        public override int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out float fFeedBackValue)
        {
            return this.m_onlineDA.GetLogicStatusAndFeedBack(out nLogicStatusValue, out fFeedBackValue);
        }

        public override int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out int nFeedBackValue)
        {
            return this.m_onlineDA.GetLogicStatusAndFeedBack(out nLogicStatusValue, out nFeedBackValue);
        }

        public override IRAAcquisitionUpdate GetNewAcquisitionUpdate(CommLostEventHandler commLostEventHandler)
        {
            return this.m_onlineDA.GetNewAcquisitionUpdate(commLostEventHandler);
        }

        /// <summary>
        /// Same merged record as GetFullParameterDescription, with the out value preset to a
        /// default structure before the lookup.
        /// </summary>
        public override int GetNonValueOnlineParameterInfo(ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            structFullParameter = new structFullParameterInfo();
            ParamData data;
            int returnCode = this.GetFullInfo(parameterID, out data);
            if (returnCode != 0)
            {
                return returnCode;
            }
            structFullParameter = data.Info;
            return 0;
        }

        public override int GetParameterEngineerValueString(int nPortValue, int nParameterNumber, out string strParameterEngineerValue)
        {
            return this.GetParameterEngineerValueString(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out strParameterEngineerValue);
        }

        /// <summary>
        /// Reads the raw value from the offline object and formats it with the merged scaling; a
        /// read failure returns that code with an empty string and skips conversion.
        /// </summary>
        public override int GetParameterEngineerValueString(ParameterID parameterID, out string strParameterEngineerValue)
        {
            int nParameterValue = 0;
            int returnCode = this.GetParameterValue(parameterID, out nParameterValue);
            if (returnCode != 0)
            {
                strParameterEngineerValue = string.Empty;
                return returnCode;
            }
            return this.ConvertParameterInternalValueToEngineer(parameterID, nParameterValue, out strParameterEngineerValue);
        }

        public override int SetParameterEngineerValueString(int nPortValue, int nParameterNumber, string strParameterEngineerValue)
        {
            return this.SetParameterEngineerValueString(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), strParameterEngineerValue);
        }

        /// <summary>
        /// Parses and scales first and writes only when conversion returns 0, so a bad string never
        /// reaches the offline value store.
        /// </summary>
        public override int SetParameterEngineerValueString(ParameterID parameterID, string strParameterEngineerValue)
        {
            int nParameterValue;
            int returnCode = this.ConvertParameterEngineerValueStringToInternal(parameterID, strParameterEngineerValue, out nParameterValue);
            if (returnCode != 0)
            {
                return returnCode;
            }
            return this.SetParameterValue(parameterID, nParameterValue);
        }

        public override int GetParameterFormulaLinks(int nPortValue, int nParameterNumber, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
        {
            return this.GetParameterFormulaLinks(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out nMultiplierLink, out nDivisorLink, out nBaseLink, out nOffsetLink);
        }

        /// <summary>
        /// Formula links come from the online device, while link values below are read and written
        /// on the offline side.
        /// </summary>
        public override int GetParameterFormulaLinks(ParameterID parameterID, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
        {
            return this.m_onlineDA.GetParameterFormulaLinks(parameterID, out nMultiplierLink, out nDivisorLink, out nBaseLink, out nOffsetLink);
        }

        public override int GetParameterLinkValue(int nPortValue, int nParameterNumber, out int nLinkValue)
        {
            return this.m_offlineDA.GetParameterLinkValue(nPortValue, nParameterNumber, out nLinkValue);
        }

        public override int GetParameterLinkValue(ParameterID parameterID, out int nLinkValue)
        {
            return this.m_offlineDA.GetParameterLinkValue(parameterID, out nLinkValue);
        }

        public override int SetParameterLinkValue(int nPortValue, int nParameterNumber, int nSinkValue)
        {
            return this.m_offlineDA.SetParameterLinkValue(nPortValue, nParameterNumber, nSinkValue);
        }

        public override int SetParameterLinkValue(ParameterID parameterID, int nSinkValue)
        {
            return this.m_offlineDA.SetParameterLinkValue(parameterID, nSinkValue);
        }

        public override int GetParameterValue(int nPortValue, int nParameterNumber, out int nParameterValue)
        {
            return this.GetParameterValue(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out nParameterValue);
        }

        /// <summary>
        /// Raw parameter reads and writes go to the offline object only; nothing here pushes them
        /// to the device.
        /// </summary>
        public override int GetParameterValue(ParameterID parameterID, out int nParameterValue)
        {
            return this.m_offlineDA.GetParameterValue(parameterID, out nParameterValue);
        }

        public override int SetParameterValue(ParameterID parameterID, int nParameterValue)
        {
            return this.m_offlineDA.SetParameterValue(parameterID, nParameterValue);
        }

        public override int SetParameterValue(int nPortValue, int nParameterNumber, int nParameterValue)
        {
            return this.m_offlineDA.SetParameterValue(nPortValue, nParameterNumber, nParameterValue);
        }

        /// <summary>
        /// Convenience form that keeps only the ParameterID of each named entry; on failure the
        /// array is null.
        /// </summary>
        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterID[] parameterIDs)
        {
            ParameterName_ID[] gids;
            int returnCode = this.GetParametersForIndirects(nPortValue, indirectParameter, out gids);
            if (returnCode != 0)
            {
                parameterIDs = null;
                return returnCode;
            }
            parameterIDs = new ParameterID[gids.Length];
            for (int i = 0; i < gids.Length; i++)
            {
                parameterIDs[i] = gids[i].ParameterID;
            }
            return 0;
        }

        /// <summary>
        /// A port unknown to the online object yields an empty list with success code 0, not an
        /// error.
        /// </summary>
        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterName_ID[] parameterIDs)
        {
            if (this.m_onlineDA.GetPortInfo(nPortValue) == null)
            {
                parameterIDs = new ParameterName_ID[0];
                return 0;
            }
            return this.m_onlineDA.GetParametersForIndirects(nPortValue, indirectParameter, out parameterIDs);
        }

        /// <summary>
        /// The overloads taking a virtual flag use the offline object, while the ones without it
        /// ask the online object.
        /// </summary>
        public override int GetPortDeviceExtendedSupportBits(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            return this.m_offlineDA.GetPortDeviceExtendedSupportBits(nPortValue, bVirtual, out extendedSupportBits);
        }

        public override int GetPortDeviceExtendedSupportBits(int nPortValue, out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            return this.m_onlineDA.GetPortDeviceExtendedSupportBits(nPortValue, out extendedSupportBits);
        }

        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText)
        {
            int ratingCode;
            string ratingText;
            return this.GetPortDeviceInfo(nPortValue, out nVendorCode, out nFamilyCode, out nConfigurationCode, out bCurrentNodeConnection, out strFamilyText, out strConfigurationText, out ratingCode, out ratingText);
        }

        /// <summary>
        /// Uses the online object when it has information for the port and falls back to the
        /// offline object otherwise, so the answer comes from exactly one side.
        /// </summary>
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText, out int nRatingCode, out string strRatingText)
        {
            if (this.m_onlineDA.GetPortInfo(nPortValue) != null)
            {
                return this.m_onlineDA.GetPortDeviceInfo(nPortValue, out nVendorCode, out nFamilyCode, out nConfigurationCode, out bCurrentNodeConnection, out strFamilyText, out strConfigurationText, out nRatingCode, out strRatingText);
            }
            return this.m_offlineDA.GetPortDeviceInfo(nPortValue, out nVendorCode, out nFamilyCode, out nConfigurationCode, out bCurrentNodeConnection, out strFamilyText, out strConfigurationText, out nRatingCode, out strRatingText);
        }

        public override int GetPortDeviceSupportBits(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits)
        {
            return this.m_offlineDA.GetPortDeviceSupportBits(nPortValue, bVirtual, out supportBits);
        }

        public override int GetPortDeviceSupportBits(int nPortValue, out ProductOptionSupportBits supportBits)
        {
            return this.m_onlineDA.GetPortDeviceSupportBits(nPortValue, out supportBits);
        }

        public override int GetPortDeviceType(int nPortValue, out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort)
        {
            return this.m_onlineDA.GetPortDeviceType(nPortValue, out bCurrentNodeConnection, out bHasRealPort, out bHasVirtualPort);
        }

        public override int GetPortsInUse(out int[] ArrayPorts)
        {
            return this.m_onlineDA.GetPortsInUse(out ArrayPorts);
        }

        public override int GetPortSupportsIndirectSelections(int nPortValue, ParameterID indirectParameter, out bool IncludesIndirectTypesLists)
        {
            return this.m_onlineDA.GetPortSupportsIndirectSelections(nPortValue, indirectParameter, out IncludesIndirectTypesLists);
        }

        public override int GetPortValue(out int InitializePortValue)
        {
            return this.m_onlineDA.GetPortValue(out InitializePortValue);
        }

        public override int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev)
        {
            return this.m_onlineDA.GetProductRev(nPortValue, out nMajorRev, out nMinorRev, out strProductRev);
        }

        public override int GetProductSeries(int nPortValue, out int nSeries)
        {
            return this.m_onlineDA.GetProductSeries(nPortValue, out nSeries);
        }

        public override int PortIsDualPort(int nPortValue, out bool bDualPort)
        {
            return this.m_onlineDA.PortIsDualPort(nPortValue, out bDualPort);
        }

        public override int GetProtocol(out ProtocolFlags eProtocol)
        {
            return this.m_offlineDA.GetProtocol(out eProtocol);
        }

        /// <summary>
        /// The per-port reference and feedback queries are not supported through this wrapper; only
        /// the portless overloads below forward to the online object.
        /// </summary>
        protected override int GetReferenceOrFeedBackInfo(int nPortValue, out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo)
        {
            throw new NotSupportedException();
        }

        public override int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo)
        {
            return this.m_onlineDA.GetReferenceOrFeedBackInfo(out structRefenceFeedBackInfo);
        }

        public override int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo, bool bForceRefreshRefFdbkInfo)
        {
            return this.m_onlineDA.GetReferenceOrFeedBackInfo(out structRefenceFeedBackInfo, bForceRefreshRefFdbkInfo);
        }

        public override int GetReference(int nPortValue, out int nReference)
        {
            return this.m_onlineDA.GetReference(nPortValue, out nReference);
        }

        protected override int GetSIReferenceOrFeedBackInfo(int nPortValue, out StructSIReferenceOrFeedBackInfo structSIRefenceFeedBackInfo)
        {
            throw new NotSupportedException();
        }

        public override int ShowParameterPropertiesWindow(ParameterID parameterID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Online state is reported by the offline object, not by probing the device.
        /// </summary>
        public override int IsDeviceOnline(out bool bDeviceIsOnline)
        {
            return this.m_offlineDA.IsDeviceOnline(out bDeviceIsOnline);
        }

        public override int IsMultiDriveMode(out bool bMultiDriveMode)
        {
            return this.m_offlineDA.IsMultiDriveMode(out bMultiDriveMode);
        }

        /// <summary>
        /// Collects the pending messages for a port from the offline object's port information; any
        /// exception, including a missing port, returns -1 with messages left null.
        /// </summary>
        public int GetMessagesToWrite(int nPortNumber, bool isVirtual, out List<DpiMsg> messages)
        {
            messages = null;
            try
            {
                return this.m_offlineDA.GetPortInfo(nPortNumber).GetAdcData(isVirtual, out messages);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public override int ReadDisabledText(ParameterID parameterID, out string strParameterEngineerValue)
        {
            return this.m_onlineDA.ReadDisabledText(parameterID, out strParameterEngineerValue);
        }

        public override int ReadZeroText(ParameterID parameterID, out string strParameterEngineerValue)
        {
            return this.m_onlineDA.ReadZeroText(parameterID, out strParameterEngineerValue);
        }

        /// <summary>
        /// Read-only mode follows the offline object.
        /// </summary>
        public override bool ReadOnlyMode
        {
            get
            {
                return this.m_offlineDA.ReadOnlyMode;
            }
        }

        private int ReadBits(string strParameterEngineerValue, eRADrvDataType theDefinedType, out int nParameterValue)
        {
            int bitMask = 1;
            nParameterValue = 0;
            int length = 0;
            if ((theDefinedType == eRADrvDataType._DATATYPE_BOOL_8) || (theDefinedType == eRADrvDataType._DATATYPE_BOOL_8_ENUM))
            {
                length = 8;
            }
            else if ((theDefinedType == eRADrvDataType._DATATYPE_BOOL_16) || (theDefinedType == eRADrvDataType._DATATYPE_BOOL_16_ENUM))
            {
                length = 0x10;
            }
            else if ((theDefinedType == eRADrvDataType._DATATYPE_BOOL_32) || (theDefinedType == eRADrvDataType._DATATYPE_BOOL_32_ENUM))
            {
                length = 0x20;
            }
            strParameterEngineerValue = strParameterEngineerValue.Replace(" ", "");
            if (strParameterEngineerValue.Length != length)
            {
                return -1;
            }
            char[] chArray = strParameterEngineerValue.ToCharArray();
            while (length-- > 0)
            {
                if (chArray[length] == '1')
                {
                    nParameterValue |= bitMask;
                }
                else if (chArray[length] != '0')
                {
                    return -1;
                }
                bitMask = bitMask << 1;
            }
            return 0;
        }

        public override int ResetDevice(int nPortValue)
        {
            return this.m_onlineDA.ResetDevice(nPortValue);
        }

        /// <summary>
        /// Both SendGeneric overloads pass straight to the online object; GetFullInfo uses the same
        /// path for its scaling requests.
        /// </summary>
        public override int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {
            return this.m_onlineDA.SendGeneric(nPortValue, bPortIsVirtual, nService, nClass, nInstance, nAttribute, ref DataArray, ref nDataSize);
        }

        public override int SendGeneric(int nPortValue, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {
            return this.m_onlineDA.SendGeneric(nPortValue, nService, nClass, nInstance, nAttribute, ref DataArray, ref nDataSize);
        }

        public override int SetControlState(int nApplicationTimeOutValue)
        {
            return this.m_onlineDA.SetControlState(nApplicationTimeOutValue);
        }

        public override int SetDeviceUserText(int nPortValue, string strDeviceUserText)
        {
            return this.m_offlineDA.SetDeviceUserText(nPortValue, strDeviceUserText);
        }

        /// <summary>
        /// Logic commands and references go to the live device only.
        /// </summary>
        public override int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue)
        {
            return this.m_onlineDA.SetLogicCommandAndReference(nLogicCommandValue, nReferenceValue);
        }

        /// <summary>
        /// Sends each message in order through the online object and returns the distinct messages
        /// whose send returned non-zero, in first-failure order. A null message list throws.
        /// </summary>
        public List<DpiMsg> TryWriteMessages(List<DpiMsg> messages, CancelToken cancelToken, WriteCallback nextWriteCallback)
        {
            Dictionary<DpiMsg, int> dictionary = new Dictionary<DpiMsg, int>();
            int ignored;
            List<DpiMsg> failedMessages = new List<DpiMsg>();
            // A null progress callback is replaced by a no-op so the loop can call it
            // unconditionally.
            if (nextWriteCallback == null)
            {
                nextWriteCallback = delegate {
                    return;
                };
            }
            for (int i = 0; i < messages.Count; i++)
            {
                // Cancellation is checked before each message; messages skipped this way are
                // neither sent nor included in the returned list.
                if (cancelToken.IsCancelled)
                {
                    break;
                }
                DpiMsg msg = messages[i];
                // The buffer is passed by ref, so a reply written back by SendGeneric replaces
                // only this local reference and msg.Data keeps its original array.
                byte[] dataArray = msg.Data;
                int nDataSize = dataArray.Length;
                // Progress is reported before each send as the fraction already done; with 4
                // messages the callback sees 0, 0.25, 0.5 and 0.75, never 1.
                nextWriteCallback(((double) i) / ((double) messages.Count), msg);

                // A message service of 99 is sent as service 1 and every other service as 0.
                int sendResult = this.OnlineDA.SendGeneric(
                    (int)msg.PortNumber,
                    msg.VirtualPort,
                    (msg.Service == 99) ? 1 : 0,
                    (int)msg.Class,
                    (int)msg.Instance,
                    (int)msg.Attribute,
                    ref dataArray,
                    ref nDataSize);
                // The dictionary serves only as a seen-set, so a message that fails more than once
                // in the list appears once in the result, under DpiMsg's own equality.
                if ((sendResult != 0) && !dictionary.TryGetValue(msg, out ignored))
                {
                    failedMessages.Add(msg);
                    dictionary.Add(msg, 0);
                }
            }

            return failedMessages;
        }

        /// <summary>
        /// Direct access to the wrapped offline object; calls made through it bypass the routing of
        /// this wrapper.
        /// </summary>
        public DeviceAccessDT OfflineDA
        {
            [System.Diagnostics.DebuggerStepThrough]
            get{ return this.m_offlineDA; }
        }

        /// <summary>
        /// Direct access to the wrapped online object, used by TryWriteMessages.
        /// </summary>
        public DeviceAccessDT OnlineDA
        {
            [System.Diagnostics.DebuggerStepThrough]
            get{ return this.m_onlineDA; }
        }

        /// <summary>
        /// Maps a parameter to its merged description and doubles as the lock for GetFullInfo and
        /// ClearOnlineCache; Clone shares this same dictionary with the copy.
        /// </summary>
        private Dictionary<ParameterID, ParamData> m_onlineScaleCache = new Dictionary<ParameterID, ParamData>();
    }
}
