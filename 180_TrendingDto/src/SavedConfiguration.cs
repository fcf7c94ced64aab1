/*
 * Stores the last and next trend configurations with an integer release version.
 */
namespace Trending.Dto
{
    public class SavedConfiguration
    {
        public TrendConfiguration LastCaptureConfiguration { get; set; }
        public TrendConfiguration NextCaptureConfiguration { get; set; }
        public int ReleaseVersion { get; set; }
    }
}
