/*
 * Adapts the ZenmeTro.DeviceAccess contract to COMWrapperDT port objects: each override looks up a
 * port wrapper by port value, forwards the call, and turns the outcome into the base type's
 * integer status convention. Every method returns -1 once the instance is disposed or when no
 * wrapper exists for the port. Reset, fault clearing and SetDeviceUserText also return -1 in
 * ReadOnlyMode. Exceptions from the wrappers are caught, never rethrown; their messages are
 * appended to the shared m_strLastError text, and most methods then return -2.
 * GetFullParameterDescription calls GetDescriptorAttributes first and only then asks the port for
 * the full online description.
 */
using System;
using ZenmeTro;
using System.Runtime.CompilerServices;
using PelreVo;

namespace PelreVo
{
    public sealed partial class DeviceAccessDT : ZenmeTro.DeviceAccess
    {

        // Public Methods 

        public override int GetDescriptorAttributes(int nPortValue, int nParameterNumber, out ZenmeTro.structParameterDescriptorAttributes DescriptorAttributes)
        {
            // Holds the status of the most recent wrapper call that completed. The method returns
            // it, so the result reflects only the last query that did not throw, normally the
            // decimal-digits read at the end, not a combination of all the queries.
            int nStatus = -1;
            int res = -1;
            // The out parameter is assigned before any early return, as C# requires. On the
            // disposed path the caller receives this fresh instance together with -1.
            DescriptorAttributes = new ZenmeTro.structParameterDescriptorAttributes();
            if (IsDisposed)
                return -1;
            // These two flags are set false here and are not queried from the device on any path
            // of this method.
            DescriptorAttributes.bParameterExtendedDescriptorType = false;
            DescriptorAttributes.bParameterAlwaysLoadType = false;
            // A null port means the port value has no parameter wrapper. Control then falls
            // through to the final return of -1 without writing to m_strLastError.
            COMWrapperDT.DeviceParameter Port = GetPort(nPortValue);
            if (Port is null == false)
            {
                // An invalid parameter number is not treated as an error. Every attribute is
                // reported false, the type unknown and the decimal digits zero, and 0 is returned,
                // so GetFullParameterDescription goes on to its own reserved-parameter branch.
                bool bFlags = Port.IsValidParameter(nParameterNumber);
                if (bFlags == false)
                {
                    DescriptorAttributes.nParameterDataType = ZenmeTro.eRADrvDataType._DATATYPE_UNKNOWN;
                    DescriptorAttributes.bParameterEnhancedBitEnumType = false;
                    DescriptorAttributes.bParameterEnhancedEnumType = false;
                    DescriptorAttributes.bParameterEnumTextType = false;
                    DescriptorAttributes.bParameterFormulaLinksType = false;
                    DescriptorAttributes.bParameterHiddenType = false;
                    DescriptorAttributes.bParameterIndexedType = false;
                    DescriptorAttributes.bParameterLinkSinkType = false;
                    DescriptorAttributes.bParameterLinkSourceType = false;
                    DescriptorAttributes.bParameterNVSRecallableType = false;
                    DescriptorAttributes.bParameterOfflineEditType = false;
                    DescriptorAttributes.bParameterSignedType = false;
                    DescriptorAttributes.bParameterWritableEnumsType = false;
                    DescriptorAttributes.bParameterWritableInRunType = false;
                    DescriptorAttributes.bParameterWritableType = false;
                    DescriptorAttributes.nParameterDecimalDigits = 0;
                    return 0;
                }

                // Each attribute is read in its own try block. A throw on one attribute only logs
                // and leaves that field at its earlier value, and the remaining attributes are
                // still queried.
                try
                {
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 9, out res);
                    // Flag 9 is read with the opposite sense to all the other flags here: a result
                    // of 0 sets bParameterSignedType true, and any nonzero result sets it false.
                    DescriptorAttributes.bParameterSignedType = res == 0 ? true : false;
                }

                catch (Exception exc)
                {
                    // Errors accumulate instead of replacing one another. A newline separator is
                    // added only when m_strLastError already holds text, then the exception
                    // message, then a newline and the formatted in-function label naming the
                    // attribute.
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For Signed");
                }


                try
                {
                    // From here on each flag maps 0 to false and any nonzero value to true; for
                    // example, a result of 2 sets the field true.
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 17, out res);
                    DescriptorAttributes.bParameterHiddenType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_HIDDEN");
                }


                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 23, out res);
                    DescriptorAttributes.bParameterEnhancedBitEnumType = (res == 0 ? false : true);
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_ENHANCED_BIT_ENUM");
                }


                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 24, out res);
                    DescriptorAttributes.bParameterEnhancedEnumType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_ENHANCED_ENUM");
                }


                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 11, out res);
                    DescriptorAttributes.bParameterEnumTextType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_ENUMERATED");
                }


                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 21, out res);
                    DescriptorAttributes.bParameterFormulaLinksType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_FORMULA_LINKS");
                }


                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 16, out res);
                    DescriptorAttributes.bParameterIndexedType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_HIDDEN");
                }


                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 5, out res);
                    DescriptorAttributes.bParameterLinkSinkType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_SINK_PARAMETER");
                }


                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 6, out res);
                    DescriptorAttributes.bParameterLinkSourceType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_SOURCE_PARAMETER");
                }


                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 10, out res);
                    DescriptorAttributes.bParameterNVSRecallableType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_NON_VOLATILE");
                }
                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 22, out res);
                    DescriptorAttributes.bParameterWritableEnumsType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_WRITABLE_ENUM");
                }
                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 8, out res);
                    DescriptorAttributes.bParameterWritableInRunType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_RUN_EDIT");
                }
                try
                {
                    res = 0;
                    nStatus = Port.GetAttributeFlagValue(nParameterNumber, 14, out res);
                    DescriptorAttributes.bParameterWritableType = res == 0 ? false : true;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_FLAG_WRITE");
                }
                // The raw data-type code is cast to the enum only when it lies in 1..17. For
                // example, 5 becomes (eRADrvDataType)5, while 0, 18 or a negative code becomes
                // default(eRADrvDataType), the enum's zero value.
                try
                {
                    res = 0;
                    nStatus = Port.GetDataType(nParameterNumber, out res);
                    if (res >= 1 && res <= 17)
                        DescriptorAttributes.nParameterDataType = (ZenmeTro.eRADrvDataType)res;
                    else
                        DescriptorAttributes.nParameterDataType = default(ZenmeTro.eRADrvDataType);
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For eRADrvDataType");
                }
                try
                {
                    res = 0;
                    // Decimal digits are written straight into the struct field through the out
                    // argument, so res is not used for this query. As the last call, its status is
                    // what the method returns when it completes.
                    nStatus = Port.Get32bitAttribute(nParameterNumber, 2, out DescriptorAttributes.nParameterDecimalDigits);
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For _PARAMETER_ATTRIBUTE_PRECISION");
                }

                // A nonzero status from an earlier flag query is overwritten by later ones, so
                // callers see only the final call's status.
                return nStatus;
            }

            // Reached only when no parameter wrapper exists for nPortValue.
            return -1;
        }

        public override int ResetDevice(int nPortValue)
        {
            // The disposed and read-only checks come before the wrapper lookup, so in ReadOnlyMode
            // the device is never contacted. Only the read-only resource text is logged before -1
            // is returned.
            if (IsDisposed)
                return -1;
            if (ReadOnlyMode)
            {
                if (m_strLastError.Length > 0)
                    m_strLastError += Environment.NewLine;
                m_strLastError += My.Resources.PelreVoResource.read_only;
                return -1;
            }

            int nStatus;
            // Fault and alarm operations use a separate wrapper from the GetPort parameter
            // wrapper. A null result means the port has none, and the method returns -1 without
            // logging.
            COMWrapperDT.DeviceFaultAlarmWarningAccess AccessTarget = GetPortFaultAlarmWarningAccess(nPortValue);
            if (AccessTarget is null == false)
            {
                try
                {
                    nStatus = AccessTarget.ResetDevice();
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    // Unlike GetDescriptorAttributes, the function label is appended directly
                    // after the exception message, with no newline between them.
                    m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::ResetDevice()");
                    // -2 tells a thrown exception apart from the -1 used for disposed, read-only
                    // or missing-port cases. Otherwise the wrapper's own status is returned
                    // unchanged.
                    nStatus = -2;
                }
            }

            else
                return -1;
            return nStatus;
        }

        public override int ClearDeviceFaultOrEvent(int nPortValue)
        {
            // Follows the same order as ResetDevice: disposal first, then the read-only refusal
            // with a logged message, then the fault-access wrapper lookup.
            if (IsDisposed)
                return -1;
            if (ReadOnlyMode)
            {
                if (m_strLastError.Length > 0)
                    m_strLastError += Environment.NewLine;
                m_strLastError += My.Resources.PelreVoResource.read_only;
                return -1;
            }

            int nStatus;
            COMWrapperDT.DeviceFaultAlarmWarningAccess AccessTarget = GetPortFaultAlarmWarningAccess(nPortValue);
            if (AccessTarget is null == false)
            {
                try
                {
                    // The wrapper's status is passed back unchanged. Only an exception turns the
                    // result into -2.
                    nStatus = AccessTarget.ClearDeviceFaultOrEvent();
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::ClearDeviceFaultOrEvent()");
                    nStatus = -2;
                }
            }

            else
                return -1;
            return nStatus;
        }

        public override int ClearDeviceFaultOrEventQueue(int nPortValue)
        {
            // Same guard order as the other fault operations, so the queue is never touched when
            // disposed or in ReadOnlyMode.
            if (IsDisposed)
                return -1;
            if (ReadOnlyMode)
            {
                if (m_strLastError.Length > 0)
                    m_strLastError += Environment.NewLine;
                m_strLastError += My.Resources.PelreVoResource.read_only;
                return -1;
            }

            int nStatus;
            COMWrapperDT.DeviceFaultAlarmWarningAccess AccessTarget = GetPortFaultAlarmWarningAccess(nPortValue);
            if (AccessTarget is null == false)
            {
                try
                {
                    // Like ClearDeviceFaultOrEvent, this returns the wrapper's status as is, or -2
                    // if the call throws.
                    nStatus = AccessTarget.ClearDeviceFaultOrEventQueue();
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "ClearDeviceFaultOrEventQueue()");
                    nStatus = -2;
                }
            }

            else
                return -1;
            return nStatus;
        }

        public override int GetDeviceUserText(int nPortValue, out string strDeviceUserText)
        {
            // Assigned null up front so every early return meets the out contract. Callers get
            // null with -1 when the instance is disposed or the port is missing.
            strDeviceUserText = null;
            if (IsDisposed)
                return -1;

            int nStatus;
            // Reading the user text is allowed in ReadOnlyMode; only disposal blocks it. It goes
            // through the parameter wrapper, not the fault-access wrapper.
            COMWrapperDT.DeviceParameter AccessTarget = GetPort(nPortValue);
            if (AccessTarget is null == false)
            {
                try
                {
                    nStatus = AccessTarget.GetDeviceUserText(out strDeviceUserText);
                    // On success the wrapper's status and text are returned from inside the try.
                    // The trailing return is reached only after an exception, with status -2.
                    return nStatus;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "GetDeviceUserText()");
                    nStatus = -2;
                }
            }

            else
                return -1;
            return nStatus;
        }

        public override int SetDeviceUserText(int nPortValue, string strDeviceUserText)
        {
            if (IsDisposed)
                return -1;
            // Writing the user text is refused in ReadOnlyMode, unlike GetDeviceUserText, and the
            // refusal is logged to m_strLastError.
            if (ReadOnlyMode)
            {
                if (m_strLastError.Length > 0)
                    m_strLastError += Environment.NewLine;
                m_strLastError += My.Resources.PelreVoResource.read_only;
                return -1;
            }

            int nStatus;
            COMWrapperDT.DeviceParameter AccessTarget = GetPort(nPortValue);
            if (AccessTarget is null == false)
            {
                try
                {
                    // The text is forwarded as given, with no length or null check in this method.
                    nStatus = AccessTarget.SetDeviceUserText(strDeviceUserText);
                    return nStatus;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::SetDeviceUserText()");
                    nStatus = -2;
                }
            }

            else
                return -1;
            return nStatus;
        }

        public override int GetEnumText(int nPortValue, int nParameterNumber, int nEnumValue, out string strEnumText)
        {
            // The out text starts as null so the disposed and missing-port returns of -1 leave it
            // assigned.
            strEnumText = null;
            if (IsDisposed)
                return -1;

            int nStatus;
            COMWrapperDT.DeviceParameter AccessTarget = GetPort(nPortValue);
            if (AccessTarget is null == false)
            {
                try
                {
                    // The wrapper resolves the display text for one enumeration value of the
                    // parameter. Its status is returned directly from inside the try.
                    nStatus = AccessTarget.GetEnumText(nParameterNumber, nEnumValue, out strEnumText);
                    return nStatus;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetEnumText()");
                    nStatus = -2;
                }
            }

            else
                return -1;
            return nStatus;
        }

        public override int GetEnumText(ParameterID parameterID, int nEnumValue, out string strEnumText)
        {
            strEnumText = null;
            if (IsDisposed)
                return -1;

            int nStatus;
            // The port comes from parameterID.Port. Unlike the overload that takes a port and a
            // number, this one also forwards parameterID.Type to the wrapper.
            COMWrapperDT.DeviceParameter AccessTarget = GetPort(parameterID.Port);
            if (AccessTarget is null == false)
            {
                try
                {
                    nStatus = AccessTarget.GetEnumText(parameterID.Number, parameterID.Type, nEnumValue, out strEnumText);
                    return nStatus;
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetEnumText()");
                    nStatus = -2;
                }
            }

            else
                return -1;
            return nStatus;
        }

        public override int GetFullParameterDescription(int nPortValue, int nParameterNumber, out ZenmeTro.structFullParameterInfo structFullParameter)
        {
            // The result starts as a fresh instance so every early return, including the disposed
            // case, leaves the out parameter assigned.
            structFullParameter = new ZenmeTro.structFullParameterInfo();
            if (IsDisposed)
                return -1;

            int nStatus;
            ZenmeTro.structParameterDescriptorAttributes p_tDescriptorAttributes;
            // Descriptor attributes are read first, and that call does its own port lookup. Any
            // nonzero status stops here with Exists_Valid false and that status returned: disposal
            // or a missing port gives -1, or a nonzero status from the last attribute query.
            nStatus = GetDescriptorAttributes(nPortValue, nParameterNumber, out p_tDescriptorAttributes);
            if (nStatus != 0)
            {
                structFullParameter.Exists_Valid = false;
                return nStatus;
            }

            structFullParameter.descriptorAttributes = p_tDescriptorAttributes;
            // Extended attributes are not read from the device. A new instance is built, and each
            // field set below is false or zero.
            structFullParameter.extendedDescriptorAttributes = new ZenmeTro.ExtendedDescriptorAttributes();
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

            // The port is looked up a second time. If it is null here, the method ends at the
            // bottom with Exists_Valid false and -1.
            COMWrapperDT.DeviceParameter Port = GetPort(nPortValue);
            if (Port is null == false)
            {
                uint p_nValue = default;
                int p_nLink = 0;
                string p_strName = "";
                string p_strUnit = "";
                uint p_nDefaultValue = default;
                uint p_nMinValue = default;
                uint p_nMaxValue = default;
                int p_nPrevParamNumber = 0;
                int p_nNextParamNumber = 0;
                float p_nDivisor = default;
                float p_nMultiplier = default;
                float p_nBase = default;
                float p_nOffset = default;
                int p_nParamType = -1;
                int res = -1;
                // GetDescriptorAttributes returned 0 for an invalid number, so this branch fills a
                // placeholder. The name is "Reserved" padded with spaces and the unit is four
                // spaces. Base, divisor and multiplier are 1 and all values 0. It returns 0 with
                // Exists_Valid false, so callers must check Exists_Valid, not the status, to tell
                // a reserved slot from a real parameter.
                if (Port.IsValidParameter(nParameterNumber) == false)
                {
                    structFullParameter.strName = "Reserved        ";
                    structFullParameter.strUnit = "    ";
                    structFullParameter.enumTypeParameter = ZenmeTro.eRADrvDataType._DATATYPE_UNKNOWN;
                    structFullParameter.nBase = 1;
                    structFullParameter.nDefaultValue = 0;
                    structFullParameter.nDivisor = 1;
                    structFullParameter.nLinkValue = 0;
                    structFullParameter.nMaxValue = 0;
                    structFullParameter.nMinValue = 0;
                    structFullParameter.nMultiplier = 1;
                    structFullParameter.nOffset = 0;
                    structFullParameter.nValue = 0;
                    structFullParameter.Exists_Valid = false;
                    return 0;
                }

                try
                {
                    // res keeps the wrapper's status, and Exists_Valid is later derived from it.
                    // The out values are copied below whether or not that status is 0.
                    res = Port.GetFullParameterDescriptionOnline(nParameterNumber, out p_nValue, out p_nDefaultValue, out p_nLink, out p_strName, out p_strUnit, out p_nMinValue, out p_nMaxValue, out p_nPrevParamNumber, out p_nNextParamNumber, out p_nMultiplier, out p_nDivisor, out p_nBase, out p_nOffset, out p_nParamType);
                }

                catch (Exception exc)
                {
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += exc.Message;
                    m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetFullParameterDescription()");
                    structFullParameter.Exists_Valid = false;
                    // An exception ends the call with -2 and Exists_Valid false. The descriptor
                    // and extended attributes already stored in the result stay in place.
                    return -2;
                }

                // In an unchecked context the unsigned values are reinterpreted as int. For
                // example, a raw 0xFFFFFFFF becomes -1 and 0x80000000 becomes int.MinValue, so
                // values stored as raw bits come out signed.
                structFullParameter.nValue = (int)p_nValue;
                structFullParameter.nDefaultValue = (int)p_nDefaultValue;
                structFullParameter.nLinkValue = p_nLink;
                structFullParameter.strName = p_strName;
                structFullParameter.strUnit = p_strUnit;
                structFullParameter.nMinValue = (int)p_nMinValue;
                structFullParameter.nMaxValue = (int)p_nMaxValue;
                // Previous and next parameter numbers are narrowed to short, and values above
                // 32767 wrap. For example, 70000 becomes 4464, and 40000 becomes -25536.
                structFullParameter.nPreviousParameterNumber = (short)p_nPrevParamNumber;
                structFullParameter.nNextParameterNumber = (short)p_nNextParamNumber;
                // The scaling factors arrive as float and are truncated toward zero when cast to
                // short. For example, a divisor of 2.5 becomes 2 and 0.5 becomes 0.
                structFullParameter.nMultiplier = (short)p_nMultiplier;
                structFullParameter.nDivisor = (short)p_nDivisor;
                structFullParameter.nBase = (short)p_nBase;
                structFullParameter.nOffset = (short)p_nOffset;

                // nVersion is set only on this path; reserved, failed and missing-port results
                // never receive it.
                structFullParameter.nVersion = 1;
                // Uses the same 1..17 range rule as GetDescriptorAttributes, so an out-of-range
                // code such as 0 or 18 becomes the enum's zero value.
                if (p_nParamType >= 1 && p_nParamType <= 17)
                    structFullParameter.enumTypeParameter = (ZenmeTro.eRADrvDataType)p_nParamType;
                else
                    structFullParameter.enumTypeParameter = default(ZenmeTro.eRADrvDataType);

                // The fields above are filled even when res is nonzero. Exists_Valid records
                // whether the read succeeded, and res is returned unchanged.
                structFullParameter.Exists_Valid = res == 0;
                return res;
            }

            // Reached only when GetDescriptorAttributes returned 0 but the second GetPort call
            // returned null.
            structFullParameter.Exists_Valid = false;
            return -1;
        }
    }

}
