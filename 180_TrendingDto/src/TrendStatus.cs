/*
 * Trend states, numbered 0 (Armed) to 6 (Running).
 */
namespace Trending.Dto
{
    public enum TrendStatus
    {
        Armed, Triggered, Failed, Overflowed, Stopped, NotStarted, Running
    }
}
