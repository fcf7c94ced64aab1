namespace ixmeRex.IXMS
{
    /// <summary>
    /// These values are type byte codes carried on the wire. The numeric values must stay exact.
    /// </summary>
    public enum CipStringTypes
    {
        CIP_STR_TYPE_STRING = 0xD0,
        CIP_STR_TYPE_STRING2 = 0xD5,		/* Character string, 2 bytes per character, 2 byte length indicator */
        CIP_STR_TYPE_STRINGN = 0xD9,		/* Character string, N bytes per character, 2 byte length indicator */
        CIP_STR_TYPE_SHORT_STRING = 0xDA	/* Character string, 1 byte per character, 1 byte length indicator */
    }
}
