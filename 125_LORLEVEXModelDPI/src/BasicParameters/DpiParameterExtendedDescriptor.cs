using System;
using System.Linq;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.Properties;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// These descriptors are from the ExtendeDescriptorEnum in Piccolo. Used for Configuration
    /// </summary>
    [Flags]
    public enum DpiParameterExtendedDescriptor : uint
    {
        /// <summary>
        /// Indicates that the parameter with this descriptor has a digital indirect selector.
        /// </summary>
        [LocalizedDisplayName(typeof(Resources), "ExtDescriptor_DigitalIndirectSelectorDisplayName")]
        IndirectMode = 1 << 0,
        /// <summary>
        /// 00   Bit allows the parameter with this descriptor to indirectly select an analog input (or tie).
        /// </summary>
        Indirect00_AnalogInput = 1 << 1,
        /// <summary>
        /// 01   Bit allows the parameter with this descriptor to indirectly select a digital input (or tie).
        /// </summary>
        Indirect01_DigitalInput = 1 << 2,
        /// <summary>
        /// 02	  Bit allows the parameter with this descriptor to indirectly select a feedback device (or tie).
        /// </summary>
        Indirect02_Feedback = 1 << 3,
        /// <summary>
        /// 03	  Bit allows the parameter with this descriptor to indirectly select a analog output (or tie).
        /// </summary>
        Indirect03_AnalogOutput = 1 << 4,
        /// <summary>
        /// 04	  Bit allows the parameter with this descriptor to indirectly select a digital output (or tie).
        /// </summary>
        Indirect04_DigitalOutput = 1 << 5,
        /// <summary>
        /// Indirect NN is held in bit NN + 1 because bit 0 is IndirectMode. These are individual
        /// flags, so several selector kinds can be allowed at once.
        /// </summary>
        Indirect05 = 1 << 6,
        Indirect06 = 1 << 7,
        Indirect07 = 1 << 8,
        Indirect08 = 1 << 9,
        Indirect09 = 1 << 10,
        Indirect10 = 1 << 11,
        Indirect11 = 1 << 12,
        Indirect12 = 1 << 13,
        Indirect13 = 1 << 14,
        Indirect14_ParamSpecific = 1 << 15,
        /// <summary>
        /// The four FpMaxDecimals bits form a 0-15 count read as (e &gt;&gt; 16) &amp; 0xF. For
        /// example, e = 0x50000 gives 5. The flags at bit 20 and above must stay out of this field.
        /// </summary>
        FpMaxDecimalsBit0 = 1 << 16,
        FpMaxDecimalsBit1 = 1 << 17,
        FpMaxDecimalsBit2 = 1 << 18,
        FpMaxDecimalsBit3 = 1 << 19,
        [LocalizedDisplayName(typeof(Resources), "ExtDescriptor_ParameterReferenceDisplayName")]
        ExtendedParameterRef = 1 << 20,
        [LocalizedDisplayName(typeof(Resources), "ExtDescriptor_UsesRatingTableObjectDisplayName")]
        UsesRatingTableObject = 1 << 21,
        [LocalizedDisplayName(typeof(Resources), "ExtDescriptor_WritableReferencedParametersDisplayName")]
        WritableReferencedParam = 1 << 22,
        [LocalizedDisplayName(typeof(Resources), "ExtDescriptor_AllowsDisableSelectionDisplayName")]
        DisallowZero = 1 << 23,
        [LocalizedDisplayName(typeof(Resources), "ExtDescriptor_DatalinkOutDisplayName")]
        DatalinkOut = 1 << 24  ,
        [LocalizedDisplayName(typeof(Resources), "ExtDescriptor_DatalinkInDisplayName")]
        DatalinkIn = 1 << 25,
        [LocalizedDisplayName(typeof(Resources), "ExtDescriptor_NotWritableWhileIOActiveDisplayName")]
        NotWritableWhileIOActive = 1 << 26,
        CommandParameter = 1 << 27,
        CurrentValueIsDefault = 1 << 28,
        UseZeroText = 1<<29,
        /// <summary>
        /// Bit 31 is unassigned in this uint enum, so a new flag there must be written as 1u
        /// &lt;&lt; 31.
        /// </summary>
        NotDatalinkIn = 1<<30,
    }
}
