using LORLEVEX.Model.DPI.BasicParameters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class Stream_BaseParameterData
  {
    public SortedDictionary<int, SParameter> ParameterData;

    /// <summary>
    /// Applies an extended record of the form "number;zeroText;descriptor;list" to a parameter that
    /// already exists. It returns false for empty input or an unknown number, and throws when
    /// ParameterData is null or fields are missing.
    /// </summary>
    public bool SetExtendedParameterData(string extendedData)
    {
      if (string.IsNullOrEmpty(extendedData))
        return false;
      string[] strArray = extendedData.Split(new char[1]
      {
        ';'
      }, StringSplitOptions.RemoveEmptyEntries);
      if (strArray.Length == 0)
        return false;
      int int32 = int.Parse(strArray[0], (IFormatProvider) CultureInfo.InvariantCulture);
      SParameter parameter;
      if (!this.ParameterData.TryGetValue(int32, out parameter))
        return false;
      // "@" marks empty text, because empty fields are dropped by the split.
      parameter.strIndirectZeroText = strArray[1] == "@" ? string.Empty : strArray[1];
      // The descriptor is parsed as decimal, unlike the hex fields of the definition record.
      parameter.ParameterExtendedDescriptor = (DpiParameterExtendedDescriptor) (int) uint.Parse(strArray[2], (IFormatProvider) CultureInfo.InvariantCulture);
      parameter.SetParamSelectionList(strArray[3]);
      return true;
    }
  }
}
