/*
 * Immutable-by-convention triple of parameter number, name and access level, as produced by
 * SSelectionList.
 */
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class SSelectionParamInfo
  {
    public int nParamNumber;
    public string sParamName;
    public int nAccessLevel;
    public SSelectionParamInfo(int nParmNum, string sParmName, int nAccess)
    {
      this.nParamNumber = nParmNum;
      this.sParamName = sParmName;
      this.nAccessLevel = nAccess;
    }
  }
}
