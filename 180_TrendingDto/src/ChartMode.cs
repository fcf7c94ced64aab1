/*
 * The three ways of laying out charts, numbered from 1.
 */
namespace Trending.Dto
{
    public enum ChartMode
    {
        Single = 1,
        Stacked = 2,
        Overlaid = 3
    }
}
