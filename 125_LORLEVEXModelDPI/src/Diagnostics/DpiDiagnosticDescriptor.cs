using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.Diagnostics
{
  /// <summary>
  /// Bit layout of a diagnostic item's 32-bit descriptor word.
  /// </summary>
  [Flags]
  public enum DpiDiagnosticDescriptor : uint
  {
    /// <summary>
    /// Bits 0 to 2 form a 3-bit type code; read as (value &amp; 0x7).
    /// </summary>
    DataTypeBit1 = 0x0000001,
    DataTypeBit2 = 0x0000002,                 // These three bits are used to specify the data type of the parameter
    DataTypeBit3 = 0x0000004,
    SignType = 0x0000008,
    NotUsed = 0x0000010,
    NotUsed1 = 0x0000020,
    NotUsed2 = 0x0000040,
    Enum = 0x0000080,
    Writable = 0x0000100,
    NotWritableWhenEnabled = 0x0000200,
    NotUsed3 = 0x0000400,
    NotUsed4 = 0x0000800,
    /// <summary>
    /// Bits 12 to 15 give the decimal place count: (value &gt;&gt; 12) &amp; 0xF, so 0x2000 gives
    /// 2.
    /// </summary>
    DecimalPlaceBit0 = 0x0001000,
    DecimalPlaceBit1 = 0x0002000,             // These four bits are used to specify decimal place
    DecimalPlaceBit2 = 0x0004000,
    DecimalPlaceBit3 = 0x0008000,
    /// <summary>
    /// Bits 16 to 18 extend the data type code: (value &gt;&gt; 16) &amp; 0x7.
    /// </summary>
    ExtendedDataTypeBit4 = 0x0010000,
    ExtendedDataTypeBit5 = 0x0020000,         // These three bits specify the extended data type of the parameter
    ExtendedDataTypeBit6 = 0x0040000,
    NotUsed5 = 0x0080000,
    NotUsed6 = 0x0200000,
    NotUsed7 = 0x0400000,
    NotUsed8 = 0x0800000,
    NotUsed9 = 0x1000000,
    WritableEnums = 0x2000000,
    /// <summary>
    /// Set means the parameter cannot be mapped to a message.
    /// </summary>
    NotALinkSource = 0x4000000,           // A bit set to one indicates this parameter can not be mapped to a message. A zero indicates this parameter can be mapped
    NotUsed11 = 0x8000000,
    NotUsed12 = 0x10000000,
    NotUsed13 = 0x20000000,
    /// <summary>
    /// When set, an extended descriptor word follows.
    /// </summary>
    ExtendedDescriptor = 0x40000000,        // Parameter has one or more extended descriptors
    NotUsed14 = 0x80000000,                 // Reserved
  }

  [Flags]
  public enum DpiDiagnosticExtendedDescriptor : uint
  {
    /// <summary>
    /// Bits 16 to 19 of the extended word give the maximum floating-point decimals: (value &gt;&gt;
    /// 16) &amp; 0xF.
    /// </summary>
    FpMaxDecimalsBit0 = 0x00010000,
    FpMaxDecimalsBit1 = 0x00020000,
    FpMaxDecimalsBit2 = 0x00040000,
    FpMaxDecimalsBit3 = 0x00080000,
  }
}
