/*
 * Units for a sample rate, numbered 1 to 5 like TimeUnit.
 */
namespace Trending.Dto
{
    public enum SampleRateUnits
    {
        MilliSeconds = 1,
        Seconds = 2,
        Minutes = 3,
        Hours = 4,
        Days = 5

    }
}
