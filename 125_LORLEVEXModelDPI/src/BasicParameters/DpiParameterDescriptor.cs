using System;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.Properties;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// Describes DPI parameter's properties. The CIP Attribute is named "Descriptor" or "Descriptor2"
    /// </summary>
    [CLSCompliant(false)]
    [Flags]
    public enum DpiParameterDescriptor : uint
    {
        /// <summary>
        /// Bit 0 of the three bit data type.
        /// </summary>
        DataTypeBit1 = 1 << 0,
        /// <summary>
        /// Bit 1 of the three bit data type.
        /// </summary>
        DataTypeBit2 = 1 << 1,
        /// <summary>
        /// Bit 2 of the three bit data type.
        /// </summary>
        DataTypeBit3 = 1 << 2,
        /// <summary>
        /// The data type is six bits: bits 0-2 here plus bits 16-18 as the high part. Value = (d
        /// &amp; 7) | (((d &gt;&gt; 16) &amp; 7) &lt;&lt; 3). For example, d = 0x10006 gives 6 | (1
        /// &lt;&lt; 3) = 14. Read both groups together, or extended types shrink to their low three
        /// bits.
        /// </summary>
        SignType = 1 << 3,
        /// <summary>
        /// Indicates whether the paramter is hidden or not.
        /// </summary>
        Hidden = 1<<4,
        /// <summary>
        /// Indicates that this cannot be a Datalink Sink.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources),"Descriptor_NotLinkSinkDisplayName")]
        NotALinkSink = 1 <<5,
        /// <summary>
        /// Indicates that this is not recallable from the device
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "Descriptor_NotNVSRecallableDisplayName")]
        NotRecallable = 1<<6,
        //Indicates whether this parameter has Enumerated Values (of BitEnum)
        /// <summary>
        /// Indicates that this parameter has enumerated values (BitEnum also included).
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "Descriptor_ENUMTextDisplayName")]
        Enum = 1<<7,
        //Indicates whether this parameter is writable while the Drive is online
        /// <summary>
        /// Indicates that this parameter is writable while connected.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "Descriptor_WritableDisplayName")]
        Writable = 1<<8,
        /// <summary>
        /// Indicates that this parameter is not writable while the drive is communicating in run mode (not idle).
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "Descriptor_NotWritableInRunDisplayName")]
        NotWritableWhenEnabled = 1<<9,
        /// <summary>
        /// The decimal places to show are (d &gt;&gt; 12) &amp; 0xF from the four bits below. For
        /// example, d = 0x3000 gives 3 places. No other flag may use bits 12-15.
        /// </summary>
        Instance = 1<<10,
        /// <summary>
        /// Indicates that this enumerated items follow BIT ENUMERATION standard.
        /// </summary>
        UsesBitEnumMask = 1<<11,
        /// <summary>
        /// Represents 4 bits for the number of decimal places to show from 0-15 decimal places.
        /// </summary>
        DecimalPlaceBit0 = 1<<12,
        /// <summary>
        /// Represents 4 bits for the number of decimal places to show from 0-15 decimal places.
        /// </summary>
        DecimalPlaceBit1 = 1<<13,
        /// <summary>
        /// Represents 4 bits for the number of decimal places to show from 0-15 decimal places.
        /// </summary>
        DecimalPlaceBit2 = 1<<14,
        /// <summary>
        /// Represents 4 bits for the number of decimal places to show from 0-15 decimal places.
        /// </summary>
        DecimalPlaceBit3 = 1<<15,
        /// <summary>
        /// extends the 3 bit data type to 6 bits for a total of 64 possible data type values.
        /// </summary>
        ExtendedDataTypeBit4 = 1<<16,
        /// <summary>
        /// extends the 3 bit data type to 6 bits for a total of 64 possible data type values.
        /// </summary>
        ExtendedDataTypeBit5 = 1<<17,
        /// <summary>
        /// extends the 3 bit data type to 6 bits for a total of 64 possible data type values.
        /// </summary>
        ExtendedDataTypeBit6 = 1<<18,
        /// <summary>
        /// Bits 19 to 21 lie below the access-level bits at 22-24.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "Descriptor_OfflineEditDisplayName")]
        ParameterExists = 1<<19,
        /// <summary>
        /// The parameter is the one that matches the drive's reference (bit 20, the free bit).
        /// </summary>
        MatchesReference = 1<<20,
        [LocalizedDisplayName(typeof(Resources), "Descriptor_FormulaLinksDisplayName")]
        FormulaLink = 1<<21,
        /// <summary>
        /// represents the Access Levels from 0-7.
        /// </summary>
        AccessLevelBit1 = 1<<22,
        /// <summary>
        /// represents the Access Levels from 0-7.
        /// </summary>
        AccessLevelBit2 = 1<<23, 
        /// <summary>
        /// represents the Access Levels from 0-7.
        /// </summary>
        AccessLevelBit3 = 1<<24,
        /// <summary>
        /// The access level is (d &gt;&gt; 22) &amp; 7, read from the three bits above. For
        /// example, d = 0x00C00000 gives level 3. Flags from bit 25 up must stay clear of that
        /// field.
        /// </summary>
        WritableEnums = 1<<25,
        [LocalizedDisplayName(typeof(Resources), "Descriptor_NotLinkSourceDisplayName")]
        NotALinkSource = 1<<26,
        /// <summary>
        /// parameter is a Bit Enum with Enumerated Bits.
        /// </summary>
        EnhancedBitEnum = 1<<27,
        /// <summary>
        /// Paramter is an Enumeration with enumerated values where not all values can be enumerated.
        /// </summary>
        EnhancedEnum = 1<<28,
        /// <summary>
        /// This parameter has minmum and maximum values that are provided by the Minimum &amp; Maximum CIP Attributes.
        /// </summary>
        UsesDpiLimitsObject = 1<<29,
        /// <summary>
        /// This parameter has an Extended Descriptor CIP Attribute.
        /// </summary>
        ExtendedDescriptor = 1<<30,
        /// <summary>
        /// This parameter is always uploaded and downloaded from module.
        /// </summary>
        AlwaysUploadAndDownload = 1u<<31,
    }
}
