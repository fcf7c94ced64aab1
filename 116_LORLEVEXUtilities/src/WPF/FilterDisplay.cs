/*
 * NumberAndText is 3, the bitwise OR of NumberOnly (1) and TextOnly (2).
 */
namespace LORLEVEX.Utilities.WPF
{
    public enum FilterDisplay
    {
        NumberOnly = 1,
        TextOnly = 2,
        NumberAndText = 3
    }
}
