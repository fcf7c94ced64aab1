/*
 * Byte codes for device attribute data types: 1 to 6 for the scalar and string types, and 254 and
 * 255 for the two list types.
 */
namespace ixmeRex.DNP3Config
{
    public enum DNP3DeviceAttributeDataType : byte
    {
        VSTR = 1,
        UINT = 2,
        INT = 3,
        FLT = 4,
        OSTR = 5,
        BSTR = 6,
        U8BS8LIST = 254,
        U8BS8EXLIST = 255
    }
}
