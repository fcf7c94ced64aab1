/*
 * Stores which DNP3 critical function codes are enabled, as two flags kept as XML attributes and
 * as a raw byte list. Encode turns the flags into RawData: a fixed list of codes, plus 1 when Read
 * is set and 129 when Response is set. Decode does the reverse, setting the two flags from whether
 * RawData contains 1 and 129.
 */
using System.Xml;
using System.Xml.Serialization;
using telvoTor.Utility;
using Element = System.Xml.XmlElement;

namespace ixmeRex.DNP3Config
{
  public class DNP3CriticalFunctionList
  {
    // member variables
    byte[] rawData;
    bool read;
    bool response;

    // properties
    [XmlIgnore]
    public byte[] RawData
    {
      get { return rawData; }
      set { rawData = value; }
    }
    [XmlAttribute("Read")]
    public bool Read
    {
      get { return read; }
      set { read = value; }
    }
    [XmlAttribute("Response")]
    public bool Response
    {
      get { return response; }
      set { response = value; }
    }

    // constructors
    public DNP3CriticalFunctionList()
    {
      read = false;
      response = false;
    }

    // class methods
    public void Encode()
    {
      // start with critical functions the are always enabled
      byte[] data = new byte[] { 2, 3, 4, 5, 6, 13, 14, 16, 17, 18, 19, 20, 21, 24, 25, 26, 27, 28, 29, 30, 31 };

      // The fixed list holds 21 codes, so RawData ends up with 21 bytes when neither flag is set,
      // 22 with one flag and 23 with both.
      if (read == true)
        ArrayHelper.AppendToArray(ref data, 1);
      if (response == true)
        ArrayHelper.AppendToArray(ref data, 129);

      rawData = data;
    }
    public bool Decode()
    {
      // Only the two optional codes are checked, and the fixed codes are ignored. This returns
      // true even when RawData is null, leaving both flags false.
      read = IsFunctionInList(1);
      response = IsFunctionInList(129);

      return true;
    }
    bool IsFunctionInList(byte function)
    {

      if (rawData == null)
        return false;

      byte[] criticalFunctions = rawData;
      foreach (byte data in criticalFunctions)
      {
        if (function == data)
          return true;
      }
      return false;
    }

  }
}
