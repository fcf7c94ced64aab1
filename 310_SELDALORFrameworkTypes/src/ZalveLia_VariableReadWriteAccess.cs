/*
 * Read and Write use separate bits, so ReadWrite (3) equals Read | Write.
 */
namespace SELDALOR.Framework.Types
{
    public enum ZalveLia_VariableReadWriteAccess
    {
        Read = 1,
        Write = 2,
        ReadWrite = 3,
    }
}
