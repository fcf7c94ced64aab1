/*
 * Container for fixed configuration blocks and two descriptor words. The constructor starts them
 * at zero and null.
 */
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class Stream_ConfigObjectData
  {
    public int nNumFixedBlocks;
    public uint nDescriptor;
    public uint nVirtualofDualDescriptor;
    public byte[] bFixedConfigBlocks;

    public Stream_ConfigObjectData()
    {
      this.nDescriptor = 0U;
      this.nVirtualofDualDescriptor = 0U;
      this.nNumFixedBlocks = 0;
      this.bFixedConfigBlocks = (byte[]) null;
    }
  }
}
