/*
 * Turns one semicolon-separated text record into a drive parameter and derives its flags and
 * packed descriptor from that record. The constructor reads 23 positional fields and parses the
 * hex-coded value, limit, flag and scaling strings into unsigned numbers. It then builds
 * ParameterDescriptor in a fixed order: UnPackAttributeFlags first, then AddDataTypeToDescriptor,
 * then the access level, then the precision. After construction, SetUserParameterData can
 * overwrite the current value, and SetParamSelectionList can fill the selection list. CreateDummy
 * instead builds a "Reserved" placeholder through the protected constructor, without any parsing.
 */
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class SParameter
  {
    public string strRawParameterData;
    /// <summary>
    /// Current raw value. The constructor starts it at dwInitValue, and SetUserParameterData
    /// replaces it with the user-supplied hex value.
    /// </summary>
    public uint dwValue;
    public int nSourceParameter;
    public string strParameterAlias;
    public string strParameterComment;
    public List<KeyValuePair<byte, string>> EnumData;
    public int nParameterNumber;
    public string strParameterName;
    public string strEngUnits;
    public string strInitValue;
    public string strMinValue;
    public string strMaxValue;
    public DtlsDataType nDataType;
    public string strAttributeFlags;
    public int nAccessLevel;
    public int nHelpInstance;
    public uint dwInitValue;
    public uint dwMinValue;
    public uint dwMaxValue;
    public uint dwAttributeFlags;
    public int nMinScaleParameter;
    public int nMaxScaleParameter;
    public int nDefaultScaleParameter;
    public int nMultParameter;
    public int nDivParameter;
    public int nBaseParameter;
    public int nOffsetParameter;
    public string strMultValue;
    public string strDivValue;
    public string strBaseValue;
    public string strOffsetValue;
    public int nConversionCode;
    public int nPrecision;
    public uint dwMultValue;
    public uint dwDivValue;
    public uint dwBaseValue;
    public uint dwOffsetValue;
    public bool bNotSigned;
    public bool bHidden;
    public bool bLinkable;
    public bool bEEFlag;
    public bool bEnumerated;
    public bool bWrite;
    public bool bRunEdit;
    public bool bValueIsParameter;
    public bool bReserved1;
    public bool bParameterExists;
    public bool bUnicodeText;
    public bool bFormulaLinks;
    public bool bWritableEnum;
    public bool bEdit;
    public bool bBitEnumerated;
    public bool bRead;
    public bool bKeyParameter;
    public bool bSink;
    public bool bSource;
    public bool bEnhancedBitEnum;
    public bool bEnhancedEnum;
    public bool bDownloadFlag;
    public bool bUsesExtendedDescriptor;
    public bool bAlwaysUploadDownloadFlag;
    public bool bLinked;
    public bool bDependantParameter;
    public string strIndirectZeroText;
    /// <summary>
    /// Stays 0 unless set from outside this class, for example by
    /// Stream_BaseParameterData.SetExtendedParameterData.
    /// </summary>
    public DpiParameterExtendedDescriptor ParameterExtendedDescriptor;
    /// <summary>
    /// Packed bit set built only by ORing and masking in the private Add* helpers and in
    /// UnPackAttributeFlags, so its final value depends on their call order in the constructor.
    /// </summary>
    public DpiParameterDescriptor ParameterDescriptor;
    /// <summary>
    /// Null until SetParamSelectionList runs. After that it is a list, which is empty when the
    /// input was "@".
    /// </summary>
    public List<ushort> paramSelectionList;
    public bool IsEnumerated
    {
      get
      {
        return bEnumerated;
      }
    }
    public bool IsBitEnumerated
    {
      get
      {
        return bBitEnumerated;
      }
    }
    /// <summary>
    /// Empty fields are dropped by the split, so every one of the 23 fields must be non-empty for
    /// the positions to line up. Fewer than 23 non-empty fields throws IndexOutOfRangeException,
    /// and a non-numeric field throws FormatException.
    /// </summary>
    public SParameter(string strParameterData)
    {
      // These four are set before the early return, so even a blank record leaves the descriptors
      // at 0 and the indirect text non-null.
      this.paramSelectionList = (List<ushort>) null;
      this.ParameterExtendedDescriptor = (DpiParameterExtendedDescriptor) 0;
      this.strIndirectZeroText = string.Empty;
      this.ParameterDescriptor = (DpiParameterDescriptor) 0;
      this.strRawParameterData = strParameterData;
      string[] fields = this.strRawParameterData.Split(new char[1]
      {
        ';'
      }, StringSplitOptions.RemoveEmptyEntries);
      // A record with no non-empty fields leaves every other field at its default: strings null,
      // numbers 0, flags false.
      if (fields.Length == 0)
        return;
      this.nParameterNumber = int.Parse(fields[0], (IFormatProvider) CultureInfo.InvariantCulture);
      this.strParameterName = fields[1];
      this.strEngUnits = fields[2];
      this.strInitValue = fields[3];
      this.strMinValue = fields[4];
      this.strMaxValue = fields[5];
      this.nDataType = (DtlsDataType) int.Parse(fields[6], (IFormatProvider) CultureInfo.InvariantCulture);
      this.strAttributeFlags = fields[7];
      this.nAccessLevel = int.Parse(fields[8], (IFormatProvider) CultureInfo.InvariantCulture);
      this.nHelpInstance = int.Parse(fields[9], (IFormatProvider) CultureInfo.InvariantCulture);
      this.nMinScaleParameter = int.Parse(fields[10], (IFormatProvider) CultureInfo.InvariantCulture);
      this.nMaxScaleParameter = int.Parse(fields[11], (IFormatProvider) CultureInfo.InvariantCulture);
      this.nDefaultScaleParameter = int.Parse(fields[12], (IFormatProvider) CultureInfo.InvariantCulture);
      this.nMultParameter = int.Parse(fields[13], (IFormatProvider) CultureInfo.InvariantCulture);
      this.nDivParameter = int.Parse(fields[14], (IFormatProvider) CultureInfo.InvariantCulture);
      this.nBaseParameter = int.Parse(fields[15], (IFormatProvider) CultureInfo.InvariantCulture);
      this.nOffsetParameter = int.Parse(fields[16], (IFormatProvider) CultureInfo.InvariantCulture);
      this.strMultValue = fields[17];
      this.strDivValue = fields[18];
      this.strBaseValue = fields[19];
      this.strOffsetValue = fields[20];
      this.nConversionCode = int.Parse(fields[21], (IFormatProvider) CultureInfo.InvariantCulture);
      this.nPrecision = int.Parse(fields[22], (IFormatProvider) CultureInfo.InvariantCulture);
      // These strings are hex without a prefix. For example, "00FF" gives 255, while "0x00FF"
      // would throw FormatException.
      this.dwInitValue = uint.Parse(this.strInitValue, NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
      this.dwMinValue = uint.Parse(this.strMinValue, NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
      this.dwMaxValue = uint.Parse(this.strMaxValue, NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
      this.dwAttributeFlags = uint.Parse(this.strAttributeFlags, NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
      this.dwMultValue = uint.Parse(this.strMultValue, NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
      this.dwDivValue = uint.Parse(this.strDivValue, NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
      this.dwBaseValue = uint.Parse(this.strBaseValue, NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
      this.dwOffsetValue = uint.Parse(this.strOffsetValue, NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
      // For REAL parameters, the four scaling words are passed through Math2.ToSinglePreserveBits
      // before storage. The init, min and max words are left unchanged.
      if (this.nDataType == DtlsDataType.REAL)
      {
        this.dwMultValue = (uint) Math2.ToSinglePreserveBits(this.dwMultValue);
        this.dwDivValue = (uint) Math2.ToSinglePreserveBits(this.dwDivValue);
        this.dwBaseValue = (uint) Math2.ToSinglePreserveBits(this.dwBaseValue);
        this.dwOffsetValue = (uint) (int) Math2.ToSinglePreserveBits(this.dwOffsetValue);
      }
      // The value starts equal to the initial value until user data overwrites it.
      this.dwValue = this.dwInitValue;
      // This order matters: the data-type step only clears its own mask bits and then ORs its
      // code, and the access-level and precision steps only OR. Running them in a different order
      // changes which bits survive.
      this.UnPackAttributeFlags();
      this.AddDataTypeToDescriptor();
      this.AddAccessLevelToDescriptor();
      this.AddDecimalPlacesToDescriptor();
    }
    /// <summary>
    /// Shifts the access level into place at bit 22 and ORs it in without masking. For example,
    /// nAccessLevel 3 gives 3 &lt;&lt; 22 = 12582912.
    /// </summary>
    private void AddAccessLevelToDescriptor()
    {
      DpiParameterDescriptor parameterDescriptor = this.ParameterDescriptor;
      int accessLevelBits = this.nAccessLevel << 22;
      DpiParameterDescriptor accessLevelDescriptor = (DpiParameterDescriptor) accessLevelBits;
      this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) parameterDescriptor | (uint) accessLevelDescriptor);
    }
    /// <summary>
    /// Shifts the precision to bit 12 and ORs it in without masking. For example, nPrecision 2
    /// gives 2 &lt;&lt; 12 = 8192.
    /// </summary>
    private void AddDecimalPlacesToDescriptor()
    {
      DpiParameterDescriptor parameterDescriptor = this.ParameterDescriptor;
      int precisionBits = this.nPrecision << 12;
      DpiParameterDescriptor precisionDescriptor = (DpiParameterDescriptor) precisionBits;
      this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) parameterDescriptor | (uint) precisionDescriptor);
    }
    /// <summary>
    /// Each recognised type first clears the bits of its own constant, using AND with that constant
    /// XOR uint.MaxValue, and then ORs in a per-type code. A type not listed here, such as UNKNOWN,
    /// leaves the descriptor unchanged.
    /// </summary>
    private void AddDataTypeToDescriptor()
    {
      DpiParameterDescriptor parameterDescriptor;
      switch (this.nDataType)
      {
        // BOOL_8 only clears its mask and adds no code, so its code bits stay 0.
        case DtlsDataType.BOOL_8:
          uint bool8ClearBits = 458759;
          uint bool8KeepMask = bool8ClearBits ^ uint.MaxValue;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) this.ParameterDescriptor & bool8KeepMask);
          break;
        case DtlsDataType.BOOL_16:
          uint bool16ClearBits = 458758;
          uint bool16KeepMask = bool16ClearBits ^ uint.MaxValue;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) this.ParameterDescriptor & bool16KeepMask);
          uint bool16Code = 1;
          parameterDescriptor = this.ParameterDescriptor;
          DpiParameterDescriptor bool16Descriptor = (DpiParameterDescriptor) bool16Code;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) parameterDescriptor | (uint) bool16Descriptor);
          break;
        case DtlsDataType.BYTE:
          uint byteClearBits = 458757;
          uint byteKeepMask = byteClearBits ^ uint.MaxValue;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) this.ParameterDescriptor & byteKeepMask);
          uint byteCode = 2;
          parameterDescriptor = this.ParameterDescriptor;
          DpiParameterDescriptor byteDescriptor = (DpiParameterDescriptor) byteCode;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) parameterDescriptor | (uint) byteDescriptor);
          break;
        case DtlsDataType.WORD:
          uint wordClearBits = 458756;
          uint wordKeepMask = wordClearBits ^ uint.MaxValue;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) this.ParameterDescriptor & wordKeepMask);
          uint wordCode = 3;
          parameterDescriptor = this.ParameterDescriptor;
          DpiParameterDescriptor wordDescriptor = (DpiParameterDescriptor) wordCode;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) parameterDescriptor | (uint) wordDescriptor);
          break;
        case DtlsDataType.DWORD:
          uint dwordClearBits = 458755;
          uint dwordKeepMask = dwordClearBits ^ uint.MaxValue;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) this.ParameterDescriptor & dwordKeepMask);
          uint dwordCode = 4;
          parameterDescriptor = this.ParameterDescriptor;
          DpiParameterDescriptor dwordDescriptor = (DpiParameterDescriptor) dwordCode;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) parameterDescriptor | (uint) dwordDescriptor);
          break;
        case DtlsDataType.TCHAR:
          uint tcharClearBits = 458754;
          uint tcharKeepMask = tcharClearBits ^ uint.MaxValue;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) this.ParameterDescriptor & tcharKeepMask);
          uint tcharCode = 5;
          parameterDescriptor = this.ParameterDescriptor;
          DpiParameterDescriptor tcharDescriptor = (DpiParameterDescriptor) tcharCode;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) parameterDescriptor | (uint) tcharDescriptor);
          break;
        case DtlsDataType.REAL:
          uint realClearBits = 458753;
          uint realKeepMask = realClearBits ^ uint.MaxValue;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) this.ParameterDescriptor & realKeepMask);
          uint realCode = 6;
          parameterDescriptor = this.ParameterDescriptor;
          DpiParameterDescriptor realDescriptor = (DpiParameterDescriptor) realCode;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) parameterDescriptor | (uint) realDescriptor);
          break;
        // BOOL_32 uses a smaller clear mask than the other cases and ORs in a code wider than the
        // small values used elsewhere.
        case DtlsDataType.BOOL_32:
          uint bool32ClearBits = 393216;
          uint bool32KeepMask = bool32ClearBits ^ uint.MaxValue;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) this.ParameterDescriptor & bool32KeepMask);
          uint bool32Code = 65543;
          parameterDescriptor = this.ParameterDescriptor;
          DpiParameterDescriptor bool32Descriptor = (DpiParameterDescriptor) bool32Code;
          this.ParameterDescriptor = (DpiParameterDescriptor) ((uint) parameterDescriptor | (uint) bool32Descriptor);
          break;
      }
    }
    /// <summary>
    /// Expects at least five non-empty fields. It returns false only when the input has no
    /// non-empty fields, and it throws on fewer fields or on bad numbers.
    /// </summary>
    public bool SetUserParameterData(string strUserParameterData)
    {
      string[] fields = strUserParameterData.Split(new char[1]
      {
        ';'
      }, StringSplitOptions.RemoveEmptyEntries);
      if (fields.Length == 0)
        return false;
      // The first field must still parse as an integer, otherwise FormatException aborts before
      // any field is assigned.
      int.Parse(fields[0], (IFormatProvider) CultureInfo.InvariantCulture);
      this.nSourceParameter = int.Parse(fields[1], (IFormatProvider) CultureInfo.InvariantCulture);
      // Hex without a prefix, like the constructor's value fields. This replaces the initial value
      // set during construction.
      this.dwValue = uint.Parse(fields[2], NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
      this.strParameterAlias = fields[3];
      this.strParameterComment = fields[4];
      return true;
    }
    /// <summary>
    /// Resets the boolean flags that UnPackAttributeFlags sets. That method only ever sets flags to
    /// true, so call this first when unpacking a different flag word into the same object.
    /// </summary>
    public void ClearAttributeFlags()
    {
      this.bNotSigned = false;
      this.bHidden = false;
      this.bLinkable = false;
      this.bEEFlag = false;
      this.bEnumerated = false;
      this.bWrite = false;
      this.bRunEdit = false;
      this.bValueIsParameter = false;
      this.bReserved1 = false;
      this.bParameterExists = false;
      this.bUnicodeText = false;
      this.bFormulaLinks = false;
      this.bWritableEnum = false;
      this.bEnhancedBitEnum = false;
      this.bEnhancedEnum = false;
      this.bUsesExtendedDescriptor = false;
      this.bAlwaysUploadDownloadFlag = false;
      this.bEdit = false;
      this.bBitEnumerated = false;
      this.bRead = false;
      this.bKeyParameter = false;
      this.bSink = false;
      this.bSource = false;
      this.bLinked = false;
      this.bDependantParameter = false;
    }
    /// <summary>
    /// Several bits are inverted. When bits 1, 8, 131072 or 262144 are clear, a descriptor bit is
    /// ORed in instead. When bit 64 is clear, both a descriptor bit and bRunEdit are set. Example
    /// with dwAttributeFlags = 17: bNotSigned and bEnumerated become true. The descriptor gains 128
    /// from bit 16, plus 64, 512, 32 and 67108864 from the clear bits, a total of 67109600, and
    /// bRunEdit is set.
    /// </summary>
    public void UnPackAttributeFlags()
    {
      // The flag word is cast to int before masking, so the test on the top bit also works when
      // the value exceeds int.MaxValue.
      if (((int) this.dwAttributeFlags & 1) != 0)
        this.bNotSigned = true;
      else
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 8;
      if (((int) this.dwAttributeFlags & 2) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 16;
        this.bHidden = true;
      }
      if (((int) this.dwAttributeFlags & 4) != 0)
        this.bLinkable = true;
      if (((int) this.dwAttributeFlags & 8) != 0)
        this.bEEFlag = true;
      else
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 64;
      if (((int) this.dwAttributeFlags & 16) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 128;
        this.bEnumerated = true;
      }
      if (((int) this.dwAttributeFlags & 32) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 256;
        this.bWrite = true;
      }
      if (((int) this.dwAttributeFlags & 64) == 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 512;
        this.bRunEdit = true;
      }
      if (((int) this.dwAttributeFlags & 128) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 1024;
        this.bValueIsParameter = true;
      }
      if (((int) this.dwAttributeFlags & 256) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 2048;
        this.bReserved1 = true;
      }
      if (((int) this.dwAttributeFlags & 512) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 524288;
        this.bParameterExists = true;
      }
      if (((int) this.dwAttributeFlags & 1024) != 0)
        this.bUnicodeText = true;
      if (((int) this.dwAttributeFlags & 2048) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 2097152;
        this.bFormulaLinks = true;
      }
      if (((int) this.dwAttributeFlags & 4096) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 33554432;
        this.bWritableEnum = true;
      }
      if (((int) this.dwAttributeFlags & 8192) != 0)
        this.bEdit = true;
      if (((int) this.dwAttributeFlags & 16384) != 0)
        this.bBitEnumerated = true;
      if (((int) this.dwAttributeFlags & 32768) != 0)
        this.bRead = true;
      if (((int) this.dwAttributeFlags & 65536) != 0)
        this.bKeyParameter = true;
      if (((int) this.dwAttributeFlags & 131072) != 0)
        this.bSink = true;
      else
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 32;
      if (((int) this.dwAttributeFlags & 262144) != 0)
        this.bSource = true;
      else
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 67108864;
      if (((int) this.dwAttributeFlags & 524288) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 134217728;
        this.bEnhancedBitEnum = true;
      }
      if (((int) this.dwAttributeFlags & 1048576) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 268435456;
        this.bEnhancedEnum = true;
      }
      if (((int) this.dwAttributeFlags & 33554432) != 0)
        this.bDownloadFlag = true;
      if (((int) this.dwAttributeFlags & 4194304) != 0)
      {
        this.ParameterDescriptor = this.ParameterDescriptor | (DpiParameterDescriptor) 1073741824;
        this.bUsesExtendedDescriptor = true;
      }
      // This is the last check, so returning early here skips nothing else.
      if (((int) this.dwAttributeFlags & 8388608) == 0)
        return;
      this.ParameterDescriptor = this.ParameterDescriptor | unchecked((DpiParameterDescriptor) int.MinValue);
      this.bAlwaysUploadDownloadFlag = true;
    }
    /// <summary>
    /// Entries are comma-separated decimal numbers. Each must fit in a ushort (0–65535), otherwise
    /// ushort.Parse throws. A null argument throws NullReferenceException on the comparison that
    /// follows.
    /// </summary>
    public void SetParamSelectionList(string paramList)
    {
      this.paramSelectionList = new List<ushort>();
      if (paramList == "@")
        return;
      foreach (string s in paramList.Split(new char[1]
      {
        ','
      }, StringSplitOptions.RemoveEmptyEntries))
        this.paramSelectionList.Add(ushort.Parse(s, (IFormatProvider) CultureInfo.InvariantCulture));
    }
    protected SParameter()
    {
    }
    /// <summary>
    /// UnPackAttributeFlags is never called here. So although dwAttributeFlags is 16,
    /// ClearAttributeFlags leaves all the boolean flags false, including bEnumerated. The
    /// multiplier and divisor are set to 1, while base, offset and value are 0.
    /// </summary>
    public static SParameter CreateDummy(int nParamNum)
    {
      SParameter sparameter = new SParameter();
      sparameter.nParameterNumber = nParamNum;
      sparameter.strParameterName = "Reserved";
      sparameter.ParameterDescriptor = (DpiParameterDescriptor) 16;
      sparameter.dwAttributeFlags = 16U;
      sparameter.paramSelectionList = (List<ushort>) null;
      sparameter.ParameterExtendedDescriptor = (DpiParameterExtendedDescriptor) 0;
      sparameter.strIndirectZeroText = string.Empty;
      sparameter.strEngUnits = string.Empty;
      sparameter.strInitValue = string.Empty;
      sparameter.strMinValue = string.Empty;
      sparameter.strMaxValue = string.Empty;
      sparameter.nDataType = DtlsDataType.UNKNOWN;
      sparameter.strAttributeFlags = string.Empty;
      sparameter.nAccessLevel = 0;
      sparameter.nHelpInstance = 0;
      sparameter.nMinScaleParameter = 0;
      sparameter.nMaxScaleParameter = 0;
      sparameter.nDefaultScaleParameter = 0;
      sparameter.nMultParameter = 0;
      sparameter.nDivParameter = 0;
      sparameter.nBaseParameter = 0;
      sparameter.nOffsetParameter = 0;
      sparameter.strMultValue = string.Empty;
      sparameter.strDivValue = string.Empty;
      sparameter.strBaseValue = string.Empty;
      sparameter.strOffsetValue = string.Empty;
      sparameter.nConversionCode = 0;
      sparameter.nPrecision = 0;
      sparameter.dwInitValue = 0U;
      sparameter.dwMinValue = 0U;
      sparameter.dwMaxValue = 0U;
      sparameter.dwMultValue = 1U;
      sparameter.dwDivValue = 1U;
      sparameter.dwBaseValue = 0U;
      sparameter.dwOffsetValue = 0U;
      sparameter.dwValue = 0U;
      sparameter.ClearAttributeFlags();
      return sparameter;
    }
  }
}
