/*
 * Names int service codes; None is zero, and DpiGet and DpiSet are adjacent.
 */
namespace LORLEVEX.Utilities.Message
{
    public enum DpiService : int
    {
        None = 0x00,
        DpiGet = 0x62,
        DpiSet = 0x63,
    }
}
