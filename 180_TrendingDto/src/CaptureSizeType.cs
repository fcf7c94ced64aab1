/*
 * Says which unit a capture size uses; 0 is not a member.
 */
namespace Trending.Dto
{
    public enum CaptureSizeType
    {
        Time = 1,
        Samples = 2
    }
}
