/*
 * Converts a Time to milliseconds according to its unit; for example, 5 minutes gives 5 × 60 ×
 * 1000 = 300000. Any unit other than seconds, minutes, hours or days returns Value unchanged, as
 * though it were already in milliseconds.
 */
using Trending.Dto;

namespace Trending.Lanretec.Extensions
{
    public static class TimeExtensions
    {
        public static long ToMiliseconds(this Time time)
        {
            if (time.Unit == TimeUnit.Seconds)
            {
                return time.Value * 1000;
            }

            if (time.Unit == TimeUnit.Minutes)
            {
                return time.Value * 60 * 1000;
            }

            if (time.Unit == TimeUnit.Hours)
            {
                return time.Value * 60 * 60 * 1000;
            }

            if (time.Unit == TimeUnit.Days)
            {
                return time.Value * 24 * 60 * 60 * 1000;
            }

            return time.Value;
        }
    }
}
