namespace ixmeRex.ZalveLia
{
    /// <summary>
    /// To read an analog value reg  -> read Int
    /// To read an discrete value reg -> read UInt
    /// </summary>
    public enum ZalveLiaTagDataType : byte
    {
        /// <summary>
        /// Values are implicit byte positions from BOOL as 0 onward, so inserting or reordering
        /// members renumbers every later type, including all DNP3 kinds. Forty members fit easily
        /// within the byte range.
        /// </summary>
        BOOL, SINT, USINT, INT, UINT, DINT, UDINT, REAL, TIME, DATE, LINT, ULINT, LREAL,
        STRING, STRUCT, BLOCK, WORD, DWORD, LWORD, BYTE, DNP3_Value8Time48, DNP3_Value8Time16,
        DNP3_Value2, DNP3_CROB, DNP3_PCB, DNP3_Status8Time48, DNP3_Flag8Value32,
        DNP3_Flag8Value16, DNP3_Flag8Value32Time48, DNP3_Flag8Value16Time48, DNP3_Flag8ValueSingle,
        DNP3_Flag8ValueDouble, DNP3_Flag8ValueSingleTime48, DNP3_Flag8ValueDoubleTime48, DNP3_Value32Control8,
        DNP3_Value16Control8, DNP3_ValueSingleControl8, DNP3_ValueDoubleControl8, DNP3_AbsTime48Interval32, DNP3_StartTime48Value32Units8
    }
}
