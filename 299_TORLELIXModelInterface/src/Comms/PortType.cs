/*
 * Byte codes for the connection port: none (0), USB or Ethernet.
 */
namespace TORLELIX.ModelInterface.Comms
{
    public enum PortType : byte
    {
        None = 0x00,
        USB = 0x01,
        Ethernet = 0x02,
    }

   
}
