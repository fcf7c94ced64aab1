/*
 * Symbol table sections, with NONE as zero and the default.
 */
namespace ZalveLia.OPC.DA
{
    public enum SymbolTableSection
    {
        NONE = 0,
        MAIN = 1,
        POU = 2,
        TYPE = 3,
        VARIABLE = 4
    }

}
