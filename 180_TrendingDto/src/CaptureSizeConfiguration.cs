/*
 * Pairs a capture length in seconds with a size count.
 */
namespace Trending.Dto
{
    public class CaptureSizeConfiguration
    {
        public long TimeInSeconds { get; set; }
        public long Size { get; set; }
    }
}
