/*
 * The six comparison operators, numbered 0 to 5 in order.
 */
namespace Trending.Dto
{
    public enum ConditionOperator
    {
        Equal = 0,
        NotEqual = 1,
        LessThan = 2,
        LessThanOrEqual = 3,
        GreaterThan = 4,
        GreaterThanOrEqual = 5
    }
}
