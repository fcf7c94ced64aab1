/*
 * Holds a serial number and a manufacture date, both as integers.
 */
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class Stream_MfgData
  {
    public int lSerialNumber;
    public int lDateOfManufacture;
  }
}
