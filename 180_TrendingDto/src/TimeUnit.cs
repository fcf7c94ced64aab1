/*
 * Time units numbered 1 to 5; the default 0 names no unit.
 */
namespace Trending.Dto
{
    public enum TimeUnit
    {
        Milliseconds = 1,
        Seconds = 2,
        Minutes = 3,
        Hours = 4,
        Days = 5

    }
}
