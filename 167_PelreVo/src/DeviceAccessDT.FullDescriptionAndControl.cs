/*
 * Reads a drive parameter's full description and its control data through per-port helper objects,
 * and writes control commands to the drive. GetFullParameterDescription fetches a parameter's
 * values online, maps the numeric data type, then reads descriptor flags one index at a time. The
 * control writes go to m_DeviceControlState, while reference and feedback details are copied from
 * a fault/alarm/warning access object. The methods return -1 once the object is disposed, and most
 * thrown exceptions are appended to m_strLastError and mapped to -2. Feedback values pass through
 * ConvertFeedBackValue, which re-reads m_nConnectedPortIsSI on every call.
 */
using System;
using ZenmeTro;
using System.Windows.Forms;
using COMWrapperDT;

namespace PelreVo
{
	public sealed partial class DeviceAccessDT : ZenmeTro.DeviceAccess
	{
		#region public methode
		/// <summary>
		/// Gives all attribute for a parameter
		/// </summary>
		/// <param name="parameterID">Structur with all attributes for search</param>
		/// <param name="structFullParameter">all parameter values</param>
		/// <returns>0 is OK, negative value is internal error</returns>
		public override int GetFullParameterDescription(ParameterID parameterID, out structFullParameterInfo structFullParameter)
		{
			// The out struct is created before any early return, so even the disposed path hands
			// the caller an initialized, empty description.
			structFullParameter = new structFullParameterInfo();

			if (IsDisposed)
			{
				return -1;
			}

			// Collects the standard descriptor flags; it is copied into the result only after
			// every flag read in the first group has finished.
			structParameterDescriptorAttributes paraDUAttribute = new structParameterDescriptorAttributes();
			// Intermediate holders for single flag values; each is set from one attribute read and
			// at once turned into the matching boolean.
			bool Signed = false;
			int Hidden = 0;
			int EnhancedBitEnum = 0;
			int EnhancedEnum = 0;
			int EnumText = 0;
			int FormulaLinkType = 0;
			int LinkSink = 0;
			int LinkSource = 0;
			int NvRecallable = 0;
			int WritableEnums = 0;
			int WritableInRun = 0;
			int Writable = 0;

			// Stays exactly as created when the port sets SkipVirtual, because the extended reads
			// below then never run.
			ExtendedDescriptorAttributes extendedDescriptorAttributes = new ExtendedDescriptorAttributes();


			// Both lookups use the same port number: objDrive supplies the parameter reads and
			// portInfo decides whether the virtual-only attributes are read.
			DeviceParameter objDrive = GetPort(parameterID.Port);
			PortDeviceInfo portInfo = GetPortInfo(parameterID.Port);
			if (objDrive != null)
			{
				// Receivers for the single online description call; the unsigned and float values
				// are narrowed when copied into the result.
				UInt32 nValueFullRead = 0;
				int nDataType = 0;
				string strName = "";
				string strUnit = "";
				UInt32 nDefaultValue = 0;
				UInt32 nMinValue = 0;
				UInt32 nMaxValue = 0;
				int nPreviousParameterNumber = 0;
				int nNextParameterNumber = 0;
				float nMultiplier = 0;
				float nDivisor = 0;
				float nBase = 0;
				float nOffset = 0;

				// nValueRead ends up as nLinkValue; nReturn starts at -1 so it holds a failure
				// until the device call replaces it.
				int nValueRead = -1;
				int nReturn = -1;

				// A parameter the device does not report as valid is not treated as an error: the
				// result becomes a placeholder with neutral scaling (multiplier, divisor and base
				// 1, all else 0 or false), Exists_Valid is false and the method returns 0, so
				// callers must test Exists_Valid rather than the return code.
				if (objDrive.IsValidParameter(parameterID.Number, parameterID.Type) == false)
				{
					// The placeholder name and unit are space-padded to fixed widths of 16 and 4
					// characters.
					structFullParameter.strName = "Reserved        ";
					structFullParameter.strUnit = "    ";
					structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_UNKNOWN;
					structFullParameter.nBase = 1;
					structFullParameter.nDefaultValue = 0;
					structFullParameter.nDivisor = 1;
					structFullParameter.nLinkValue = 0;
					structFullParameter.nMaxValue = 0;
					structFullParameter.nMinValue = 0;
					structFullParameter.nMultiplier = 1;
					structFullParameter.nOffset = 0;
					structFullParameter.nValue = 0;

					// A fresh descriptor replaces the one from the earlier new, and every flag is
					// then set false explicitly with an unknown data type.
					structFullParameter.descriptorAttributes = new structParameterDescriptorAttributes();
					structFullParameter.descriptorAttributes.nParameterDataType = eRADrvDataType._DATATYPE_UNKNOWN;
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

					// The extended attributes get the same treatment: every list flag false and
					// zero maximum decimals.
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

				// One call returns value, default, link value, name, unit, range, neighbour
				// parameter numbers, scaling factors and the raw data type code.
				try
				{
					nReturn = objDrive.GetFullParameterDescriptionOnline(parameterID.Number, parameterID.Type, out nValueFullRead, out nDefaultValue, out nValueRead, out strName, out strUnit, out nMinValue, out nMaxValue, out nPreviousParameterNumber, out nNextParameterNumber, out nMultiplier, out nDivisor, out nBase, out nOffset, out nDataType);
				}
				catch (System.Exception ex)
				{
					// Errors accumulate in m_strLastError: a newline is added only when earlier
					// text exists, so the log never starts with a blank line; then the message and
					// the function name are appended.
					if (this.m_strLastError.Length > 0)
					{
						this.m_strLastError += System.Environment.NewLine;
					}
					this.m_strLastError += ex.Message;
					this.m_strLastError += (string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetFullParameterDescription()"));
					structFullParameter.Exists_Valid = false;


					// -2 marks a thrown exception, separate from the -1 used for a disposed object
					// or a missing port.
					return -2;
				}

				// A nonzero device code, which may be positive, is passed back unchanged with
				// Exists_Valid false.
				if (nReturn != 0)
				{
					structFullParameter.Exists_Valid = false;
					return nReturn;
				}

				// The unsigned values are cast to int, which in the default unchecked context
				// reinterprets the 32 bits: a raw 4294967295 becomes -1 rather than being clamped.
				structFullParameter.nValue = (int)(nValueFullRead);
				structFullParameter.nDefaultValue = (int)(nDefaultValue);
				structFullParameter.nLinkValue = nValueRead;
				structFullParameter.strName = (strName);
				structFullParameter.strUnit = (strUnit);
				structFullParameter.nMinValue = (int)(nMinValue);
				structFullParameter.nMaxValue = (int)(nMaxValue);
				// Neighbour numbers and the float scaling factors are narrowed to short; a float
				// cast drops its fraction toward zero, so a multiplier of 2.7 becomes 2.
				structFullParameter.nPreviousParameterNumber = (short)(nPreviousParameterNumber);
				structFullParameter.nNextParameterNumber = (short)(nNextParameterNumber);
				structFullParameter.nMultiplier = (short)(nMultiplier);
				structFullParameter.nDivisor = (short)(nDivisor);
				structFullParameter.nBase = (short)(nBase);
				structFullParameter.nOffset = (short)(nOffset);
				// The result is stamped with version 1, the same value GetReferenceOrFeedBackInfo
				// writes into its own result.
				structFullParameter.nVersion = 1;
				// Maps the device type code (the SDK data type) to the enum member of that code; 0
				// and any code outside 1 to 17 become _DATATYPE_UNKNOWN.
				switch (nDataType)
				{
					case 1:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_BOOL_8;
						break;
					case 2:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_BOOL_8_ENUM;
						break;
					case 3:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_BOOL_16;
						break;
					case 4:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_BOOL_16_ENUM;
						break;
					case 5:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_BOOL_32;
						break;
					case 6:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_BOOL_32_ENUM;
						break;
					case 7:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_INT_8;
						break;
					case 8:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_UINT_8;
						break;
					case 9:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_UINT_8_ENUM;
						break;
					case 10:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_INT_16;
						break;
					case 11:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_UINT_16;
						break;
					case 12:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_UINT_16_ENUM;
						break;
					case 13:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_INT_32;
						break;
					case 14:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_UINT_32;
						break;
					case 15:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_UINT_32_ENUM;
						break;
					case 16:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_REAL_32;
						break;
					case 17:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_CHAR;
						break;
					case 0:
					default:
						structFullParameter.enumTypeParameter = eRADrvDataType._DATATYPE_UNKNOWN;
						break;
				}

				// ntmp_ValueRead is reused for every read, and nReadIndex lives outside the try so
				// the catch can report which index was being read when an exception was thrown.
				int ntmp_ValueRead;
				int nReadIndex = -1;
				try
				{
					nReadIndex = 9; //signed

					// In this first group each call assigns nReturn, replacing the previous
					// status, so only the status of the last read executed before the extended
					// block is kept.
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					if (ntmp_ValueRead == 0)
						Signed = true;
					else
						Signed = false;
					paraDUAttribute.bParameterSignedType = (Signed == true) ? true : false;

					nReadIndex = 17; //Hidden
					// Resetting to 0 before each read is what turns a skipped read into a false
					// flag; where the read runs, the out value overwrites it.
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					Hidden = (int)(ntmp_ValueRead);
					// Any nonzero flag value counts as set, not only 1.
					paraDUAttribute.bParameterHiddenType = (Hidden == 0) ? false : true;

					nReadIndex = 23; //EnhancedBitEnum
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					EnhancedBitEnum = ntmp_ValueRead;
					paraDUAttribute.bParameterEnhancedBitEnumType = (EnhancedBitEnum == 0) ? false : true;

					nReadIndex = 24; //EnhancedEnum
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					EnhancedEnum = ntmp_ValueRead;
					paraDUAttribute.bParameterEnhancedEnumType = (EnhancedEnum == 0) ? false : true;

					nReadIndex = 11; //EnumText
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					EnumText = ntmp_ValueRead;
					paraDUAttribute.bParameterEnumTextType = (EnumText == 0) ? false : true;

					nReadIndex = 21; //FormulaLinksType
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					FormulaLinkType = ntmp_ValueRead;
					paraDUAttribute.bParameterFormulaLinksType = (FormulaLinkType == 0) ? false : true;

					// The index-16 flag fills bParameterIndexedType directly, without an
					// intermediate variable.
					nReadIndex = 16; //IndirexD
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					paraDUAttribute.bParameterIndexedType = (ntmp_ValueRead == 0) ? false : true;

					nReadIndex = 5; //LinkSink
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					LinkSink = ntmp_ValueRead;
					paraDUAttribute.bParameterLinkSinkType = (LinkSink == 0) ? false : true;

					nReadIndex = 6; //LinkSource
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					LinkSource = ntmp_ValueRead;
					paraDUAttribute.bParameterLinkSourceType = (LinkSource == 0) ? false : true;

					nReadIndex = 10; //NvRecallable
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					NvRecallable = ntmp_ValueRead;
					paraDUAttribute.bParameterNVSRecallableType = (NvRecallable == 0) ? false : true;

					nReadIndex = 22; //WritableEnums
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					WritableEnums = ntmp_ValueRead;
					paraDUAttribute.bParameterWritableEnumsType = (WritableEnums == 0) ? false : true;

					nReadIndex = 8; //WritableInRun
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					WritableInRun = ntmp_ValueRead;
					paraDUAttribute.bParameterWritableInRunType = (WritableInRun == 0) ? false : true;

					nReadIndex = 14; //Writable
					ntmp_ValueRead = 0;
					nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					Writable = ntmp_ValueRead;
					paraDUAttribute.bParameterWritableType = (Writable == 0) ? false : true;

					// The descriptor carries the same data type the switch chose, so both type
					// fields of the result agree.
					paraDUAttribute.nParameterDataType = structFullParameter.enumTypeParameter;

					nReadIndex = 2; //DecimalDigits
					ntmp_ValueRead = 0;
					// Decimal digits come from the 32-bit attribute reader, so the raw integer is
					// stored as it is instead of being reduced to a boolean.
					nReturn = objDrive.Get32bitAttribute(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					paraDUAttribute.nParameterDecimalDigits = ntmp_ValueRead;


					nReadIndex = 25; //DU_R/W DescriptorAttributes/Always 1 for all virtual parameters
					ntmp_ValueRead = 0;
					// With SkipVirtual set the read is skipped, the zero left in ntmp_ValueRead
					// makes this flag false, and nReturn keeps the status of the decimal digits
					// read.
					if (portInfo.SkipVirtual == false)
					{
						nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					}
					paraDUAttribute.bParameterExtendedDescriptorType = (ntmp_ValueRead == 0) ? false : true;

					nReadIndex = 26; //DU_R/W DescriptorAttributes/Always1 for all virtual parameters
					ntmp_ValueRead = 0;
					if (portInfo.SkipVirtual == false)
					{
						nReturn = objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
					}
					paraDUAttribute.bParameterAlwaysLoadType = (ntmp_ValueRead == 0) ? false : true;

					// The standard flags reach the result only here; an exception in any earlier
					// read leaves the result's descriptorAttributes as created at the start.
					structFullParameter.descriptorAttributes = paraDUAttribute;

					if (portInfo.SkipVirtual == false)
					{
						nReadIndex = 100;//"IsDigitalIndirectSelector";
						ntmp_ValueRead = 0;
						// From here the status codes are combined with bitwise OR, starting from
						// the status of the last standard read, so any nonzero code leaves nReturn
						// nonzero: 0, -1 and 0 give -1, while codes 1 and 2 combine into 3, which
						// is neither of them.
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IsDigitalIndirectSelector = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 101;//"IncludeAnalogInputList";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeAnalogInputList = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 102;//"IncludeDigitalInputList";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeDigitalInputList = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 103;//"IncludeFeedbackList";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeFeedbackList = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 104;//"IncludeAnalogOutputList";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeAnalogOutputList = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 105;//"IncludeDigitalOutputList";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeDigitalOutputList = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 106;//"IncludeType05List";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeType05List = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 107;//"IncludeType06List";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeType06List = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 108;//"IncludeType07List";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeType07List = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 109;//"IncludeType08List";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeType08List = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 110;//"IncludeType09List";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeType09List = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 111;//"IncludeType10List";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeType10List = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 112;//"IncludeType11List";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeType11List = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 113;//"IncludeType12List";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeType12List = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 114;//"IncludeType13List";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeType13List = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 115;//"IncludeType14List";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IncludeType14List = (ntmp_ValueRead == 0) ? false : true;

						// Index 17 is read here through Get32bitAttribute rather than the flag
						// reader the Hidden read used, and its integer is kept unchanged.
						nReadIndex = 17;   //FloatingPointMaxDecimals
						ntmp_ValueRead = 0;
						nReturn |= objDrive.Get32bitAttribute(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.FloatingPointMaxDecimals = ntmp_ValueRead;

						nReadIndex = 120;//"IsExtendedParameterReference";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IsExtendedParameterReference = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 121;//"UseRatingTable";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.UseRatingTable = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 122;//"IsWritableReferencedParameter";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.IsWritableReferencedParameter = (ntmp_ValueRead == 0) ? false : true;

						// These last flags are read only when SkipVirtual is false; the
						// placeholder path never sets them, leaving them as the new
						// ExtendedDescriptorAttributes() created them.
						nReadIndex = 123;//"HideDisableSelection";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.HideDisableSelection = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 124;//"DatalinkOut";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.DatalinkOut = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 125;//"DatalinkIn";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.DatalinkIn = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 126;//"NotWritableWhileIOActive";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.NotWritableWhileIOActive = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 127;//"CommandParameter";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.CommandParameter = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 128;//"CurrentValueIsDefault";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.CurrentValueIsDefault = (ntmp_ValueRead == 0) ? false : true;

						nReadIndex = 129;//"UseZeroText";
						ntmp_ValueRead = 0;
						nReturn |= objDrive.GetAttributeFlagValue(parameterID.Number, parameterID.Type, nReadIndex, out ntmp_ValueRead);
						extendedDescriptorAttributes.UseZeroText = (ntmp_ValueRead == 0) ? false : true;
					}

					// Assigned even when SkipVirtual skipped the block, in which case the result
					// gets the untouched object from the start of the method.
					structFullParameter.extendedDescriptorAttributes = extendedDescriptorAttributes;

					// Exists_Valid is true only when the combined status is 0, and that same
					// status is the return value.
					structFullParameter.Exists_Valid = nReturn == 0 ? true : false;
					return nReturn;
				}
				catch (System.Exception ex)
				{
					// An exception in any attribute read is logged with the index from nReadIndex,
					// for example "For #104" when the analog output list read threw, and leads to
					// -1 rather than -2.
					if (this.m_strLastError.Length > 0)
					{
						this.m_strLastError += System.Environment.NewLine;
					}
					this.m_strLastError += ex.Message;
					this.m_strLastError += (System.Environment.NewLine) + (string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetAttributeValue() For #" + nReadIndex.ToString()));
					structFullParameter.Exists_Valid = false;
					nReturn = -1;
				}
				// Reached only from the catch above, so Exists_Valid is false and -1 is returned.
				structFullParameter.Exists_Valid = nReturn == 0 ? true : false;
				return nReturn;
			}
			else
			{
				// Without a DeviceParameter object for the port nothing is read and -1 is
				// returned.
				structFullParameter.Exists_Valid = false;
				return -1;
			}
		}

		/// <summary>
		/// This functions sets the current control state.
		/// </summary>
		/// <returns>0 is OK, negative value is internal error</returns>
		public override int SetControlState(int nApplicationTimeOutValue)
		{
			if (IsDisposed)
			{
				return -1;
			}

			// Read-only mode refuses control writes with -1 and the read_only resource text in the
			// error log, before the timeout is stored.
			if (ReadOnlyMode)
			{
				if (this.m_strLastError.Length > 0)
				{
					this.m_strLastError += System.Environment.NewLine;
				}
				this.m_strLastError += My.Resources.PelreVoResource.read_only;
				return -1;
			}

			// The timeout is stored before forwarding, so it is kept even when the call below
			// throws.
			m_nTimeOutValue = nApplicationTimeOutValue;
			try
			{
				// The control-state object's own result code is returned unchanged.
				return m_DeviceControlState.SetControlState(nApplicationTimeOutValue);
			}
			catch (System.Exception ex)
			{
				if (this.m_strLastError.Length > 0)
				{
					this.m_strLastError += System.Environment.NewLine;
				}
				this.m_strLastError += ex.Message;
				this.m_strLastError += (string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::SetControlState()"));
				return -2;
			}
		}

		/// <summary>
		/// This function sends the logic command and reference to the device
		/// </summary>
		/// <param name="nLogicCommandValue">logic command for drive</param>
		/// <param name="nReferenceValue">current reference</param>
		/// <returns>0 is OK, negative value is internal error</returns>
		public override int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue)
		{
			if (IsDisposed)
			{
				return -1;
			}
			// Same read-only rule as SetControlState: nothing is sent to the device.
			if (ReadOnlyMode)
			{
				if (this.m_strLastError.Length > 0)
				{
					this.m_strLastError += System.Environment.NewLine;
				}
				this.m_strLastError += My.Resources.PelreVoResource.read_only;
				return -1;
			}
			try
			{
				// Logic command and reference go to the device in one call, and its result code is
				// passed back unchanged.
				return m_DeviceControlState.SetLogicCommandAndReference(nLogicCommandValue, nReferenceValue);
			}
			catch (System.Exception ex)
			{
				if (this.m_strLastError.Length > 0)
				{
					this.m_strLastError += System.Environment.NewLine;
				}
				this.m_strLastError += ex.Message;
				this.m_strLastError += (string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::SetLogicCommandAndReference()"));
				return -2;
			}
		}

		/// <summary>
		/// This function returns the logic status and feedback for the actual port
		/// </summary>
		/// <param name="nLogicStatusValue">status of drive</param>
		/// <param name="nFeedBackValue">actual feedback</param>
		/// <returns>0 is OK, negative value is internal error</returns>
		public override int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out int nFeedBackValue)
		{
			// Outputs are zeroed first, so every early return hands back 0 for both status and
			// feedback.
			nLogicStatusValue = 0;
			nFeedBackValue = 0;
			if (IsDisposed)
			{
				return -1;
			}
			// -3 separates an offline connection from a disposed object.
			if (m_bIsOnline == false)
			{
				return -3;
			}
			try
			{
				int nReturn = m_DeviceControlState.GetLogicStatusAndFeedBack(out nLogicStatusValue, out nFeedBackValue);
				// Converts the raw feedback in place; the conversion's own return code is ignored,
				// so if the SI lookup fails the raw value is returned unchanged.
				ConvertFeedBackValue(nFeedBackValue, out nFeedBackValue);
				return nReturn;
			}
			catch (System.Threading.ThreadAbortException ex)
			{
				// Unlike other exceptions, a thread abort is only logged here without the -2 code,
				// and the fall-through result is 0.
				if (this.m_strLastError.Length > 0)
				{
					this.m_strLastError += System.Environment.NewLine;
				}
				this.m_strLastError += ex.Message;
			}
			catch (System.Exception ex)
			{
				if (this.m_strLastError.Length > 0)
				{
					this.m_strLastError += System.Environment.NewLine;
				}
				this.m_strLastError += ex.Message;
				return -2;
			}
			return 0;
		}

		/// <summary>
		/// This function returns the logic status and feedback for a specific port
		/// </summary>
		/// <param name="nPort">0 is current port else a specific port is needed</param>
		/// <param name="nLogicStatusValue">current logic status</param>
		/// <param name="nFeedBackValue">current feedback value</param>
		/// <returns>0 is OK, negative value is internal error</returns>
		public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out int nFeedBackValue)
		{
			nLogicStatusValue = 0;
			nFeedBackValue = 0;
			if (IsDisposed)
			{
				return -1;
			}
			if (m_bIsOnline == false)
			{
				return -3;
			}

			int nReturn;
			// Port 0 uses the current-port overload, which already converts the feedback;
			// converting again leaves the value unchanged, since the SI branch copies it and
			// truncating an already truncated value to short gives the same number.
			if (nPort == 0)
			{
				nReturn = GetLogicStatusAndFeedBack(out nLogicStatusValue, out nFeedBackValue);
				ConvertFeedBackValue(nFeedBackValue, out nFeedBackValue);
				return nReturn;
			}
			// Any other port is read through its PortDeviceInfo, whose status code passes back
			// unchanged; an unknown port gives -1.
			PortDeviceInfo port = GetPortInfo(nPort);
			if (port != null)
			{
				nReturn = port.GetPortStatusAndFeedback(out nLogicStatusValue, out nFeedBackValue);
				ConvertFeedBackValue(nFeedBackValue, out nFeedBackValue);
				return nReturn;
			}
			return -1;
		}

		/// <summary>
		/// Float variant of the port overload: port 0 delegates to the current-port float overload,
		/// which converts by itself, and other ports read raw integer feedback that is converted to
		/// float once.
		/// </summary>
		public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out float fFeedBackValue)
		{
			int nFeedBackValue = 0;
			nLogicStatusValue = 0;
			fFeedBackValue = 0;
			if (IsDisposed)
			{
				return -1;
			}
			if (m_bIsOnline == false)
			{
				return -3;
			}

			int nReturn;
			if (nPort == 0)
			{
				nReturn = GetLogicStatusAndFeedBack(out nLogicStatusValue, out fFeedBackValue);
				return nReturn;
			}
			PortDeviceInfo port = GetPortInfo(nPort);
			if (port != null)
			{
				// ConvertFeedBackValue takes no port number, so the SI decision is the same
				// whichever port was read.
				nReturn = port.GetPortStatusAndFeedback(out nLogicStatusValue, out nFeedBackValue);
				ConvertFeedBackValue(nFeedBackValue, out fFeedBackValue);
				return nReturn;
			}
			return -1;
		}

		/// <summary>
		/// This function returns the logic status and feedback for the actual port
		/// </summary>
		/// <param name="nLogicStatusValue">status of drive</param>
		/// <param name="fFeedBackValue">actual feedback</param>
		/// <returns>0 is OK, negative value is internal error</returns>
		public override int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out float fFeedBackValue)
		{
			int nReturn;
			int nFeedBackValue = 0;
			nLogicStatusValue = 0;
			fFeedBackValue = 0;
			if (IsDisposed)
			{
				return -1;
			}
			if (m_bIsOnline == false)
			{
				return -3;
			}
			try
			{
				// The raw integer feedback is read first and then converted to float according to
				// the connected port's SI setting.
				nReturn = m_DeviceControlState.GetLogicStatusAndFeedBack(out nLogicStatusValue, out nFeedBackValue);
				ConvertFeedBackValue(nFeedBackValue, out fFeedBackValue);
				return nReturn;
			}
			catch (System.Threading.ThreadAbortException ex)
			{
				if (this.m_strLastError.Length > 0)
				{
					this.m_strLastError += System.Environment.NewLine;
				}
				this.m_strLastError += ex.Message;
			}
			catch (System.Exception ex)
			{
				if (this.m_strLastError.Length > 0)
				{
					this.m_strLastError += System.Environment.NewLine;
				}
				this.m_strLastError += ex.Message;
				return -2;
			}
			return 0;
		}

		private int ConvertFeedBackValue(int refIn, out int refOut)
		{
			// refOut is set to the input first, so each failure path returns the raw value
			// unchanged.
			refOut = refIn;
			if (IsDisposed)
			{
				return -1;
			}

			// The SI flag is re-read on every conversion and written to m_nConnectedPortIsSI, so
			// the field holds the result of the latest lookup.
			if (GetConnectedPortIsSI(out m_nConnectedPortIsSI) < 0)
			{
				return -1;
			}
			//read the lsb from the power stage. ReturnType:0 =US drive-speed, 1=SI drive-Speed
			if (m_nConnectedPortIsSI == 1) //float format
			{
				// SI feedback is passed through as the raw 32-bit pattern; only the float overload
				// reinterprets it.
				refOut = refIn;
			}
			else  //US
			{
				// Non-SI feedback keeps only its low 16 bits as a signed value: 65535 (0x0000FFFF)
				// becomes -1 and 0x00012345 becomes 0x2345 (9029); unchecked keeps this a
				// truncation even in a checked build.
				refOut = unchecked((short)refIn);
			}
			return 0;
		}

		private int ConvertFeedBackValue(int refIn, out float refOut)
		{
			// The fallback is a numeric cast, so after a failed SI lookup the bit pattern
			// 0x3F800000 comes back as 1065353216.0, not 1.0.
			refOut = (float)refIn;
			if (IsDisposed)
			{
				return -1;
			}

			if (GetConnectedPortIsSI(out m_nConnectedPortIsSI) < 0)
			{
				return -1;
			}
			//read the lsb from the power stage. ReturnType:0 =US drive-speed, 1=SI drive-Speed
			if (m_nConnectedPortIsSI == 1) //float format
			{
				// The test widens the int to long; a negative int sign-extends, so its 0x80000000
				// bit is still set and the test holds for every negative input.
				if ((refIn & 0x80000000L) == 0x80000000L) //its negativ
				{
					// Clearing the sign bit and negating afterwards gives the same float as
					// reading all 32 bits: 0xBF800000 becomes 0x3F800000, read as 1.0, then -1.0.
					refIn = refIn & (int)(0x7FFFFFFFU);
					// GetBytes and ToSingle use the same machine byte order, so the bits are
					// reinterpreted without reordering.
					refOut = BitConverter.ToSingle(BitConverter.GetBytes(refIn), 0);
					refOut = -refOut;
				}
				else
				{
					refOut = BitConverter.ToSingle(BitConverter.GetBytes(refIn), 0);
				}
			}
			else  //US
			{
				// Non-SI feedback gets the same 16-bit signed truncation as the integer overload
				// before widening to float, so 0x0000FFFF gives -1.0.
				refOut = unchecked((short)refIn);
			}
			return 0;
		}

		/// <summary>
		/// This functions returns the actual reference value for the desired port
		/// </summary>
		/// <param name="nPortValue">valid is 1 to n</param>
		/// <param name="nReference">current reference</param>
		/// <returns>0 is OK, negative value is internal error</returns>
		public override int GetReference(int nPortValue, out int nReference)
		{
			nReference = 0;
			if (IsDisposed)
			{
				return -1;
			}
			// The port number goes straight to GetPortInfo without an online check; an unknown
			// port returns -1, otherwise the port's own status code is returned.
			PortDeviceInfo port = GetPortInfo(nPortValue);
			if (port != null)
			{
				return port.GetPortReferenceValue(out nReference);
			}
			return -1;
		}

		/// <summary>
		/// Read the actual reference and the actual feedback detail values as read from the drive. 
		///The Reference and Feedback Descriptor contains many bit encoded information.
		/// </summary>
		/// <param name="structRefenceFeedBackInfo">information about reference and feedback</param>
		/// <returns>0 is OK, negative value is internal error</returns>
		public override int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo, bool bForceRefreshRefFdbkInfo)
		{
			//in this access function the parameter bForceRefreshRefFdbkInfo is not evaluated
			return GetReferenceOrFeedBackInfo(out structRefenceFeedBackInfo);
		}


		/// <summary>
		/// Read the actual reference and the actual feedback detail values as read from the drive. 
		///The Reference and Feedback Descriptor contains many bit encoded information.
		/// </summary>
		/// <param name="structRefenceFeedBackInfo">information about reference and feedback</param>
		/// <returns>0 is OK, negative value is internal error</returns>
		public override int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo)
		{
			// Created before the checks, so the offline path returns 0 with an unfilled result
			// rather than an error.
			structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo();

			if (IsDisposed)
			{
				return -1;
			}

			// Offline is reported as success here, unlike the logic status reads, which return -3.
			if (m_bIsOnline == false)
			{
				return 0;
			}

			int nRefDescriptor = 0;
			int nRefValue = 0;
			int nRefMin = 0;
			int nRefMax = 0;
			short nRefMult = 0;
			short nRefDiv = 0;
			short nRefBase = 0;
			short nRefOff = 0;
			string sRefUnit = null;

			int nFDBKDescriptor = 0;
			int nFdbkMin = 0;
			int nFdbkMax = 0;
			short nFdbkMult = 0;
			short nFdbkDiv = 0;
			short nFdbkBase = 0;
			short nFdbkOff = 0;
			string sFdbkUnit = null;

			// Reference and feedback are read from the access object for port 0; a null object
			// leads to -1.
			DeviceFaultAlarmWarningAccess deviceFAliWAccess = GetPortFaultAlarmWarningAccess(0);

			if (deviceFAliWAccess != null)
			{
				try
				{
					// One call fills the reference descriptor, value, range, scaling and unit, and
					// the same for feedback apart from a value; the bit-encoded descriptors are
					// copied unchanged.
					deviceFAliWAccess.GetReferenceOrFeedbackFullInfo(out nRefDescriptor, out nRefValue, out nRefMin, out nRefMax, out nRefMult, out nRefDiv, out nRefBase,
						out nRefOff, out sRefUnit, out nFDBKDescriptor, out nFdbkMin, out nFdbkMax, out nFdbkMult, out nFdbkDiv, out nFdbkBase, out nFdbkOff, out sFdbkUnit);

					structRefenceFeedBackInfo.nVersion = 1;
					//Reference
					structRefenceFeedBackInfo.BOOLArrayRefDescriptor = nRefDescriptor;
					structRefenceFeedBackInfo.nRefValue = nRefValue;
					structRefenceFeedBackInfo.nRefMinValue = nRefMin;
					structRefenceFeedBackInfo.nRefMaxValue = nRefMax;
					structRefenceFeedBackInfo.nRefMultiplier = nRefMult;
					structRefenceFeedBackInfo.nRefDivisor = nRefDiv;
					structRefenceFeedBackInfo.nRefBase = nRefBase;
					structRefenceFeedBackInfo.nRefOffset = nRefOff;
					structRefenceFeedBackInfo.strRefUnit = sRefUnit;
					//Feedback
					structRefenceFeedBackInfo.BOOLArrayFeedbackDescriptor = nFDBKDescriptor;
					structRefenceFeedBackInfo.nFeedbackMinValue = nFdbkMin;
					structRefenceFeedBackInfo.nFeedbackMaxValue = nFdbkMax;
					structRefenceFeedBackInfo.nFeedbackMutiplier = nFdbkMult;
					structRefenceFeedBackInfo.nFeedbackDivisor = nFdbkDiv;
					structRefenceFeedBackInfo.nFeedbackBase = nFdbkBase;
					structRefenceFeedBackInfo.nFeedbackOffset = nFdbkOff;
					structRefenceFeedBackInfo.strFeedbackUnit = sFdbkUnit;

					return 0;
				}
				catch (System.Threading.ThreadAbortException ex)
				{
					// A thread abort is logged and reported as 0, and the result may be only
					// partly filled.
					if (this.m_strLastError.Length > 0)
					{
						this.m_strLastError += System.Environment.NewLine;
					}
					this.m_strLastError += ex.Message;
					return 0;
				}
				catch (System.Exception ex)
				{
					// Other exceptions append the message plus the RW_exception resource text and
					// return -2.
					if (this.m_strLastError.Length > 0)
					{
						this.m_strLastError += System.Environment.NewLine;
					}
					this.m_strLastError += ex.Message;
					this.m_strLastError += (My.Resources.PelreVoResource.RW_exception);
					return -2;
				}
			}
			else
			{ return -1; }
		}

		/// <summary>
		///Get SI reference and feedback
		/// </summary>
		/// <param name="nPortValue">valid is 1 to n</param>
		/// <param name="SIRefFdbk">significant digits,maximal amout of decimals,min/max values and units</param>
		/// <returns>0 is OK, negative value is internal error</returns>
		protected override int GetSIReferenceOrFeedBackInfo(int nPortValue, out StructSIReferenceOrFeedBackInfo SIRefFdbk)
		{
			// Created before the checks, so the offline path returns 0 with this unfilled result.
			SIRefFdbk = new StructSIReferenceOrFeedBackInfo();

			if (IsDisposed)
			{
				return -1;
			}

			if (m_bIsOnline == false)
			{
				return 0;
			}

			// Unlike GetReferenceOrFeedBackInfo, this reads the requested port, and a missing
			// access object falls through to return 0 instead of -1.
			DeviceFaultAlarmWarningAccess deviceFAliWAccess = GetPortFaultAlarmWarningAccess(nPortValue);

			if (deviceFAliWAccess != null)
			{
				try
				{
					// The values are written straight into SIRefFdbk's fields through out
					// arguments, so no copy step follows the call.
					deviceFAliWAccess.GetSIReferenceOrFeedback(out SIRefFdbk.nRefSignificantDigits, out SIRefFdbk.nRefMaxDecimals,
						out SIRefFdbk.nFeedbackSignificantDigits, out SIRefFdbk.nFeedbackMaxDecimals, out SIRefFdbk.fRefPreloadValue,
						out SIRefFdbk.fRefMaxValue, out SIRefFdbk.fRefMinValue, out SIRefFdbk.fFeedbackMaxValue,
						out SIRefFdbk.fFeedbackMinValue, out SIRefFdbk.sReferenceUnits, out SIRefFdbk.sFeedbackUnits);
				}
				catch (System.Threading.ThreadAbortException ex)
				{
					// A thread abort is logged and reported as 0, the same as in
					// GetReferenceOrFeedBackInfo.
					if (this.m_strLastError.Length > 0)
					{
						this.m_strLastError += System.Environment.NewLine;
					}
					this.m_strLastError += ex.Message;
					return 0;
				}
				catch (System.Exception ex)
				{
					if (this.m_strLastError.Length > 0)
					{
						this.m_strLastError += System.Environment.NewLine;
					}
					this.m_strLastError += ex.Message;
					this.m_strLastError += (My.Resources.PelreVoResource.RW_exception);
					return -2;
				}

			}
			// Reached after a successful read and also when no access object exists, so 0 alone
			// does not show that the result was filled.
			return 0;

		}
		#endregion public methodes
	}
}
