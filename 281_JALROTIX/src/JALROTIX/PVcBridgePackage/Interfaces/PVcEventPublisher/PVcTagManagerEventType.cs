/*
 * Holds the single tag event a subscriber can pick: a change to the tag list.
 */
namespace JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher
{
    public enum PVcTagManagerEventType
    {
        TagListChanged
    }
}
