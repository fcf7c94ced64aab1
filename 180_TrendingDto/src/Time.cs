/*
 * A long count that is read together with its TimeUnit.
 */
namespace Trending.Dto
{
    public class Time
    {
        public long Value { get; set; }
        public TimeUnit Unit { get; set; }
    }
}
