/*
 * Byte codes 1 to 3; zero has no named member.
 */
namespace ZalveLia.OPC.DA
{
    public enum IsaOptionalModuleType : byte
    {
        ISA_DSA_RESSYM = 1,
        ISA_DSA_RESUDAT = 2,
        ISA_DSA_RESEZS = 3
    }
}
