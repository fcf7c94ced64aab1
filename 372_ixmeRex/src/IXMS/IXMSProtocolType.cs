/*
 * Protocol selection, with None as 0 and three protocols numbered 1 to 3.
 */
namespace ixmeRex.IXMS
{
    public enum IXMSProtocolType
    {
        None = 0,
        Enron = 1,
        Standard = 2,
        DNP3 = 3
    }
}
