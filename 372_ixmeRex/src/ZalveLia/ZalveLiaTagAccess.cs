/*
 * Tag access mode as a byte: 0 read, 1 read-write, 2 write.
 */
namespace ixmeRex.ZalveLia
{
    public enum ZalveLiaTagAccess : byte
    {
        Read = 0,
        ReadWrite = 1,
        Write = 2
    }
}
