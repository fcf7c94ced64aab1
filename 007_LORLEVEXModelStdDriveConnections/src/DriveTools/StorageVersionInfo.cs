/*
 * Plain property bag for a storage version number along with file version, date and time text.
 */
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class StorageVersionInfo
  {
    public int StorageVersion { get; set; }

    public string FileVersion { get; set; }

    public string Date { get; set; }

    public string Time { get; set; }
  }
}
