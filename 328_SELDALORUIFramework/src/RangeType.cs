/*
 * Lists three range kinds: discrete, bounded numeric and unbounded.
 */
namespace SELDALOR.UI.Framework
{
    public enum RangeType
    {
        Discrete,
        BoundedNumeric,
        Unbounded
    }
}
