/*
 * Serial parity setting as a byte: 0 none, 1 odd, 2 even.
 */
namespace ixmeRex.IXMS
{
    public enum IXMSSerialParity : byte
    {
        None = 0x00,
        Odd = 0x01,
        Even = 0x02
    }
}
