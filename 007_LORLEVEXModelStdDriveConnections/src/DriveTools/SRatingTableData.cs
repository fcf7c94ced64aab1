/*
 * Plain holder for a rating table file and its code and option values.
 */
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class SRatingTableData
  {
    public int nRatingOptionBitMask;
    public byte[] bRatingTableFile;
    public int nRatingCode;
    public int nRatingOptions;
  }
}
