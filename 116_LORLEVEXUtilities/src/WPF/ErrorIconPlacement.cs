/*
 * Positions are numbered 0 to 3 in left-to-right order: outside, inside, inside, outside.
 */
namespace LORLEVEX.Utilities.WPF
{
    public enum ErrorIconPlacement
    {
        OutsideLeft = 0,
        InsideLeft = 1,
        InsideRight = 2,
        OutsideRight = 3
    }
}
