/*
 * DNP3 transport choice coded 0 to 2: none, Ethernet TCP or Ethernet UDP.
 */
namespace ixmeRex.IXMS
{
    public enum IXMSDNP3Type : byte
    {
        None = 0,
        EthernetTCP = 1,
        EthernetUDP = 2
    }
}
