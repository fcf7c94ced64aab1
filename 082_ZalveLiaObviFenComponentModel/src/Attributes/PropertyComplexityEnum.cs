/*
 * Defines three complexity levels, Basic through Advanced, valued zero to two.
 */
namespace ZalveLia.ObviFen.ComponentModel.Attributes
{
    [Isa5ConfigKey("PropertyWindowVisibilityComplexity")]
    public enum PropertyComplexityEnum
    {
        Basic = 0,
        Detailed = 1,
        Advanced = 2
    }
}
