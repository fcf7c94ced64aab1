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

    /// <summary>
    /// Expects six fields. A non-numeric field leaves zero in that field, but fewer than six fields
    /// throws IndexOutOfRangeException. Empty input leaves all counts at zero.
    /// </summary>
    public Stream_DataTableStatistics(string strDataTableStatistics)
    {
      this.strRawData = strDataTableStatistics;
      string[] strArray = strDataTableStatistics.Split(new char[1]
      {
        ';'
      }, System.StringSplitOptions.RemoveEmptyEntries);
      if (strArray.Length == 0)
        return;
      int.TryParse(strArray[0], out this.nBaseParameters);
      int.TryParse(strArray[1], out this.nPortAParameters);
      int.TryParse(strArray[2], out this.nPortBParameters);
      int.TryParse(strArray[3], out this.nTotalParameters);
      int.TryParse(strArray[4], out this.nTotalSinks);
      int.TryParse(strArray[5], out this.nLastParameterNumber);
    }
  }
}
