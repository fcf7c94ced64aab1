/*
 * Two IEC standards, 61131 and 61499, given as values to choose between.
 */
namespace ZalveLia.Acf.Control
{
    public enum AcfIecStandard
    {
        Iec61131,

        Iec61499
    }
}
