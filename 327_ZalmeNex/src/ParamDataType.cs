namespace ZalmeNex
{
    /// <summary>
    /// Data types of a parameter as the device access keeps them (ParamData.GetDataSize gives
    /// their sizes: 1, 2 or 4 bytes).
    /// </summary>
    public enum ParamDataType
    {
        byteParam,
        float8Param,
        short8Param,
        ushort8Param,
        ralong8Param,
        boolArray8Param,
        shortParam,
        ushortParam,
        short16Param,
        ushort16Param,
        ushortParam2,
        longParam,
        ulongParam,
        long32Param,
        ulong32Param,
        boolArray32Param,
        chargeRatingParam
    }
}
