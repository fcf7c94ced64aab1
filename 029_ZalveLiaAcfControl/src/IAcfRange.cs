/*
 * A pair of settable 64-bit bounds, Lower and Upper.
 */
namespace ZalveLia.Acf.Control
{
    public interface IAcfRange
    {
        long Lower { get; set; }

        long Upper { get; set; }
    }
}
