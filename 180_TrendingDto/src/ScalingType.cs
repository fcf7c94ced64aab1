/*
 * Axis scaling choice; an unset value is 0, which is not a member.
 */
namespace Trending.Dto
{
    public enum ScalingType
    {
        Automatic = 1,
        Manual = 2
    }
}
