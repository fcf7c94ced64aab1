/*
 * Names the screen events a subscriber can pick: screen number or name changes, screens added or
 * deleted, and UDOs added or deleted.
 */
namespace JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher
{
    public enum PVcScreenManagerEventType
    {
        ScreenNumberChanged,
        ScreenNameChanged,
        ScreenAdded,
       ScreenDeleted,
       UDOAdded,
       UDODeleted
    }
}
