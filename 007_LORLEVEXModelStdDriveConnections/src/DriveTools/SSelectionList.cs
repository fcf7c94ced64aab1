/*
 * Builds a list of selectable parameters from a comma-separated text list read in pairs: a
 * "number-name" entry followed by an access level.
 */
using LORLEVEX.Model.DPI.BasicParameters;
using System;
using System.Collections.Generic;
using System.Globalization;
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class SSelectionList
  {
    public DpiParameterExtendedDescriptor descriptorBitValue;
    public List<SSelectionParamInfo> parameterList;
    public string strRawParamList;
    public SSelectionList(DpiParameterExtendedDescriptor descriptorVal, string paramList)
    {
      this.descriptorBitValue = descriptorVal;
      this.strRawParamList = paramList;
      string[] entries = paramList.Split(new char[1]
      {
        ','
      }, StringSplitOptions.RemoveEmptyEntries);
      List<SSelectionParamInfo> selectionParamInfoList = new List<SSelectionParamInfo>();
      // Pairs are consumed two at a time. For example, "12-Speed,3" becomes parameter 12, name
      // "Speed" and access 3. An odd number of entries throws on entries[index + 1], and an entry
      // without "-" throws in Substring.
      for (int index = 0; index < entries.Length; index += 2)
      {
        string numberText = entries[index].Substring(0, entries[index].IndexOf("-", StringComparison.OrdinalIgnoreCase));
        // Only the first "-" splits the entry, so a name may itself contain hyphens.
        string parameterName = entries[index].Substring(entries[index].IndexOf("-", StringComparison.OrdinalIgnoreCase) + 1, entries[index].Length - entries[index].IndexOf("-", StringComparison.OrdinalIgnoreCase) - 1);
        selectionParamInfoList.Add(new SSelectionParamInfo(int.Parse(numberText, (IFormatProvider) CultureInfo.InvariantCulture), parameterName, int.Parse(entries[index + 1], (IFormatProvider) CultureInfo.InvariantCulture)));
      }
      this.parameterList = selectionParamInfoList;
    }
  }
}
