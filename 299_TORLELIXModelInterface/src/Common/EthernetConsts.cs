/*
 * Integer constants for Ethernet: a present-interface type value and the supported module slot
 * index.
 */
namespace TORLELIX.ModelInterface.Common
{
    public static class EthernetConsts
    {
        public const int EthernetPresentInterfaceTypeValue = 2;
        public const int EthernetModuleSupportedSlotIndex = 0;
    }
}
