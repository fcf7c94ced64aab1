/*
 * Names each attribute bit of a parameter's 32-bit attribute word as a uint constant, one power of
 * two per flag, so callers combine flags with | and test them with &.
 */
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools;

public class DTLSParameterAttributeDefines
{
    /// <summary>
    /// Each value sets exactly one bit, from bit 0 here up to bit 25 at the end, so testing
    /// (attribs &amp; _PARAMETER_ATTRIB_Hidden) != 0 checks only bit 1.
    /// </summary>
    public const uint _PARAMETER_ATTRIB_NotSigned = 1U;
    public const uint _PARAMETER_ATTRIB_Hidden = 2U;
    public const uint _PARAMETER_ATTRIB_Linkable = 4U;
    public const uint _PARAMETER_ATTRIB_EEFlag = 8U;
    public const uint _PARAMETER_ATTRIB_Enumerated = 16U;
    public const uint _PARAMETER_ATTRIB_Write = 32U;
    public const uint _PARAMETER_ATTRIB_RunEdit = 64U;
    public const uint _PARAMETER_ATTRIB_ValueIsParameter = 128U;
    public const uint _PARAMETER_ATTRIB_Reserved1 = 256U;
    public const uint _PARAMETER_ATTRIB_PARAMETERExists = 512U;
    public const uint _PARAMETER_ATTRIB_UnicodeText = 1024U;
    public const uint _PARAMETER_ATTRIB_FormulaLinks = 2048U;
    public const uint _PARAMETER_ATTRIB_WritableEnum = 4096U;
    public const uint _PARAMETER_ATTRIB_Edit = 8192U;
    public const uint _PARAMETER_ATTRIB_BitEnumerated = 16384U;
    public const uint _PARAMETER_ATTRIB_Read = 32768U;
    public const uint _PARAMETER_ATTRIB_KeyParameter = 65536U;

    public const uint _PARAMETER_ATTRIB_Sink = 131072U;
    public const uint _PARAMETER_ATTRIB_Source = 262144U;
    public const uint _PARAMETER_ATTRIB_EnhancedBitEnum = 524288U;
    public const uint _PARAMETER_ATTRIB_EnhancedEnum = 1048576U;
    /// <summary>
    /// Bit 21 (2097152) has no name in this class; this constant is bit 22.
    /// </summary>
    public const uint _PARAMETER_ATTRIB_ExtendedDescriptor = 4194304U;
    public const uint _PARAMETER_ATTRIB_AlwaysUploadDownload = 8388608U;
    public const uint _PARAMETER_ATTRIB_ValueRefreshed = 16777216U;
    public const uint _PARAMETER_ATTRIB_DownloadFlag = 33554432U;
}
