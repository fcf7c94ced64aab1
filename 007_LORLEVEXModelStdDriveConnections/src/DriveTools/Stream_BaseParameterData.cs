/*
 * Holds the parsed parameters keyed by parameter number and applies extended records to them.
 * SetExtendedParameterData looks up the parameter named in field 0, then sets its indirect-zero
 * text, its extended descriptor and its selection list.
 */
using LORLEVEX.Model.DPI.BasicParameters;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class Stream_BaseParameterData
  {
    public SortedDictionary<int, SParameter> ParameterData;

    public bool SetExtendedParameterData(string extendedData)
    {
      if (string.IsNullOrEmpty(extendedData))
        return false;
      string[] fields = extendedData.Split(new char[1]
      {
        ';'
      }, StringSplitOptions.RemoveEmptyEntries);
      // Fewer than four non-empty fields throws rather than returning false.
      if (fields.Length == 0)
        return false;
      int parameterNumber = int.Parse(fields[0], (IFormatProvider) CultureInfo.InvariantCulture);
      SParameter parameter;
      // A record for a parameter number that has not been loaded is ignored and reported with
      // false. A null ParameterData throws instead.
      if (!this.ParameterData.TryGetValue(parameterNumber, out parameter))
        return false;
      // The placeholder "@" here means empty text.
      parameter.strIndirectZeroText = fields[1] == "@" ? string.Empty : fields[1];
      // Parsed as a decimal number, not hex, then reinterpreted through int, so values above
      // int.MaxValue keep their bit pattern.
      parameter.ParameterExtendedDescriptor = (DpiParameterExtendedDescriptor) (int) uint.Parse(fields[2], (IFormatProvider) CultureInfo.InvariantCulture);
      parameter.SetParamSelectionList(fields[3]);
      return true;
    }
  }
}
