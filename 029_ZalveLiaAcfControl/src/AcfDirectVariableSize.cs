/*
 * The sizes a direct variable's Size takes, with Any as zero.
 */
namespace ZalveLia.Acf.Control
{
    public enum AcfDirectVariableSize
    {
        Any = 0,

        X = 88,

        B = 66,

        W = 87,

        D = 68,

        L = 76,
    }
}
