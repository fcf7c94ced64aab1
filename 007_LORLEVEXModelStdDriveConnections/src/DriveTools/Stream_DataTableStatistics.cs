/*
 * Parses a semicolon-separated statistics record into six parameter counts, in order: base, port
 * A, port B, total, sinks and last parameter number. int.TryParse uses the current culture and
 * sets a field to 0 when its text is not a number. A record with fewer than six non-empty fields
 * throws IndexOutOfRangeException.
 */
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class Stream_DataTableStatistics
  {
    public string strRawData;
    public int nBaseParameters;
    public int nPortAParameters;
    public int nPortBParameters;
    public int nTotalParameters;
    public int nTotalSinks;
    public int nLastParameterNumber;

    public Stream_DataTableStatistics(string strDataTableStatistics)
    {
      this.strRawData = strDataTableStatistics;
      string[] fields = strDataTableStatistics.Split(new char[1]
      {
        ';'
      }, System.StringSplitOptions.RemoveEmptyEntries);
      if (fields.Length == 0)
        return;
      int.TryParse(fields[0], out this.nBaseParameters);
      int.TryParse(fields[1], out this.nPortAParameters);
      int.TryParse(fields[2], out this.nPortBParameters);
      int.TryParse(fields[3], out this.nTotalParameters);
      int.TryParse(fields[4], out this.nTotalSinks);
      int.TryParse(fields[5], out this.nLastParameterNumber);
    }
  }
}
