using System;
namespace ZenmeTro
{

#region Structures
/// <summary>
/// Offline parameter snapshot with limits, scaling links and the values read. Scaled values follow
/// the formula chosen by nFormulaNumber. For example, formula 4 with A = 500, Multiplier 3, Divisor
/// 2 and Base 10 gives 500*3/2 + 10 = 760.
/// </summary>
public struct structFullParameterOfflineInfo {
	/// <summary>
	/// Version number .. not currently used but may become useful with future changes to this structure
	/// Currently valid values: 1..FFFE, with 0xFFFF reserved for unknown future use, and a Null_Version 
	/// value of 1 to indicate structure is populated with default (garbage) values.
	/// </summary>
	public int nVersion;

	#region Descriptors
	/// <summary>
	/// Structure containing the various ascribed attributes of the device parameter
	/// </summary>
	public structParameterDescriptorAttributes descriptorAttributes;
	#endregion
	#region Min, Max, and Defaults
	/// <summary>
	/// Minimum "internal/raw" value of the parameter
	/// </summary>
	public int nMinValue;
	/// <summary>
	/// Maxiumum "internal/raw" value of the parameter
	/// </summary>
	public int nMaxValue;
	/// <summary>
	/// Default "internal/raw" value of the parameter
	/// </summary>
	public int nDefaultValue;
	#endregion
	#region Text Info

	/// <summary>
	/// Text string of the parameter "name" 
	/// </summary>
	public string strName;
	/// <summary>
	/// Text string of the parameter units "HERTZ, RPM, MM/S"
	/// </summary>
	public string strUnit;
	#endregion

	#region Parameter Numbers
	/// <summary>
	/// Instance of minimum "internal/raw" value of the parameter
	/// </summary>
	public Int16 nMinParameterInstance;
	/// <summary>
	/// Instance of maxiumum "internal/raw" value of the parameter
	/// </summary>
	public Int16 nMaxParameterInstance;
	/// <summary>
	/// Instance of default "internal/raw" value of the parameter
	/// </summary>
	public Int16 nDefautParameterInstance;

	/// <summary>
	/// Instance that contains the multiplier value
	/// </summary>
	public Int16 nMultiplierParameterInstance;
	/// <summary>
	/// Instance that contains the divisor value
	/// </summary>
	public Int16 nDivisorParameterInstance;
	/// <summary>
	/// Instance that contains the base value
	/// </summary>
	public Int16 nBaseParameterInstance;
	/// <summary>
	/// Instance that contains the offset value
	/// </summary>
	public Int16 nOffsetParameterInstance;
	/// <summary>
	/// Scaling formula used for calculating the scaled value of a parameter.
	/// (Formula 0 thru 4)
	/// Formula 0 -- NONE            = A, No Scaling
	/// Formula 1 -- A + Base        = B*A + C
	/// Formula 2 -- (A + Base)/Divisor   = (B*A + C)/D
	/// Formula 3 -- (A/Divisor) + Base   = (B*A + C)/D
	/// Formula 4 -- (A*Multiplier/Divisor) + Base = (E*A)/D + C
	/// </summary>
	public byte nFormulaNumber;

  /// <summary>
  /// Help instance of the parameter
  /// </summary>
  public UInt16 nHelpInstance;
	#endregion
	#region Values
	/// <summary>
	/// The internal value of the parameter "as read" from the device.  Used for UI display
	/// </summary>
	public int nValue;
	/// <summary>
	/// Unit multiplier
	/// </summary>
	public Int16 nMultiplier;
	/// <summary>
	/// Unit divisor
	/// </summary>
	public Int16 nDivisor;
	/// <summary>
	/// Unit base
	/// </summary>
	public Int16 nBase;
	/// <summary>
	/// Unit offset
	/// </summary>
	public Int16 nOffset;
	#endregion
	#region NON-IDX parameters
	/// <summary>
	/// Contains additional descriptor attributes (not normally available in the IDF descriptor attributes.
	/// It combines these 'extra' attributes into a structure that can be passed in this struct.
	/// </summary>
	public ExtendedDescriptorAttributes extendedDescriptorAttributes;
	#endregion
	#region INTERNAL-USE ONLY
	/// <summary>
	/// Exists and Valid flag .. internal use only, shouldn't be used by client applications 
	/// </summary>
	public bool Exists_Valid;
	#endregion
}
#endregion
}

namespace ZenmeTro {
  #region Delegates

  /// <summary>
  /// CommLost Event Handler
  /// </summary>
  /// <param name="sender">sending object</param>
  /// <param name="e">arguments for event</param>
  public delegate void CommLostEventHandler(object sender, CommLostEventArgs e);
  #endregion
  #region Enumerations
  /// <summary>
  /// Access modes
  /// </summary>
  public enum AccessModes
  {
    /// <summary>
    /// Zero is Undefined, so a default-initialised field reads as no access mode set.
    /// </summary>
    Undefined = 0,
    ReadWrite = 1,
    ReadOnly = 2,
    /// <summary>
    /// The device is reached as a module through another one (the PF755 reset page asks for it)
    /// </summary>
    MIModule = 3,
  }

  /// <summary>
  /// Brand codes of the device vendors
  /// </summary>
  public enum BrandCodes
  {
    /// <summary>
    /// The values are distinct powers of two, so they can be combined as bits. The enum has no
    /// Flags attribute, however.
    /// </summary>
    MileDex = 0x01,
    RelianceElectric = 0x02,
    VTAC = 0x04,
    FenlevioSamsungAutomation = 0x08,
    SprecherAndSchuh = 0x10,
  }

  /// <summary>
  /// This enum allows the client to distinguish between a comm lost and a
  /// comm regained event.
  /// </summary>
  public enum CommLostTypes
	{
		/// <summary>
		/// An event was processed telling us that the driver stopped communication with a device
		/// </summary>
		CommLost = 0x01,
		/// <summary>
		/// An event was processed telling us that the driver was able to regain communication with a device
		/// </summary>
		CommRegained = 0x02,
	};
  #endregion
}

namespace ZenmeTro
{
/// <summary>
/// This enum allows the client to distinguish between a data type of a parameter
/// </summary>
public enum eRADrvDataType
{
	/// <summary>
	/// A value of zero, and so a default-initialised field, means the data type is unknown.
	/// </summary>
	_DATATYPE_UNKNOWN = 0,
	_DATATYPE_BOOL_8 = 1,
	_DATATYPE_BOOL_8_ENUM = 2,
	_DATATYPE_BOOL_16 = 3,
	_DATATYPE_BOOL_16_ENUM = 4,
	_DATATYPE_BOOL_32 = 5,
	_DATATYPE_BOOL_32_ENUM = 6,
	_DATATYPE_INT_8 = 7,
	_DATATYPE_UINT_8 = 8,
	_DATATYPE_UINT_8_ENUM = 9,
	_DATATYPE_INT_16 = 10,
	_DATATYPE_UINT_16 = 11,
	_DATATYPE_UINT_16_ENUM = 12,
	_DATATYPE_INT_32 = 13,
	_DATATYPE_UINT_32 = 14,
	_DATATYPE_UINT_32_ENUM = 15,
	_DATATYPE_REAL_32 = 16,
	_DATATYPE_CHAR = 17,
	// The same types under the names that the trend wizard's pages use: BITS are bit fields whose
	// bits have names, BYTE/WORD/DWORD bit fields without names.
	VL_BITS_08 = _DATATYPE_BOOL_8_ENUM,
	VL_BYTE = _DATATYPE_BOOL_8,
	VL_BITS_16 = _DATATYPE_BOOL_16_ENUM,
	VL_WORD = _DATATYPE_BOOL_16,
	VL_BITS_32 = _DATATYPE_BOOL_32_ENUM,
	VL_DWORD = _DATATYPE_BOOL_32,
	REAL = _DATATYPE_REAL_32,
	VL_ENUM = _DATATYPE_UINT_8_ENUM,
	WORD_ENUM = _DATATYPE_UINT_16_ENUM,
	VL_WORD_ENUM = _DATATYPE_UINT_32_ENUM,
	VL_SIGNED_BYTE = _DATATYPE_INT_8,
	VL_BYTE_INTEGER = _DATATYPE_UINT_8,
	VL_SIGNED_INTEGER = _DATATYPE_INT_16,
	VL_INTEGER = _DATATYPE_UINT_16,
	VL_SIGNED_DWORD = _DATATYPE_INT_32,
	VL_DWORD_INTEGER = _DATATYPE_UINT_32,
}
}
