/*
 * Holds the single security event a subscriber can pick: a change to the right list.
 */
namespace JALROTIX.PVcBridgePackage.Interfaces.PVcEventPublisher
{
    public enum PVcSecurityManagerEventType
    {
        RightListChanged
    }
}
