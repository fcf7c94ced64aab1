/*
 * Trigger kinds numbered 1 to 4, from Manual.
 */
namespace Trending.Dto
{
    public enum TriggerType
    {
        Manual = 1,
        Analog,
        Bit,
        Time
    }
}
