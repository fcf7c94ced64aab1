/*
 * Builds and tears down the per-port helper objects of a device-access object, and answers
 * parameter, language-code and existence queries through them. Initialize works from a connection
 * path and InitializeUsingSchemaNumber from an existing schema instance; both resolve a host
 * schema instance first. They then add an entry for port 0, and for each further port with a
 * positive schema instance, to five parallel lists and to a port-to-schema dictionary. The
 * GetPort-style lookups find a port's object by scanning for its PortNumber. Query methods check
 * IsDisposed, fetch the port's objects, call into them, and report failures as negative return
 * codes while appending the exception text to m_strLastError. Uninitialize drops the collections,
 * and Dispose disposes the schema creator, every collected entry, the database manager and the
 * control state before handing over to the base class.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using ZenmeTro;
using COMWrapperDT;


namespace PelreVo
{
    #region DeviceAccessDT
    public sealed partial class DeviceAccessDT : DeviceAccess
    {
        #region GetNonValueOnlineParameterInfo

        /// <summary>
        /// Fills a full description of one parameter from the port's DeviceParameter: value,
        /// limits, scaling, name, unit, and descriptor and extended attributes. Returns -1 when
        /// disposed or when the port has no DeviceParameter, and 0 with a "Reserved" placeholder
        /// when the number/type is not valid on that port. Returns -2 when the value call throws,
        /// -1 when an attribute call throws, and otherwise the DeviceParameter's own return code.
        /// Exists_Valid ends up true only on the path that returns 0 after all calls have
        /// succeeded.
        /// </summary>
        public override int GetNonValueOnlineParameterInfo(ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            // The out struct is reset first, so every early return, the disposed one included,
            // hands back a default-constructed description.
            structFullParameter = new structFullParameterInfo();
            // A disposed object answers -1 before any port lookup, because Dispose has already
            // disposed the listed entries.
            if (IsDisposed) return -1;

            // Both attribute structs are filled locally and copied into the result at the end; the
            // extended one stays default-constructed when the port skips virtual attributes.
            structParameterDescriptorAttributes structAttribute = new structParameterDescriptorAttributes();
            ExtendedDescriptorAttributes structExtendedAttribute = new ExtendedDescriptorAttributes();

            // Lookups go by PortNumber rather than list index, because ports without a schema
            // instance are absent from the lists (see Initialize).
            DeviceParameter _DeviceParam = GetPort(parameterID.Port);
            PortDeviceInfo _PortInfo = GetPortInfo(parameterID.Port);

            if (_DeviceParam != null)
            {
                // These locals receive the out values of the DeviceParameter call; their zero
                // starting values are only placeholders until that call returns normally.
                uint uDefaultValue = 0, uValue = 0, uMinValue = 0, uMaxValue = 0;
                int nLinkValue = 0;
                string strName = "", strUnit = "";
                int nPreviousParameterNumber = 0, nNextParameterNumber = 0;
                float nMultiplier = 0, nDivisor = 0, nBase = 0, nOffset = 0;

                // Placeholder path: a number/type pair the port does not recognise gets a fixed
                // "Reserved" entry. It has a 32-bit unsigned type, unit scaling (multiplier,
                // divisor and base of 1) and every attribute flag false. The method returns 0
                // here, so the caller sees success and must read Exists_Valid = false to know the
                // entry is not real.
                if (!_DeviceParam.IsValidParameter(parameterID.Number, parameterID.Type))
                {
                    // The name and unit are space-padded to fixed widths of 16 and 4 characters.
                    // nVersion is not set on this path and stays at its default.
                    structFullParameter.strName = "Reserved        ";
                    structFullParameter.strUnit = "    ";
                    structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_UINT_32;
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
                    structFullParameter.descriptorAttributes.nParameterDataType = eRADrvDataType._DATATYPE_UINT_32;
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
                // Holds the DeviceParameter's return code. It is tested only after the descriptor
                // attributes have been read below.
                int nRetVal = -1;
                try
                {
                    // A single call returns the current value, default, link value, name, unit,
                    // min/max, the previous and next parameter numbers, and the scaling terms
                    // (multiplier, divisor, base, offset).
                    nRetVal = _DeviceParam.GetNonValueOnlineParameterInfo(parameterID.Number, parameterID.Type,
                         out uValue,out uDefaultValue, out nLinkValue,
                         out strName, out strUnit, out uMinValue, out uMaxValue,
                         out nPreviousParameterNumber, out nNextParameterNumber, out nMultiplier,
                         out nDivisor, out nBase, out nOffset);
                }
                catch (Exception excpt)
                {
                    // Errors accumulate in m_strLastError. A newline is inserted only when earlier
                    // text exists, then the exception message is appended, followed directly by
                    // the resource-formatted location text.
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += excpt.Message;
                    m_strLastError += string.Format(My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetFullParameterDescription()");

                    // Any exception from the value call ends the method with -2, before any
                    // attribute call is made.
                    structFullParameter.Exists_Valid = false;
                    return -2;
                }
   
                // Unsigned values are reinterpreted as int by an unchecked cast in the default
                // context. For example, a uMaxValue of 4294967295 becomes -1, and 2147483648
                // becomes -2147483648.
                structFullParameter.nValue = (int) uValue;
                structFullParameter.nDefaultValue = (int) uDefaultValue;
                structFullParameter.nLinkValue = nLinkValue;
                structFullParameter.strName = strName;
                structFullParameter.strUnit = strUnit;
                structFullParameter.nMinValue = (int) uMinValue;
                structFullParameter.nMaxValue = (int) uMaxValue;
                // The neighbour numbers and float scaling terms are narrowed to short.
                // Float-to-short casts drop the fraction toward zero, so a divisor of 10.0 stays
                // 10, 2.5 becomes 2 and -0.5 becomes 0.
                structFullParameter.nPreviousParameterNumber = (short) nPreviousParameterNumber;
                structFullParameter.nNextParameterNumber = (short ) nNextParameterNumber;
                structFullParameter.nMultiplier = (short) nMultiplier;
                structFullParameter.nDivisor = (short) nDivisor;
                structFullParameter.nBase = (short) nBase;
                structFullParameter.nOffset = (short) nOffset;
                // Set to 1 on every description filled by this path.
                structFullParameter.nVersion = 1;
                
                int nDBMgrDataType = -1;
                try
                {
                    bool bSigned, bLinkSink, bLinkSource, bWritable, bWritableInRun, 
                        bHidden, bEnumText, bNVSRecallable, bIndexed, bExtendedDescriptor, bFormulaLinks, 
                        bOfflineEdit, bAlwaysLoad, bWritableEnums, bEnhancedIsBitEnum,
                        bEnhancedIsEnum;
                    int nDecimalDigits;
                    // The descriptor attributes are read even when the value call returned a
                    // nonzero code, because that code is tested only afterwards. If this call
                    // throws, the catch below reports -1 in place of that code.
                    _DeviceParam.GetDescriptorAttributes(parameterID.Number, parameterID.Type,
                        out nDBMgrDataType, out bSigned, out bHidden, out bLinkSink, out bNVSRecallable, out bEnumText,
                        out bWritable, out bWritableInRun, out bIndexed, out nDecimalDigits,
                        out bOfflineEdit, out bFormulaLinks, out bWritableEnums, out bLinkSource,
                        out bEnhancedIsBitEnum, out bEnhancedIsEnum, out bExtendedDescriptor, out bAlwaysLoad);

                    // A nonzero code from the value call is returned unchanged with Exists_Valid
                    // false. The value fields set above stay in the result, while
                    // descriptorAttributes is left unfilled.
                    if (nRetVal != 0)
                    {
                        structFullParameter.Exists_Valid = false;
                        return nRetVal;
                    }

                    structAttribute.bParameterAlwaysLoadType = bAlwaysLoad;
                    structAttribute.bParameterEnhancedBitEnumType = bEnhancedIsBitEnum;
                    structAttribute.bParameterEnhancedEnumType = bEnhancedIsEnum;
                    structAttribute.bParameterEnumTextType = bEnumText;
                    structAttribute.bParameterExtendedDescriptorType = bExtendedDescriptor;
                    structAttribute.bParameterFormulaLinksType = bFormulaLinks;
                    structAttribute.bParameterHiddenType = bHidden;
                    structAttribute.bParameterIndexedType = bIndexed;
                    structAttribute.bParameterLinkSinkType = bLinkSink;
                    structAttribute.bParameterLinkSourceType = bLinkSource;
                    structAttribute.bParameterNVSRecallableType = bNVSRecallable;
                    structAttribute.bParameterOfflineEditType = bOfflineEdit;
                    structAttribute.bParameterSignedType = bSigned;
                    structAttribute.bParameterWritableEnumsType = bWritableEnums;
                    structAttribute.bParameterWritableInRunType = bWritableInRun;
                    structAttribute.bParameterWritableType = bWritable;
                    // The database manager's raw type code is mapped through GetDataType.
                    structAttribute.nParameterDataType = GetDataType(nDBMgrDataType);
                    structAttribute.nParameterDecimalDigits = nDecimalDigits;

                    structFullParameter.descriptorAttributes = structAttribute;
                    // enumTypeParameter holds the same data type as
                    // descriptorAttributes.nParameterDataType.
                    structFullParameter.enumTypeParameter = structAttribute.nParameterDataType;

                    // Extended attributes are fetched only when the port's SkipVirtual is false;
                    // otherwise extendedDescriptorAttributes receives the default-constructed
                    // struct created at the top of the method.
                    if(_PortInfo.SkipVirtual == false)
                    {
                        bool bIsDigitalIndirectSelector, bIncludeDigitalInputList, bIncludeAnalogInputList, bIncludeFeedbackList,
                            bIncludeDigitalOutputList, bIncludeAnalogOutputList, bIncludeType05List, bIncludeType06List, bIncludeType07List,
                            bIncludeType08List, bIncludeType09List, bIncludeType10List, bIncludeType11List, bIncludeType12List,
                            bIncludeType13List, bIncludeType14List, bIsExtendedParameterReference, bUseRatingTable;

                        int nFloatingPointMaxDecimals;

                        bool bIsWritableReferencedParameter,bDatalinkOut,bDatalinkIn,bCommandParameter,bCurrentValueIsDefault,
                            bHideDisableSelection,bUseZeroText, bNotWritableWhileIOActive;

                        // The argument order here differs from the locals' declaration order:
                        // analog comes before digital for inputs and outputs, and
                        // HideDisableSelection comes before the datalink flags. Each out value is
                        // matched by name in the copy below, so keep the two in step when this
                        // signature changes.
                        _DeviceParam.GetExtendedDescriptorAttributes(
                            parameterID.Number,
                            parameterID.Type,
                            out bIsDigitalIndirectSelector,
                            out bIncludeAnalogInputList,
                            out bIncludeDigitalInputList,
                            out bIncludeFeedbackList,
                            out bIncludeAnalogOutputList,
                            out bIncludeDigitalOutputList,
                            out bIncludeType05List,
                            out bIncludeType06List,
                            out bIncludeType07List,
                            out bIncludeType08List,
                            out bIncludeType09List,
                            out bIncludeType10List,
                            out bIncludeType11List,
                            out bIncludeType12List,
                            out bIncludeType13List,
                            out bIncludeType14List,
                            out nFloatingPointMaxDecimals,
                            out bIsExtendedParameterReference,
                            out bUseRatingTable,
                            out bIsWritableReferencedParameter,
                            out bHideDisableSelection,
                            out bDatalinkOut,
                            out bDatalinkIn,
                            out bNotWritableWhileIOActive,
                            out bCommandParameter,
                            out bCurrentValueIsDefault,
                            out bUseZeroText);

                        if (nRetVal != 0)
                        {
                            structFullParameter.Exists_Valid = false;
                            return nRetVal;
                        }
                        
                        // This copy sets CommandParameter, CurrentValueIsDefault, DatalinkIn/Out,
                        // NotWritableWhileIOActive, HideDisableSelection and UseZeroText, which
                        // the Reserved placeholder leaves at their defaults.
                        structExtendedAttribute.CommandParameter = bCommandParameter;
                        structExtendedAttribute.CurrentValueIsDefault = bCurrentValueIsDefault;
                        structExtendedAttribute.DatalinkIn = bDatalinkIn;
                        structExtendedAttribute.DatalinkOut = bDatalinkOut;
                        structExtendedAttribute.FloatingPointMaxDecimals = nFloatingPointMaxDecimals;
                        structExtendedAttribute.IncludeAnalogInputList = bIncludeAnalogInputList;
                        structExtendedAttribute.IncludeAnalogOutputList = bIncludeAnalogOutputList;
                        structExtendedAttribute.IncludeDigitalInputList = bIncludeDigitalInputList;
                        structExtendedAttribute.IncludeDigitalOutputList = bIncludeDigitalOutputList;
                        structExtendedAttribute.IncludeFeedbackList = bIncludeFeedbackList;
                        structExtendedAttribute.IncludeType05List = bIncludeType05List;
                        structExtendedAttribute.IncludeType06List = bIncludeType06List;
                        structExtendedAttribute.IncludeType07List = bIncludeType07List;
                        structExtendedAttribute.IncludeType08List = bIncludeType08List;
                        structExtendedAttribute.IncludeType09List = bIncludeType09List;
                        structExtendedAttribute.IncludeType10List = bIncludeType10List;
                        structExtendedAttribute.IncludeType11List = bIncludeType11List;
                        structExtendedAttribute.IncludeType12List = bIncludeType12List;
                        structExtendedAttribute.IncludeType13List = bIncludeType13List;
                        structExtendedAttribute.IncludeType14List = bIncludeType14List;
                        structExtendedAttribute.IsDigitalIndirectSelector = bIsDigitalIndirectSelector;
                        structExtendedAttribute.IsExtendedParameterReference = bIsExtendedParameterReference;
                        structExtendedAttribute.IsWritableReferencedParameter = bIsWritableReferencedParameter;
                        structExtendedAttribute.NotWritableWhileIOActive = bNotWritableWhileIOActive;
                        structExtendedAttribute.HideDisableSelection = bHideDisableSelection;
                        structExtendedAttribute.UseRatingTable = bUseRatingTable;
                        structExtendedAttribute.UseZeroText = bUseZeroText;
                    }
                    // Reached only after the nonzero-code returns above, so nRetVal is 0 here and
                    // Exists_Valid becomes true.
                    structFullParameter.extendedDescriptorAttributes = structExtendedAttribute;
                    structFullParameter.Exists_Valid = (nRetVal == 0);
                    return nRetVal;
                }
                catch (Exception excpt)
                {
                    // Same accumulation as above, except that the location text goes on its own
                    // line and carries the parameter number, e.g. "...GetAttributeValue() For
                    // #42".
                    if (m_strLastError.Length > 0)
                        m_strLastError += Environment.NewLine;
                    m_strLastError += excpt.Message;
                    m_strLastError += Environment.NewLine +
                        string.Format(My.Resources.PelreVoResource.in_function,
                                        "DeviceAccessDT::GetAttributeValue() For #" 
                                        + parameterID.Number.ToString());
                    structFullParameter.Exists_Valid = false;
                    // -1 replaces whatever code the value call produced, and execution falls
                    // through to the shared exit below.
                    nRetVal = -1;
                }

                // Every path inside the try returns on its own, so only the attribute-exception
                // path reaches this point, giving Exists_Valid false and -1.
                structFullParameter.Exists_Valid = (nRetVal == 0);
                return nRetVal;
            }
            else
            {
                // A port number with no DeviceParameter entry gives -1 and an otherwise default
                // description.
                structFullParameter.Exists_Valid = false;
                return -1;
            }
        }
        #endregion //GetNonValueOnlineParameterInfo

        #region GetLanguageCode

        /// <summary>
        /// Reads the language code from port 0's PortDeviceInfo, the host-port entry that both
        /// initialization methods add before any other port. Returns -1 when disposed or when that
        /// entry is missing, -2 if the call throws (after appending the message to m_strLastError),
        /// and otherwise the PortDeviceInfo's own return code. On the early -1 paths nLanguageCode
        /// stays -1.
        /// </summary>
        public override int GetLanguageCode(out int nLanguageCode)
        {
            nLanguageCode = -1;
            if (IsDisposed) return -1;

            PortDeviceInfo _DevicePort = GetPortInfo(0);
            if (_DevicePort == null)
                return -1;

            try
            {
                return _DevicePort.GetLanguageCode(out nLanguageCode);
            }
            catch (Exception excpt)
            {
                if (m_strLastError.Length > 0)
                    m_strLastError += Environment.NewLine;
                m_strLastError += excpt.Message;
                m_strLastError += Environment.NewLine +
                    string.Format(My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetParameterNameType()");
                return -2;
            }
            
        }

        #endregion  // GetLanguageCode

        #region GetDoesParameterExists
        /// <summary>
        /// Only a disposed object yields -1. A null ID, a port outside 0..PortCount inclusive, a
        /// number of 0 or below, or a port with no DeviceParameter all return 0 with bDoesExist
        /// false, so callers must test the flag rather than the code. Otherwise the flag is the
        /// port's IsValidParameter answer for the number and type.
        /// </summary>
        public override int GetDoesParameterExists(ParameterID parameterID, out bool bDoesExist)
        {
            bDoesExist = false;
            if (IsDisposed) return -1;

            if (parameterID == null ||
                parameterID.Port < 0 ||
                parameterID.Port > PortCount ||
                parameterID.Number <= 0)
                return 0;
            
            // A port that passes the range check but has no DeviceParameter entry is caught by the
            // null test that follows.
            DeviceParameter _DevicePort = GetPort(parameterID.Port);
            if (_DevicePort == null)
                return 0;
            bDoesExist = _DevicePort.IsValidParameter(parameterID.Number, parameterID.Type);
            return 0;
        }
        #endregion  // GetDoesParameterExists

        #region AcquisitionUpdateDisposed

        /// <summary>
        /// Event handler that removes the disposed acquisition-update object from m_UpdateClasses.
        /// The sender is cast to IRAAcquisitionUpdate, so any other sender type throws
        /// InvalidCastException.
        /// </summary>
        private void AcquisitionUpdateDisposed(object sender, EventArgs e)
        {
            m_UpdateClasses.Remove((IRAAcquisitionUpdate)sender);
        }

        #endregion //AcquisitionUpdateDisposed

        #region PrivateMemberFunction

        #region Initialize
        /// <summary>
        /// Builds the port objects from a connection path. Every port collection, the dictionary
        /// and the host port are reset first, so these fields reflect only this attempt. It then
        /// creates a DriveDBManager and asks the schema creator for a host schema instance. On a
        /// positive instance it fills the lists for port 0 and the other live ports, creates the
        /// control state, stores the path and returns 0. A non-positive instance returns -1 with
        /// all collections null, although the DriveDBManager may already exist.
        /// </summary>
        private int Initialize(string strInitializeContext)
        {

            m_DeviceParamList = null;
            m_DeviceFaultAlarmWarningAccessList = null;
            m_DriveDBManager = null;
            m_PortDeviceInfoList = null;
            m_DeviceFileGroupList = null;
            m_DeviceParamPropList = null;
            m_DeviceControlState = null;
            m_Port_SchemaDict = null;
            int nSchemaInstanceNumber = -1;
            m_nHostPort = -1;
            try
            {
                // Each allocation is wrapped so that only OutOfMemoryException is caught and
                // written to the console, after which execution continues; any other exception
                // leaves the method. The same pattern repeats for every allocation below.
                m_DriveDBManager = new DriveDBManager();
            }
            catch (OutOfMemoryException excpt)
            {
                System.Console.WriteLine("In DeviceAccess class" + excpt);
            }

            // IsAHarmonyPath is evaluated as an argument before the call, and on its final true
            // return it also sets m_nInitializePortValue to 0.
            nSchemaInstanceNumber = 
                m_SchemaCreator.CreateHostSchemaInstance(strInitializeContext, IsAHarmonyPath(strInitializeContext));
            // Host instance numbers above 0 mean success; 0 and negative numbers mean the host
            // schema was not created, and the method ends with -1.
            if (nSchemaInstanceNumber > 0) //Host.
            {
                
                try
                {
                    m_DeviceParamList = new ArrayList();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_DeviceFaultAlarmWarningAccessList = new ArrayList();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_PortDeviceInfoList = new ArrayList();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }
                
                try
                {
                    m_DeviceFileGroupList = new List<DeviceFileGroup>();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }
                
                try
                {
                    m_DeviceParamPropList = new List<DeviceParamProp>();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_Port_SchemaDict = new Dictionary<int, int>();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    // Port 0 gets its entries in a fixed order: fault/alarm/warning access, then
                    // PortDeviceInfo, then the three objects that take the last PortDeviceInfo in
                    // the list, then the dictionary entry. Adding PortDeviceInfo before those
                    // three is what makes Count - 1 point at this port's info.
                    m_DeviceFaultAlarmWarningAccessList.Add(new DeviceFaultAlarmWarningAccess(0, nSchemaInstanceNumber));
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_PortDeviceInfoList.Add(new PortDeviceInfo(0, nSchemaInstanceNumber));
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    // The DeviceParameter, DeviceFileGroup and DeviceParamProp of one port all
                    // receive this same PortDeviceInfo instance.
                    m_DeviceParamList.Add(new DeviceParameter(0, nSchemaInstanceNumber, 
                        m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }
                
                try
                {
                    m_DeviceFileGroupList.Add(new DeviceFileGroup(0, nSchemaInstanceNumber, 
                        m_PortDeviceInfoList[m_PortDeviceInfoList.Count-1] as PortDeviceInfo));
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_DeviceParamPropList.Add(new DeviceParamProp(0, nSchemaInstanceNumber,
                        m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }
                
                try
                {
                    // m_Port_SchemaDict maps a port number to its schema instance. Dictionary.Add
                    // throws ArgumentException on a duplicate key, which the OutOfMemoryException
                    // handler does not catch; each port is added once here because the dictionary
                    // is new.
                    m_Port_SchemaDict.Add(0, nSchemaInstanceNumber);
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                // Port 0 is the host port; m_nHostPort stays -1 when the host schema fails.
                m_nHostPort = 0;

                {
                    int nTempSchemaInstanceNumber = -1;
                    // Ports 1..PortCount-1 are probed in order, and a port whose schema instance
                    // is 0 or negative is skipped entirely. List positions therefore need not
                    // equal port numbers: with PortCount 6 and schemas only on ports 2 and 5, the
                    // lists hold ports 0, 2 and 5 at indexes 0, 1 and 2.
                    for (int nCount = 1; nCount < PortCount; nCount++)
                    {
                        // Each per-port instance is requested relative to the host instance
                        // number.
                        nTempSchemaInstanceNumber = 
                            m_SchemaCreator.GetPortSchemaInstance(nSchemaInstanceNumber, nCount);
                        if (nTempSchemaInstanceNumber > 0)
                        {
                            try
                            {
                                m_DeviceFaultAlarmWarningAccessList.Add(new DeviceFaultAlarmWarningAccess(nCount, nTempSchemaInstanceNumber));
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }

                            try
                            {
                                m_PortDeviceInfoList.Add(new PortDeviceInfo(nCount, nTempSchemaInstanceNumber));
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }

                            try
                            {
                                m_DeviceParamList.Add(new DeviceParameter(nCount, nTempSchemaInstanceNumber, 
                                    m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }
                            
                            try
                            {
                                m_DeviceFileGroupList.Add(new DeviceFileGroup(nCount, nTempSchemaInstanceNumber, 
                                    m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }

                            try
                            {
                                m_DeviceParamPropList.Add(new DeviceParamProp(nCount, nTempSchemaInstanceNumber,
                                    m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }

                            try
                            {
                                m_Port_SchemaDict.Add(nCount, nTempSchemaInstanceNumber);   
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }
                        }
                    }
                    try
                    {
                        // The control state is bound to port 0 and the host schema instance, and
                        // is created once, after all ports.
                        m_DeviceControlState = new DeviceControlState(0, nSchemaInstanceNumber);
                    }
                    catch (OutOfMemoryException excpt)
                    {
                        System.Console.WriteLine("In DeviceAccess class" + excpt);
                    }

                    // The path is stored only on success; GetInitializeInfo returns it.
                    m_strInitializeInfo = strInitializeContext;
                    return 0;
                  }
            }
        
            return -1;
        }
        #endregion //Initialize

        #region Uninitialize

        /// <summary>
        /// Drops every port list and the control state and clears the stored path. List entries are
        /// cleared without Dispose, and m_Port_SchemaDict, m_DriveDBManager and m_nHostPort keep
        /// their values. Each list's Count is read, so a successful initialization must come first;
        /// otherwise a null list throws NullReferenceException.
        /// </summary>
        private int Uninitialize()
        {
            // Clear empties the list object itself before the field is nulled, so any other holder
            // of the same list also sees it empty.
            if (m_DeviceParamList.Count > 0)
                m_DeviceParamList.Clear();
            m_DeviceParamList = null;

            if (m_DeviceFaultAlarmWarningAccessList.Count > 0)
                m_DeviceFaultAlarmWarningAccessList.Clear();
            m_DeviceFaultAlarmWarningAccessList = null;

            if (m_PortDeviceInfoList.Count > 0)
                m_PortDeviceInfoList.Clear();
            m_PortDeviceInfoList = null;

            if (m_DeviceFileGroupList.Count > 0)
                m_DeviceFileGroupList.Clear();
            m_DeviceFileGroupList = null;

            if (m_DeviceParamPropList.Count > 0)
                m_DeviceParamPropList.Clear();
            m_DeviceParamPropList = null;

            m_DeviceControlState = null;
            m_strInitializeInfo = "";

            return 0;
        }
        #endregion //Uninitialize

        #region IsAHarmonyPath
        /// <summary>
        /// Classifies a connection path by its text alone. It returns true for any path containing
        /// "SERIAL" (a case-sensitive search). Otherwise it returns true only when the path does
        /// not start with a backslash, has a '!', has no ':' between index 0 and the first '!', and
        /// the text after the last backslash is a dotted run of digits. m_nInitializePortValue is
        /// set to 0 only on the final true return, not on the SERIAL one.
        /// </summary>
        private bool IsAHarmonyPath(string strPath)
        {
            //\\host\ComPort!USB:0
            //\\host\ComPort!SERIAL:COM1

            //we are assuming that if  the path does not 
            //contain format specified for a Harmony Drive
            //, it must be
            //ADI or Revolution
            if (strPath.Length == 0)
                return false;
            
            // Because this test comes before the leading-backslash test,
            // "\\host\ComPort!SERIAL:COM1" from the comment above returns true, while
            // "\\host\ComPort!USB:0" reaches the next test and returns false.
            if (strPath.IndexOf("SERIAL", 0) != -1)
                return true;

            //this means it follows the "IP Address" format.;
            if (strPath[0] == '\\')
                return false;

            // These are the positions the checks use: the first and last '!', the first ':', and
            // the last backslash. A ':' at index 0 passes the colon check because that check
            // requires a position above 0.
            int nPos1 = strPath.IndexOf('!');
            int nPos2 = strPath.LastIndexOf('!');
            int nPos1Colon = strPath.IndexOf(':');
            int nPos1BackSlash = strPath.IndexOf('\\');
            int nPos2BackSlash = strPath.LastIndexOf('\\');
            int nPathLength = strPath.Length;

            //checks to see if first '!' not found
            if(nPos1 <0)
                return false;
            
            if(nPos2 <0)
                return false;

            //if second '!' is before first '!'
            if(nPos2 <nPos1)
                return false;
            
            //if there is a ':' and rather i dont care about it, but just to be total sure
            //it should appear after the first '!'
            if ( (nPos1Colon > 0) && (nPos1Colon < nPos1))
                return false;
            
            //now what should be the last '\\' of the format , just to be certain
			//if this ever happens then we are already in trouble because we may not
            //get a valid IP address
            if( (nPos2BackSlash > 0) && (nPos2BackSlash == nPathLength - 1) )
                return false;

			//get the IP address substring
			string strHost = strPath.Substring((nPos2BackSlash+1) ,(nPathLength - (nPos2BackSlash+1)));
			// The host text is everything after the last backslash, or the whole path when there
			// is none (LastIndexOf gives -1, so the substring starts at 0). A whole path still
			// contains '!' and so fails the character test below.
			int nHostLen = strHost.Length;
			int nDotCount=0;
			for(int nCount=0;nCount <nHostLen;nCount++)
			{
				if(Char.IsDigit(strHost[nCount])==false)
				{
					if(strHost[nCount]!='.')
						return false;
					else
					{
						// The first/last test also keeps nCount-1 and nCount+1 inside the string
						// for the neighbour check that follows.
						if(nCount==0 || (nCount==nHostLen-1))
							return false;
						nDotCount = nDotCount+1;
						//can have max of only 3 dots
						if(nDotCount <=3)
						{
							//just go back one and check if it
							//was a number, along with the next one
							if((Char.IsDigit(strHost[nCount-1])!=true)||
								(Char.IsDigit(strHost[nCount+1])!=true))
								return false;
						}						
						else
							return false;
					}
				}
			}
			// This side effect happens only on this return path.
			m_nInitializePortValue = 0;
            return true;
        }
        #endregion //IsAHarmonyPath
        #region GetPort
        /// <summary>
        /// Returns the first DeviceParameter whose PortNumber matches, or null. The linear scan is
        /// needed because skipped ports make list index and port number differ. m_DeviceParamList
        /// is null before a successful initialization and after Uninitialize, and reading its Count
        /// then throws NullReferenceException.
        /// </summary>
        internal DeviceParameter GetPort(int nPortNumber)
        {
            for (int nCount = 0; nCount < m_DeviceParamList.Count; nCount++)
            {
                DeviceParameter _CurDevParam = (DeviceParameter)m_DeviceParamList[nCount];
                if (_CurDevParam.PortNumber == nPortNumber)
                    return _CurDevParam;
            }
            return null;
        }
        #endregion //GetPort

        #region GetPortFaultAlarmWarningAccess
        /// <summary>
        /// Same first-match scan by PortNumber over the fault/alarm/warning list, with the same
        /// need for a built list.
        /// </summary>
        internal DeviceFaultAlarmWarningAccess GetPortFaultAlarmWarningAccess(int nPortNumber)
        {
            for (int nCount = 0; nCount < m_DeviceFaultAlarmWarningAccessList.Count; nCount++)
            {
                DeviceFaultAlarmWarningAccess _CurDevFAWAccess = (DeviceFaultAlarmWarningAccess)m_DeviceFaultAlarmWarningAccessList[nCount];
                if (_CurDevFAWAccess.PortNumber == nPortNumber)
                    return _CurDevFAWAccess;
            }
            return null;
        }
        #endregion //GetPortFaultAlarmWarningAccess

        #region GetPortInfo
        /// <summary>
        /// Same scan over the PortDeviceInfo list; port 0 is present after any successful
        /// initialization unless its allocation failed.
        /// </summary>
        internal PortDeviceInfo GetPortInfo(int nPortNumber)
        {
            for (int nCount = 0; nCount < m_PortDeviceInfoList.Count; nCount++)
            {
                PortDeviceInfo _CurDevInfo = (PortDeviceInfo)m_PortDeviceInfoList[nCount];
                if (_CurDevInfo.PortNumber == nPortNumber)
                    return _CurDevInfo;
            }
            return null;
        }
        #endregion //GetPortInfo

        #region GetFileGroup
        /// <summary>
        /// Typed foreach version of the same first-match scan over the file-group list; it returns
        /// null when no entry has the port number.
        /// </summary>
        internal DeviceFileGroup GetFileGroup(int nPortNumber)
        {
            foreach (DeviceFileGroup _temp in m_DeviceFileGroupList)
                if (_temp.PortNumber == nPortNumber)
                    return _temp;
            return null;
        }
        #endregion //GetFileGroup

        #region GetParameterProperties
        /// <summary>
        /// Same typed first-match scan over the parameter-properties list, returning null for a
        /// port number with no entry.
        /// </summary>
        internal DeviceParamProp GetParameterProperties(int nPortNumber)
        {
            foreach (DeviceParamProp _temp in m_DeviceParamPropList)
                if (_temp.PortNumber == nPortNumber)
                    return _temp;
            return null;
        }
        #endregion //GetParameterProperties
        #endregion //PrivateMemberFunction

        #region Dispose
        /// <summary>
        /// Releases the schema creator, then every entry in the five lists, then the database
        /// manager and the control state, then the base class. Each collection and object is
        /// null-checked, so any subset left by a failed initialization is handled. The lists
        /// themselves are not cleared, and disposing is only passed on to the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (m_SchemaCreator != null)
                m_SchemaCreator.Dispose();

            if (m_DeviceParamList != null)
                foreach (DeviceParameter _DevParam in m_DeviceParamList)
                    _DevParam.Dispose();

            if (m_DeviceFaultAlarmWarningAccessList != null)
                foreach (DeviceFaultAlarmWarningAccess _DevFAWAccess in m_DeviceFaultAlarmWarningAccessList)
                    _DevFAWAccess.Dispose();

            if (m_PortDeviceInfoList != null)
                foreach (PortDeviceInfo _DevInfo in m_PortDeviceInfoList)
                    _DevInfo.Dispose();

            if (m_DeviceFileGroupList != null)
                foreach (DeviceFileGroup _DevFileGrp in m_DeviceFileGroupList)
                    _DevFileGrp.Dispose();

            if (m_DeviceParamPropList != null)
                foreach (DeviceParamProp _DevParamProp in m_DeviceParamPropList)
                    _DevParamProp.Dispose();

            if (m_DriveDBManager != null)
                m_DriveDBManager.Dispose();
            
            if (m_DeviceControlState != null) 
                m_DeviceControlState.Dispose();

            //base class dispose
            base.Dispose(disposing);
        }

        #endregion //Dispose
        #region Misc
        #region GetDataType
        /// <summary>
        /// Translates a database manager type code into the API enum. The manager's codes are the
        /// SDK data types, which the enum's members carry; any other code, including -1, becomes
        /// _DATATYPE_UNKNOWN.
        /// </summary>
        private eRADrvDataType GetDataType(int nDBMgrDataType)
        {
            if (Enum.IsDefined(typeof(eRADrvDataType), nDBMgrDataType))
                return (eRADrvDataType)nDBMgrDataType;
            return eRADrvDataType._DATATYPE_UNKNOWN;
        }
        #endregion //GetDataType

        #region GetInitializeInfo
        /// <summary>
        /// Returns the path stored by Initialize, or the text that ValidateSchemaInstance wrote
        /// during InitializeUsingSchemaNumber; Uninitialize sets it to "".
        /// </summary>
        public string GetInitializeInfo()
        {
            return m_strInitializeInfo;
        }
        #endregion //GetInitializeInfo

        #region ToString
        public override string ToString()
        {
            return base.ToString();
        }
        #endregion //ToString

        #region InitializeUsingSchemaNumber
        /// <summary>
        /// Builds the same per-port objects as Initialize, but from a schema instance number
        /// instead of a path. ValidateSchemaInstance must return 0, and it also supplies the host
        /// schema instance used for every following object. Any nonzero result returns -1 before
        /// anything is created, and a non-positive host instance returns -1 after only the
        /// DriveDBManager has been made. On success it returns 0 and, unlike Initialize, does not
        /// write m_strInitializeInfo afterwards.
        /// </summary>
        private int InitializeUsingSchemaNumber(int nSchemaInstanceNumber)
        {
            int nTempSchemaInstanceNumber = -1;
            m_nHostPort = -1;
            m_DriveDBManager = null;
            m_DeviceParamList = null;
            m_DeviceFaultAlarmWarningAccessList = null;
            m_PortDeviceInfoList = null;
            m_DeviceFileGroupList = null;
            m_DeviceParamPropList = null;
            m_Port_SchemaDict = null;
            m_DeviceControlState = null;
            // Out arguments are assigned on any normal return, so m_strInitializeInfo,
            // m_nInitializePortValue and m_bIsOnline change even when validation reports failure.
            if (m_SchemaCreator.ValidateSchemaInstance(nSchemaInstanceNumber, out m_strInitializeInfo, out m_nInitializePortValue, 
                out nTempSchemaInstanceNumber, out m_bIsOnline) != 0)
                return -1;

            try
            {
                m_DriveDBManager = new DriveDBManager();
            }
            catch (OutOfMemoryException excpt)
            {
                System.Console.WriteLine("In DeviceAccess class" + excpt);
            }

            // The validated host instance, not the number passed in, goes to every port-0 object
            // and to the port-0 entry of m_Port_SchemaDict.
            if (nTempSchemaInstanceNumber > 0) //Host
            {

                try
                {
                    m_DeviceParamList = new ArrayList();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_DeviceFaultAlarmWarningAccessList = new ArrayList();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_PortDeviceInfoList = new ArrayList();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_DeviceFileGroupList = new List<DeviceFileGroup>();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_DeviceParamPropList = new List<DeviceParamProp>();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_Port_SchemaDict = new Dictionary<int, int>();
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    // Same fixed order as in Initialize: PortDeviceInfo must be added before the
                    // three objects that read the last list entry as their port info.
                    m_DeviceFaultAlarmWarningAccessList.Add(new DeviceFaultAlarmWarningAccess(0, nTempSchemaInstanceNumber));
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_PortDeviceInfoList.Add(new PortDeviceInfo(0, nTempSchemaInstanceNumber));
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_DeviceParamList.Add(new DeviceParameter(0, nTempSchemaInstanceNumber, 
                        m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_DeviceFileGroupList.Add(new DeviceFileGroup(0, nTempSchemaInstanceNumber, 
                        m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_DeviceParamPropList.Add(new DeviceParamProp(0, nTempSchemaInstanceNumber,
                        m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                try
                {
                    m_Port_SchemaDict.Add(0, nTempSchemaInstanceNumber);
                }
                catch (OutOfMemoryException excpt)
                {
                    System.Console.WriteLine("In DeviceAccess class" + excpt);
                }

                m_nHostPort = 0;

                {
                    // Same probing as in Initialize: ports without a positive instance are
                    // skipped, so list positions need not match port numbers.
                    for (int nCount = 1; nCount < PortCount; nCount++)
                    {
                        int nPortSchemaInstanceNumber =
                            m_SchemaCreator.GetPortSchemaInstance(nTempSchemaInstanceNumber, nCount);
                        if (nPortSchemaInstanceNumber > 0)
                        {
                            try
                            {
                                m_DeviceFaultAlarmWarningAccessList.Add(new DeviceFaultAlarmWarningAccess(nCount, nPortSchemaInstanceNumber));
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }

                            try
                            {
                                m_PortDeviceInfoList.Add(new PortDeviceInfo(nCount, nPortSchemaInstanceNumber));
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }

                            try
                            {
                                m_DeviceParamList.Add(new DeviceParameter(nCount, nPortSchemaInstanceNumber,
                                    m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }

                            try
                            {
                                m_DeviceFileGroupList.Add(new DeviceFileGroup(nCount, nPortSchemaInstanceNumber, 
                                    m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }

                            try
                            {
                                m_DeviceParamPropList.Add(new DeviceParamProp(nCount, nPortSchemaInstanceNumber,
                                    m_PortDeviceInfoList[m_PortDeviceInfoList.Count - 1] as PortDeviceInfo));
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }

                            try
                            {
                                m_Port_SchemaDict.Add(nCount, nPortSchemaInstanceNumber);
                            }
                            catch (OutOfMemoryException excpt)
                            {
                                System.Console.WriteLine("In DeviceAccess class" + excpt);
                            }
                        }
                    }
                    try
                    {
                        // The control state is created last, for port 0 and the validated host
                        // instance.
                        m_DeviceControlState = new DeviceControlState(0, nTempSchemaInstanceNumber);
                    }
                    catch (OutOfMemoryException excpt)
                    {
                        System.Console.WriteLine("In DeviceAccess class" + excpt);
                    }
                    return 0;
                }
            }
            // Reached when validation succeeded but gave a host instance of 0 or below; the
            // collections are still null at this point.
            return -1;
        }
        #endregion //InitializeUsingSchemaNumber
        #endregion //Misc
    }
    #endregion //DeviceAccessDT
}
