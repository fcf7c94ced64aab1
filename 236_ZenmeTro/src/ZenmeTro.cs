/*
 * Defines the value types and small classes that describe drive parameters and device
 * capabilities. Two structs unpack a 64-bit and a 16-bit option word into one bool per bit, and
 * the 64-bit one can pack its flags back into the same word. Three parameter-description structs
 * offer SetToDefault to reset their fields, and structFullParameterInfo cascades that call into
 * its two nested attribute structs. ParameterID identifies a parameter by port, number and type;
 * it compares and hashes by those three values, formats them into localized text from resource
 * strings, and serializes them under versioned keys. ParameterValue_ID and ParameterName_ID pair a
 * ParameterID with a read value or a name, and they never change after construction.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using ZenmeTro.My.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Diagnostics;
using DALMELIO.DrvAPI.Protocols.LanviNix;
namespace ZenmeTro
{

/// <summary>
/// Flags and settings describing one parameter's data type and behaviour. As a struct it is copied
/// on assignment, so SetToDefault must be called on the stored instance, for example through a
/// field, for the reset to stick.
/// </summary>
public struct structParameterDescriptorAttributes
{
	public eRADrvDataType nParameterDataType;
	public bool bParameterSignedType;
	public bool bParameterHiddenType;
	public bool bParameterLinkSinkType;
	public bool bParameterNVSRecallableType;
	public bool bParameterEnumTextType;
	public bool bParameterWritableType;
	public bool bParameterWritableInRunType;
	public bool bParameterIndexedType;
	public int nParameterDecimalDigits;
	public bool bParameterOfflineEditType;
	public bool bParameterFormulaLinksType;
	public bool bParameterWritableEnumsType;
	public bool bParameterLinkSourceType;
	public bool bParameterEnhancedBitEnumType;
	public bool bParameterEnhancedEnumType;
	public bool bParameterExtendedDescriptorType;
	public bool bParameterAlwaysLoadType;

	/// <summary>
	/// Assigns every field of the struct: the data type to _DATATYPE_UINT_16, every flag to false
	/// and the decimal digit count to 0. A reused instance therefore carries nothing over from the
	/// parameter it described before.
	/// </summary>
	public void SetToDefault()
	{
		nParameterDataType = eRADrvDataType._DATATYPE_UINT_16;
		bParameterEnhancedBitEnumType = false;
		bParameterEnhancedEnumType = false;
		bParameterEnumTextType = false;
		bParameterFormulaLinksType = false;
		bParameterHiddenType = false;
		bParameterIndexedType = false;
		bParameterLinkSinkType = false;
		bParameterLinkSourceType = false;
		bParameterNVSRecallableType = false;
		bParameterOfflineEditType = false;
		bParameterSignedType = false;
		bParameterWritableEnumsType = false;
		bParameterWritableInRunType = false;
		bParameterWritableType = false;
		nParameterDecimalDigits = 0;
		bParameterExtendedDescriptorType = false;
		bParameterAlwaysLoadType = false;
	}
}

/// <summary>
/// Further per-parameter flags, plus a maximum count of floating-point decimals.
/// </summary>
public struct ExtendedDescriptorAttributes
{
	public bool IsDigitalIndirectSelector;
	public bool IncludeAnalogInputList;
	public bool IncludeDigitalInputList;
	public bool IncludeFeedbackList;
	public bool IncludeAnalogOutputList;
	public bool IncludeDigitalOutputList;
	public bool IncludeType05List;
	public bool IncludeType06List;
	public bool IncludeType07List;
	public bool IncludeType08List;
	public bool IncludeType09List;
	public bool IncludeType10List;
	public bool IncludeType11List;
	public bool IncludeType12List;
	public bool IncludeType13List;
	public bool IncludeType14List;
	public int FloatingPointMaxDecimals;
	public bool IsExtendedParameterReference;
	public bool UseRatingTable;
	public bool IsWritableReferencedParameter;
	public bool HideDisableSelection;
	public bool DatalinkOut;
	public bool DatalinkIn;
	public bool NotWritableWhileIOActive;
	public bool CommandParameter;
	public bool CurrentValueIsDefault;
	public bool UseZeroText;


	/// <summary>
	/// Clears FloatingPointMaxDecimals, the fifteen Include...List flags and the four selector and
	/// reference flags. HideDisableSelection, DatalinkOut, DatalinkIn, NotWritableWhileIOActive,
	/// CommandParameter, CurrentValueIsDefault and UseZeroText are not assigned here and keep
	/// whatever values they already hold.
	/// </summary>
	public void SetToDefault()
	{
		FloatingPointMaxDecimals = 0;
		IncludeAnalogInputList = false;
		IncludeAnalogOutputList = false;
		IncludeDigitalInputList = false;
		IncludeDigitalOutputList = false;
		IncludeFeedbackList = false;
		IncludeType05List = false;
		IncludeType06List = false;
		IncludeType07List = false;
		IncludeType08List = false;
		IncludeType09List = false;
		IncludeType10List = false;
		IncludeType11List = false;
		IncludeType12List = false;
		IncludeType13List = false;
		IncludeType14List = false;
		IsDigitalIndirectSelector = false;
		IsExtendedParameterReference = false;
		UseRatingTable = false;
		IsWritableReferencedParameter = false;
	}

}

/// <summary>
/// Complete description of one parameter: the raw value with its limits and default, multiplier,
/// divisor, base and offset, name and unit text, link value, neighbouring parameter numbers, and
/// the two attribute structs.
/// </summary>
public struct structFullParameterInfo
{
	public int nVersion;
	public int nValue;
	public int nMinValue;
	public int nMaxValue;
	public int nDefaultValue;
	public short nNextParameterNumber;
	public short nPreviousParameterNumber;
	public string strUnit;
	public short nMultiplier;
	public short nDivisor;
	public short nBase;
	public short nOffset;
	public int nLinkValue;
	public string strName;

    /// <summary>
    /// Its Description attribute marks it deprecated. SetToDefault still resets it together with
    /// descriptorAttributes.nParameterDataType, both to _DATATYPE_UINT_16, so the two agree after a
    /// reset.
    /// </summary>
    [Description("[Deprecated] - use equivelant in descriptorAttributes")]
    public eRADrvDataType enumTypeParameter;

    
	public structParameterDescriptorAttributes descriptorAttributes;
	public ExtendedDescriptorAttributes extendedDescriptorAttributes;
	public bool Exists_Valid;


	/// <summary>
	/// Resets to a placeholder. The name becomes "Reserved" padded with spaces to 16 characters,
	/// and the unit becomes 4 spaces. Multiplier, divisor and base become 1, while offset, value,
	/// limits, default and link value become 0. Exists_Valid becomes false, and both nested
	/// attribute structs reset through their own SetToDefault. nVersion, nNextParameterNumber and
	/// nPreviousParameterNumber are not assigned here.
	/// </summary>
	public void SetToDefault()
	{
		strName = "Reserved        ";
		strUnit = "    ";
		enumTypeParameter = eRADrvDataType._DATATYPE_UINT_16;
		nBase = 1;
		nDefaultValue = 0;
		nDivisor = 1;
		nLinkValue = 0;
		nMaxValue = 0;
		nMinValue = 0;
		nMultiplier = 1;
		nOffset = 0;
		nValue = 0;
		// These calls act on the struct's own fields, not on copies, so the nested structs held by
		// this instance are the ones that get reset.
		descriptorAttributes.SetToDefault();
		extendedDescriptorAttributes.SetToDefault();
		Exists_Valid = false;
	}
}

/// <summary>
/// One bool per bit of a 64-bit product option word, in bit order from ProcessDisplayClassSupported
/// (bit 0, value 1) to PeripheralCtrlSourceSelParam (bit 63).
/// </summary>
public struct ProductOptionSupportBits
{
	public bool ProcessDisplayClassSupported;
	public bool StartupClassSupported;
	public bool MVStartupClassSupported;
	public bool InBootMode;
	public bool TrendClassSupported;
	public bool GroupClassSupported;
	public bool PasswordClassSupported;
	public bool AlarmClassSupported;
	public bool BitEnumClassSupported;
	public bool FlashClassSupported;
	public bool ApplicationSetClassSupported;
	public bool RouterClassSupported;
	public bool TimeClassSupported;
	public bool SpeedProfileClassSupported;
	public bool SelectionObjectClassSupported;
	public bool HelpTextClassSupported;
	public bool MFG_DataClassSupported;
	public bool ConfigurationClassSupported;
	public bool DiagnosticClassSupported;
	public bool EnumClassSupported;
	public bool DPI_LimitsSupported;
	public bool DPI_LED_StatusSupported;
	public bool DPI_FunctionKeySupported;
	public bool ExtendedOptionBitsSupported;
	public bool FamilyCodeListSupported;
	public bool LanguageCodeListSupported;
	public bool TechSupportTextSupported;
	public bool LoBit27_DPI_Bit27;
	public bool DeviceIsPeripheral;
	public bool ParameterAccess_PW_Supported;
	public bool ParameterMax_PW_ValSupported;
	public bool CommonLogicStatusRedefSupported;
	public bool CustomDeviceFunctionSupported;
	public bool SmartListFunctionSupported;
	public bool WriteSmartListFunctionSupported;
	public bool UserSetTextFunctionSupported;
	public bool MultipleUserSetsSupported;
	public bool NVS_SaveRequired;
	public bool NVS_RecallRequired;
	public bool NVS_CommandSelectSupported;
	public bool LinkTableSupported;
	public bool MV_StartupUsesConditionals;
	public bool MV_StartupSelectionSupported;
	public bool FlashObjectSupportsStatus;
	public bool RealTimeClockSupported;
	public bool OnlyFaultInst1Supported;
	public bool OnlyAlarmInst1Supported;
	public bool StatusListFunctionSupported;
	public bool WritableStatusListSupported;
	public bool LongHelpTextSupported;
	public bool WriteLongHelpTextSupported;
	public bool ResetCommandSupported;
	public bool FaultDataSupported;
	public bool AlarmDataSupported;
	public bool FW_UUID_Supported;
	public bool ProcessDisplayBarGraphSupported;
	public bool WriteTrendFileSupported;
	public bool DeviceSerialNumberSupported;
	public bool PeripheralRefFdbkSupported;
	public bool XferBetweenUserSetsSupported;
	public bool ParameterAliasSupported;
	public bool UserSetAccessSupported;
	public bool ParameterErrorClassSupported;
	public bool PeripheralCtrlSourceSelParam;

	/// <summary>
	/// Tests each of the 64 bits with a single-bit mask and compares the result against that mask.
	/// For example, a word of 5 (bits 0 and 2) sets ProcessDisplayClassSupported and
	/// MVStartupClassSupported and leaves every other field false.
	/// </summary>
	public ProductOptionSupportBits(ulong productSupportOptions)
	{
		ProcessDisplayClassSupported = ((productSupportOptions & 1UL) == 1UL);
		StartupClassSupported = ((productSupportOptions & 2UL) == 2UL);
		MVStartupClassSupported = ((productSupportOptions & 4UL) == 4UL);
		InBootMode = ((productSupportOptions & 8UL) == 8UL);
		TrendClassSupported = ((productSupportOptions & 16UL) == 16UL);
		GroupClassSupported = ((productSupportOptions & 32UL) == 32UL);
		PasswordClassSupported = ((productSupportOptions & 64UL) == 64UL);
		AlarmClassSupported = ((productSupportOptions & 128UL) == 128UL);
		BitEnumClassSupported = ((productSupportOptions & 256UL) == 256UL);
		FlashClassSupported = ((productSupportOptions & 512UL) == 512UL);
		ApplicationSetClassSupported = ((productSupportOptions & 1024UL) == 1024UL);
		RouterClassSupported = ((productSupportOptions & 2048UL) == 2048UL);
		TimeClassSupported = ((productSupportOptions & 4096UL) == 4096UL);
		SpeedProfileClassSupported = ((productSupportOptions & 8192UL) == 8192UL);
		SelectionObjectClassSupported = ((productSupportOptions & 16384UL) == 16384UL);
		HelpTextClassSupported = ((productSupportOptions & 32768UL) == 32768UL);
		MFG_DataClassSupported = ((productSupportOptions & 65536UL) == 65536UL);
		ConfigurationClassSupported = ((productSupportOptions & 131072UL) == 131072UL);
		DiagnosticClassSupported = ((productSupportOptions & 262144UL) == 262144UL);
		EnumClassSupported = ((productSupportOptions & 524288UL) == 524288UL);
		DPI_LimitsSupported = ((productSupportOptions & 1048576UL) == 1048576UL);
		DPI_LED_StatusSupported = ((productSupportOptions & 2097152UL) == 2097152UL);
		DPI_FunctionKeySupported = ((productSupportOptions & 4194304UL) == 4194304UL);
		ExtendedOptionBitsSupported = ((productSupportOptions & 8388608UL) == 8388608UL);
		FamilyCodeListSupported = ((productSupportOptions & 16777216UL) == 16777216UL);
		LanguageCodeListSupported = ((productSupportOptions & 33554432UL) == 33554432UL);
		TechSupportTextSupported = ((productSupportOptions & 67108864UL) == 67108864UL);
		LoBit27_DPI_Bit27 = ((productSupportOptions & 134217728UL) == 134217728UL);
		DeviceIsPeripheral = ((productSupportOptions & 268435456UL) == 268435456UL);
		ParameterAccess_PW_Supported = ((productSupportOptions & 536870912UL) == 536870912UL);
		ParameterMax_PW_ValSupported = ((productSupportOptions & 1073741824UL) == 1073741824UL);
		// From bit 31 on, the masks exceed the int range, so they must keep the UL suffix to stay
		// unsigned 64-bit constants.
		CommonLogicStatusRedefSupported = ((productSupportOptions & 2147483648UL) == 2147483648UL);
		CustomDeviceFunctionSupported = ((productSupportOptions & 4294967296UL) == 4294967296UL);
		SmartListFunctionSupported = ((productSupportOptions & 8589934592UL) == 8589934592UL);
		WriteSmartListFunctionSupported = ((productSupportOptions & 17179869184UL) == 17179869184UL);
		UserSetTextFunctionSupported = ((productSupportOptions & 34359738368UL) == 34359738368UL);
		MultipleUserSetsSupported = ((productSupportOptions & 68719476736UL) == 68719476736UL);
		NVS_SaveRequired = ((productSupportOptions & 137438953472UL) == 137438953472UL);
		NVS_RecallRequired = ((productSupportOptions & 274877906944UL) == 274877906944UL);
		NVS_CommandSelectSupported = ((productSupportOptions & 549755813888UL) == 549755813888UL);
		LinkTableSupported = ((productSupportOptions & 1099511627776UL) == 1099511627776UL);
		MV_StartupUsesConditionals = ((productSupportOptions & 2199023255552UL) == 2199023255552UL);
		MV_StartupSelectionSupported = ((productSupportOptions & 4398046511104UL) == 4398046511104UL);
		FlashObjectSupportsStatus = ((productSupportOptions & 8796093022208UL) == 8796093022208UL);
		RealTimeClockSupported = ((productSupportOptions & 17592186044416UL) == 17592186044416UL);
		OnlyFaultInst1Supported = ((productSupportOptions & 35184372088832UL) == 35184372088832UL);
		OnlyAlarmInst1Supported = ((productSupportOptions & 70368744177664UL) == 70368744177664UL);
		StatusListFunctionSupported = ((productSupportOptions & 140737488355328UL) == 140737488355328UL);
		WritableStatusListSupported = ((productSupportOptions & 281474976710656UL) == 281474976710656UL);
		LongHelpTextSupported = ((productSupportOptions & 562949953421312UL) == 562949953421312UL);
		WriteLongHelpTextSupported = ((productSupportOptions & 1125899906842624UL) == 1125899906842624UL);
		ResetCommandSupported = ((productSupportOptions & 2251799813685248UL) == 2251799813685248UL);
		FaultDataSupported = ((productSupportOptions & 4503599627370496UL) == 4503599627370496UL);
		AlarmDataSupported = ((productSupportOptions & 9007199254740992UL) == 9007199254740992UL);
		FW_UUID_Supported = ((productSupportOptions & 18014398509481984UL) == 18014398509481984UL);
		ProcessDisplayBarGraphSupported = ((productSupportOptions & 36028797018963968UL) == 36028797018963968UL);
		WriteTrendFileSupported = ((productSupportOptions & 72057594037927936UL) == 72057594037927936UL);
		DeviceSerialNumberSupported = ((productSupportOptions & 144115188075855872UL) == 144115188075855872UL);
		PeripheralRefFdbkSupported = ((productSupportOptions & 288230376151711744UL) == 288230376151711744UL);
		XferBetweenUserSetsSupported = ((productSupportOptions & 576460752303423488UL) == 576460752303423488UL);
		ParameterAliasSupported = ((productSupportOptions & 1152921504606846976UL) == 1152921504606846976UL);
		UserSetAccessSupported = ((productSupportOptions & 2305843009213693952UL) == 2305843009213693952UL);
		ParameterErrorClassSupported = ((productSupportOptions & 4611686018427387904UL) == 4611686018427387904UL);
		// Bit 63 is the top bit of the word. With it, each of the 64 bits has its own field, so no
		// part of the input is dropped.
		PeripheralCtrlSourceSelParam = ((productSupportOptions & 9223372036854775808UL) == 9223372036854775808UL);
	}

	/// <summary>
	/// Rebuilds the word by ORing in the same mask each field was read from. ToULong on a struct
	/// built from a word x therefore returns x for every x. Changing a mask in one method but not
	/// the other breaks that round trip.
	/// </summary>
	public ulong ToULong()
	{
		// Starts from 0, so a struct with every flag false, including one from the default
		// constructor, yields 0.
		ulong SupportOptions = 0UL;

		if (ProcessDisplayClassSupported) 	    SupportOptions |= 1UL;
		if (StartupClassSupported) 		        SupportOptions |= 2UL;
		if (MVStartupClassSupported) 		    SupportOptions |= 4UL;
		if (InBootMode) 		                SupportOptions |= 8UL;
		if (TrendClassSupported) 		        SupportOptions |= 16UL;
		if (GroupClassSupported)  		        SupportOptions |= 32UL;
		if (PasswordClassSupported) 		    SupportOptions |= 64UL;
		if (AlarmClassSupported) 		        SupportOptions |= 128UL;
		if (BitEnumClassSupported) 		        SupportOptions |= 256UL;
		if (FlashClassSupported) 		        SupportOptions |= 512UL;
		if (ApplicationSetClassSupported) 	    SupportOptions |= 1024UL;
		if (RouterClassSupported)               SupportOptions |= 2048UL;
		if (TimeClassSupported) 		        SupportOptions |= 4096UL;
		if (SpeedProfileClassSupported)  		SupportOptions |= 8192UL; 
		if (SelectionObjectClassSupported)  	SupportOptions |= 16384UL;
		if (HelpTextClassSupported) 		    SupportOptions |= 32768UL;
		if (MFG_DataClassSupported) 		    SupportOptions |= 65536UL;
		if (ConfigurationClassSupported) 		SupportOptions |= 131072UL;
		if (DiagnosticClassSupported) 		    SupportOptions |= 262144UL;
		if (EnumClassSupported) 		        SupportOptions |= 524288UL;
		if (DPI_LimitsSupported) 		        SupportOptions |= 1048576UL;
		if (DPI_LED_StatusSupported) 		    SupportOptions |= 2097152UL;
		if (DPI_FunctionKeySupported) 		    SupportOptions |= 4194304UL;
		if (ExtendedOptionBitsSupported) 	    SupportOptions |= 8388608UL;
		if (FamilyCodeListSupported) 		    SupportOptions |= 16777216UL;
		if (LanguageCodeListSupported) 		    SupportOptions |= 33554432UL;
		if (TechSupportTextSupported) 		    SupportOptions |= 67108864UL;
		if (LoBit27_DPI_Bit27) 		            SupportOptions |= 134217728UL;
		if (DeviceIsPeripheral) 		        SupportOptions |= 268435456UL;
		if (ParameterAccess_PW_Supported) 	    SupportOptions |= 536870912UL;
		if (ParameterMax_PW_ValSupported) 	    SupportOptions |= 1073741824UL;
		if (CommonLogicStatusRedefSupported) 	SupportOptions |= 2147483648UL;
		if (CustomDeviceFunctionSupported) 	    SupportOptions |= 4294967296UL;
		if (SmartListFunctionSupported) 	    SupportOptions |= 8589934592UL;
		if (WriteSmartListFunctionSupported) 	SupportOptions |= 17179869184UL;
		if (UserSetTextFunctionSupported) 	    SupportOptions |= 34359738368UL;
		if (MultipleUserSetsSupported) 		    SupportOptions |= 68719476736UL;
		if (NVS_SaveRequired) 		 	        SupportOptions |= 137438953472UL;
		if (NVS_RecallRequired) 		        SupportOptions |= 274877906944UL;
		if (NVS_CommandSelectSupported) 	    SupportOptions |= 549755813888UL;
		if (LinkTableSupported) 		        SupportOptions |= 1099511627776UL;
		if (MV_StartupUsesConditionals) 	    SupportOptions |= 2199023255552UL;
		if (MV_StartupSelectionSupported) 	    SupportOptions |= 4398046511104UL;
		if (FlashObjectSupportsStatus) 		    SupportOptions |= 8796093022208UL;
		if (RealTimeClockSupported) 		    SupportOptions |= 17592186044416UL;
		if (OnlyFaultInst1Supported) 		    SupportOptions |= 35184372088832UL;
		if (OnlyAlarmInst1Supported) 		    SupportOptions |= 70368744177664UL;
		if (StatusListFunctionSupported) 	    SupportOptions |= 140737488355328UL;
		if (WritableStatusListSupported) 	    SupportOptions |= 281474976710656UL;
		if (LongHelpTextSupported) 		        SupportOptions |= 562949953421312UL;
		if (WriteLongHelpTextSupported) 	    SupportOptions |= 1125899906842624UL;
		if (ResetCommandSupported) 		        SupportOptions |= 2251799813685248UL;
		if (FaultDataSupported) 		        SupportOptions |= 4503599627370496UL;
		if (AlarmDataSupported) 		        SupportOptions |= 9007199254740992UL;
		if (FW_UUID_Supported) 		            SupportOptions |= 18014398509481984UL;
		if (ProcessDisplayBarGraphSupported) 	SupportOptions |= 36028797018963968UL;
		if (WriteTrendFileSupported) 		    SupportOptions |= 72057594037927936UL;
		if (DeviceSerialNumberSupported) 		SupportOptions |= 144115188075855872UL;
		if (PeripheralRefFdbkSupported) 		SupportOptions |= 288230376151711744UL;
		if (XferBetweenUserSetsSupported) 		SupportOptions |= 576460752303423488UL;
		if (ParameterAliasSupported) 		    SupportOptions |= 1152921504606846976UL;
		if (UserSetAccessSupported) 		    SupportOptions |= 2305843009213693952UL;
		if (ParameterErrorClassSupported) 		SupportOptions |= 4611686018427387904UL;
		if (PeripheralCtrlSourceSelParam) 		SupportOptions |= 9223372036854775808UL;
		
		return SupportOptions;
    }

}

/// <summary>
/// One bool per bit for the low 16 bits of an extended option word, from SecurityAwareDevice (bit
/// 0) to PortVerificationObjectSupported (bit 15).
/// </summary>
public struct ExtendedProductOptionSupportBits
{
	public bool SecurityAwareDevice;
	public bool SecurityEnabledDevice;
	public bool DPI_IO_ReferenceObjectSupported;
	public bool DPI_RAM_ParameterValueSupported;
	public bool InternationalStringsSupported;
	public bool VirtualAccessSupported;
	public bool DeviceHasRealObjects;
	public bool DeviceHasVirtualObjects;
	public bool DeviceLogixSupported;
	public bool RatingTableObjectSupported;
	public bool DeviceObjectKeySupported;
	public bool SafetyObjectsSupported;
	public bool CIPSafetySupported;
	public bool CIPAccessObjectSupported;
	public bool UnhiddenParameterListSupported;
	public bool PortVerificationObjectSupported;

	/// <summary>
	/// The parameter shares the struct's name, so inside the body that name refers to the ulong
	/// argument. Bits 16 to 63 are ignored. For example, 0x10003 sets only SecurityAwareDevice and
	/// SecurityEnabledDevice, and bit 16 has no effect.
	/// </summary>
	public ExtendedProductOptionSupportBits(ulong ExtendedProductOptionSupportBits)
	{
		SecurityAwareDevice = ((ExtendedProductOptionSupportBits & 1UL) == 1UL);
		SecurityEnabledDevice = ((ExtendedProductOptionSupportBits & 2UL) == 2UL);
		DPI_IO_ReferenceObjectSupported = ((ExtendedProductOptionSupportBits & 4UL) == 4UL);
		DPI_RAM_ParameterValueSupported = ((ExtendedProductOptionSupportBits & 8UL) == 8UL);
		InternationalStringsSupported = ((ExtendedProductOptionSupportBits & 16UL) == 16UL);
		VirtualAccessSupported = ((ExtendedProductOptionSupportBits & 32UL) == 32UL);
		DeviceHasRealObjects = ((ExtendedProductOptionSupportBits & 64UL) == 64UL);
		DeviceHasVirtualObjects = ((ExtendedProductOptionSupportBits & 128UL) == 128UL);
		DeviceLogixSupported = ((ExtendedProductOptionSupportBits & 256UL) == 256UL);
		RatingTableObjectSupported = ((ExtendedProductOptionSupportBits & 512UL) == 512UL);
		DeviceObjectKeySupported = ((ExtendedProductOptionSupportBits & 1024UL) == 1024UL);
		SafetyObjectsSupported = ((ExtendedProductOptionSupportBits & 2048UL) == 2048UL);
		CIPSafetySupported = ((ExtendedProductOptionSupportBits & 4096UL) == 4096UL);
		CIPAccessObjectSupported = ((ExtendedProductOptionSupportBits & 8192UL) == 8192UL);
		UnhiddenParameterListSupported = ((ExtendedProductOptionSupportBits & 16384UL) == 16384UL);
		PortVerificationObjectSupported = ((ExtendedProductOptionSupportBits & 32768UL) == 32768UL);
	}

}



/// <summary>
/// Identifies a parameter by port, number and ParameterType. Every property is get-only and the
/// fields are assigned only in constructors, so an instance keeps its identity once built.
/// DebuggerStepThrough makes the debugger step over its members, and DebuggerDisplay shows port,
/// number and type when the instance is inspected.
/// </summary>
[Serializable, Description("Chooses a parameter for use with DeviceAccess")]
[TypeConverter(typeof(Parameter_TypeConverter))]
[DebuggerDisplay("pt {m_port}; par {m_number}; {Type}")]
[DebuggerStepThrough]
public class ParameterID : ISerializable
{

	#region private Fields

	/// <summary>
	/// Port and number get no range checks when they are assigned; IsValid is where their ranges
	/// are tested.
	/// </summary>
	int m_port = 0;
	int m_number = 0;

	private ParameterType m_type = ParameterType.RealParameter;

	/// <summary>
	/// Version written with every serialized instance. The deserializing constructor refuses data
	/// whose version is greater than this.
	/// </summary>
	private const uint m_Version = 1u;
	/// <summary>
	/// Key names used in SerializationInfo. GetObjectData writes the version and type under the
	/// literals "v" and "t", and the deserializing constructor reads the version as "v". Those
	/// literals must stay equal to m_Version_NAME and m_type_NAME.
	/// </summary>
	private const string m_type_NAME = "t";
	private const string m_port_NAME = "P";
	private const string m_number_NAME = "P#";
	private const string m_Version_NAME = "v";

	#endregion

	#region public properties
		
	[Description("the type of parameter"), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public ParameterType Type
	{
		get { return m_type; }
	}

	/// <summary>
	/// True when the type shares a bit with VirtualParameter. The test is a bitwise AND rather than
	/// equality, so combined types carrying that bit also count.
	/// </summary>
	[Description("Whether this parameter is 'real'"), NotifyParentProperty(true), DefaultValue(false), DesignOnly(true)]
	public bool Virtual
	{
		get { return (m_type & ParameterType.VirtualParameter) != 0;}
	}

	/// <summary>
	/// The same bitwise test, applied against RealDiagnostic.
	/// </summary>
	[Description("Whether this parameter is a Diagnostic Item"), NotifyParentProperty(true), DefaultValue(false), DesignOnly(true)]
	public bool Diagnostic
	{
		get { return (m_type & ParameterType.RealDiagnostic) !=0;}
	}

	[Description("the port that the parameter belongs to"), NotifyParentProperty(true), DefaultValue(0), DesignOnly(true)]
	public int Port
	{
		get { return m_port; }
	}

	[Description("the number of the parameter"), NotifyParentProperty(true), DefaultValue(0), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DesignOnly(true)]
	public int Number
	{
		get { return m_number; }
	}
	#endregion
	#region Constructors
	/// <summary>
	/// Leaves the field initializer values: port 0, number 0 and RealParameter. Such an instance
	/// fails IsValid because its number is 0.
	/// </summary>
	public ParameterID()
	{
	}
	/// <summary>
	/// Stores the three values as given, with no range checks.
	/// </summary>
	public ParameterID(int port, int number, ParameterType type)
	{
		m_port = port;
		m_number = number;
		m_type = type;
	}
	/// <summary>
	/// Maps the two flags to a type. Both true gives VirtualDiagnostic, only bVirtual gives
	/// VirtualParameter, only bDiagnostic gives RealDiagnostic, and neither gives RealParameter.
	/// </summary>
	public ParameterID(int port, int number, bool bDiagnostic, bool bVirtual)
	{
		m_port = port;
		m_number = number;
		if (bVirtual && bDiagnostic)
		{
			m_type = ParameterType.VirtualDiagnostic;
		}
		else if (bVirtual)
		{
			m_type = ParameterType.VirtualParameter;
		}
		else if (bDiagnostic)
		{
			m_type = ParameterType.RealDiagnostic;
		}
		else
		{
			m_type = ParameterType.RealParameter;
		}
	}
	#endregion
	#region Equality members

	/// <summary>
	/// Packs the three identity fields into one int: number in bits 0-15, port in bits 16-23 and
	/// type from bit 24 up. For port 2 and number 300, the low 24 bits are 300 + 2*65536 = 131372.
	/// Numbers above 65535 or ports above 255 lose their high bits, so distinct IDs can share a
	/// hash. Equal IDs always hash alike, because only the compared fields are used.
	/// </summary>
	public override int GetHashCode()
	{
		int hash = Number & 0xffff;

		hash = hash | ((Port & 0xff) << 16);
		hash = hash | (((int)Type) << 24);

		return hash;
	}

	/// <summary>
	/// Equal when obj is a ParameterID, or a type derived from it, with the same number, port and
	/// type. Null or any other type gives false.
	/// </summary>
	public override bool Equals(object obj)
	{

		ParameterID other = obj as ParameterID;
		return other != null && other.m_number == m_number && other.m_port == m_port && other.m_type == m_type;
	}

	/// <summary>
	/// Value equality that also accepts nulls. The same reference, including two nulls, is equal;
	/// exactly one null is unequal; otherwise the three fields decide. The casts to object keep the
	/// null tests from calling this operator recursively.
	/// </summary>
	public static bool operator ==(ParameterID param1, ParameterID param2)
	{
		// cheap test first
		if ((object)param1 == (object)param2) 
			return true;

		if((object)param1 == null || (object)param2 == null)
			return false;

		return param1.m_number == param2.m_number && param1.m_port == param2.m_port && param1.m_type == param2.m_type;
	}

	/// <summary>
	/// Defined as the negation of ==, so the two operators cannot disagree.
	/// </summary>
	public static bool operator !=(ParameterID param1, ParameterID param2)
	{
		return !(param1 == param2);
	}


	#endregion
	
	#region Public members
	/// <summary>
	/// True only when the number is positive, the port lies from 0 to DeviceAccess.PortCount - 1,
	/// and the type is nonzero. For example, if PortCount is 6, ports 0 to 5 pass and port 6 fails.
	/// </summary>
	[Browsable(false)]
	public bool IsValid
	{
		get { return (m_number > 0) && ((m_port >= 0) && (m_port < ZenmeTro.DeviceAccess.PortCount)) && (m_type != 0); }
	}

	/// <summary>
	/// Joins the port prefix, which is empty for port 0 or below, with the number inserted into the
	/// type-specific resource format string.
	/// </summary>
	public override string ToString()
	{
		string str = PortString;
		str += string.Format(NumberFormatString, Number);

		return str;
	}

	/// <summary>
	/// Formats a range using the first argument's port and type; only the Number of max is read.
	/// For numbers 10 and 20, the text "10 - 20" is passed to the format string as its argument.
	/// </summary>
	public static string RangeToString(ParameterID port_min , ParameterID max)
	{
		string str = port_min.PortString;
		string arg = port_min.Number.ToString() + " - " + max.Number.ToString();
		str += string.Format(port_min.NumberFormatString, arg);

		return str;

	}

	/// <summary>
	/// Lists the first ID's number, then each extra number, separated by the current UI culture's
	/// list separator plus a space. With a comma separator, numbers 5, 7 and 9 give "5, 7, 9". Port
	/// and type come only from the first argument. With no extra IDs, only the first number
	/// appears; a null array or a null element throws a NullReferenceException.
	/// </summary>
	public static string GroupToString(ParameterID port_type_first, params ParameterID[] parameters)
	{
		string str = port_type_first.PortString;
		string rest = port_type_first.Number.ToString();
		string sep = System.Globalization.CultureInfo.CurrentUICulture.TextInfo.ListSeparator;

		for (int i = 0; i < parameters.Length; i++)
		{
			rest += sep + " " + parameters[i].Number.ToString();
		}

		str += string.Format(port_type_first.NumberFormatString, rest);

		return str;
	}

	#endregion

	#region private helper functions
	/// <summary>
	/// Localized port prefix ending in the list separator and a space, produced only when Port is
	/// greater than 0. Port 0 and negative ports give an empty string, so the number text stands
	/// alone.
	/// </summary>
	private string PortString
	{
		get
		{
			if (Port > 0)
			{
				return String.Format(ZenmeTroResource.PortNumber, Port) + System.Globalization.CultureInfo.CurrentUICulture.TextInfo.ListSeparator + " ";
			}
			return "";
		}
	}

	/// <summary>
	/// Picks the resource format string by type. Both diagnostic types share one, VirtualParameter
	/// has its own, and RealParameter or any other value falls through to the ParameterNumber
	/// format.
	/// </summary>
	private string NumberFormatString
	{
		get
		{
			switch (Type)
			{
				case ParameterType.RealDiagnostic:
			case ParameterType.VirtualDiagnostic:
				return ZenmeTroResource.DiagnsoticItemNumber;
				case ParameterType.VirtualParameter:
				return ZenmeTroResource.HostParameterNumber;
				case ParameterType.RealParameter:
				default:
				return ZenmeTroResource.ParameterNumber;
			}

		}
	}

	/// <summary>
	/// Deserialization constructor used through ISerializable. It reads the version first, so data
	/// marked with a version greater than m_Version is rejected with an exception before any field
	/// is read.
	/// </summary>
	private ParameterID(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
	{
		if (info == null)
			throw new System.ArgumentException("info");
		UInt32 version = info.GetUInt32("v");

		if (version > m_Version)
			throw new System.Exception();

		// Values are looked up by key name, so the order of these reads does not have to match the
		// order of writes in GetObjectData.
		m_type = (ParameterType)info.GetValue(m_type_NAME, typeof(ParameterType));
		m_port = info.GetInt32(m_port_NAME);
		m_number = info.GetInt32(m_number_NAME);
	}




	#endregion
	#region ISerializable Members

	/// <summary>
	/// Writes the version and the three identity fields under the same keys the deserializing
	/// constructor reads. The LinkDemand requires callers to hold the serialization formatter
	/// permission.
	/// </summary>
	[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
	void ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, StreamingContext context)
	{
		if (info == null)
			throw new System.ArgumentException("info");

		info.AddValue("v", m_Version);
		info.AddValue("t", m_type);
		info.AddValue(m_port_NAME, m_port);
		info.AddValue(m_number_NAME, m_number);
	}
	#endregion
}

/// <summary>
/// Pairs a ParameterID with its value in two forms, an int internal value and a string engineering
/// value, plus a linked ParameterID. All four are set only by the constructor and exposed
/// read-only.
/// </summary>
public class ParameterValue_ID
{
    private ParameterID m_parameterID;
	private int m_internalValue;
	private string m_engineeringValue;
	private ParameterID m_parameterLink;

    public ParameterID ParameterID
    {
        get { return m_parameterID; }
    }

	public int InternalValue
	{
		get { return m_internalValue; }
	}

    public string EngineeringValue
    {
        get { return m_engineeringValue; }
    }

	public ParameterID ParameterLink
	{
		get { return m_parameterLink; }
	}

    /// <summary>
    /// Stores the arguments as given, with no null or consistency checks, so null references are
    /// kept as passed.
    /// </summary>
    public ParameterValue_ID(ParameterID parameterID, string strEngValue, int nInternalValue, ParameterID parameterLink)
    {
        m_parameterID = parameterID;
		m_engineeringValue = strEngValue;
		m_internalValue = nInternalValue;
		m_parameterLink = parameterLink;
    }
}

/// <summary>
/// Pairs a ParameterID with its name text. Both are fixed at construction and exposed read-only.
/// </summary>
public class ParameterName_ID
{
    private ParameterID m_parameterID;
    private string m_Name;

    public ParameterID ParameterID
    {
        get { return m_parameterID; }
    }

    public string Name
    {
        get { return m_Name; }
    }

    /// <summary>
    /// Stores both arguments unchecked, so a null ID or name is kept as passed.
    /// </summary>
    public ParameterName_ID(ParameterID parameterID, string name)
    {
        m_parameterID = parameterID;
        m_Name = name;
    }
}
}
