/*
 * Parses a fixed-width hex record into a process display instance. Strings shorter than 24
 * characters give all zeros and empty text. Otherwise the first four characters are skipped,
 * characters 4–15 are read as three 4-digit hex numbers, and characters 16–23 are kept as custom
 * text. For example, "0064" at offset 8 sets nParameterNumber to 100.
 */
using System;
using System.Globalization;
namespace LORLEVEX.Model.StdDrive.Connections.DriveTools
{
  public class SProcessDisplayInstance
  {
    public int nInstanceNumber;
    public int nParameterNumber;
    public int nScaleFactor;
    public string strCustomText;
    public string strRawData;
    public SProcessDisplayInstance(string strProcessDispInst)
    {
      if (strProcessDispInst.Length < 24)
      {
        this.nInstanceNumber = 0;
        this.nParameterNumber = 0;
        this.nScaleFactor = 0;
        this.strCustomText = string.Empty;
        this.strRawData = string.Empty;
      }
      else
      {
        this.strRawData = strProcessDispInst;
        this.nInstanceNumber = int.Parse(strProcessDispInst.Substring(4, 4), NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
        this.nParameterNumber = int.Parse(strProcessDispInst.Substring(8, 4), NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
        this.nScaleFactor = int.Parse(strProcessDispInst.Substring(12, 4), NumberStyles.HexNumber, (IFormatProvider) CultureInfo.InvariantCulture);
        this.strCustomText = strProcessDispInst.Substring(16, 8);
      }
    }
  }
}
