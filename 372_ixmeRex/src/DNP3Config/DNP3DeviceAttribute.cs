/*
 * Converts one device attribute between XML-serializable fields and a byte record laid out as
 * variation code, data type code, one length byte, then the data bytes. Encode builds RawData from
 * VariationCode, DataTypeCode and the Data string, converted through StringHelper. Decode parses
 * RawData back into those three fields. Description, DataType and Length exist only for XML and
 * take no part in either conversion.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
using telvoTor.Utility;
using Element = System.Xml.XmlElement;

namespace ixmeRex.DNP3Config
{
  public class DNP3DeviceAttribute
  {
    byte variationCode;
    string description;
    string dataType;
    byte dataTypeCode;
    byte length;
    string data;
    byte[] rawData;

    [XmlIgnore]
    public byte[] RawData 
    {
      get { return rawData; }
      set { rawData = value; } 
    }
    [XmlAttribute("VariationCode")]
    public byte VariationCode 
    {
      get { return variationCode; }
      set { variationCode = value; } 
    }
    [XmlAttribute("Description")]
    public string Description 
    {
      get { return description; }
      set { description = value; } 
    }
    [XmlAttribute("DataType")]
    public string DataType 
    {
      get { return dataType; }
      set { dataType = value; } 
    }
    [XmlAttribute("DataTypeCode")]
    public byte DataTypeCode 
    {
      get { return dataTypeCode;}
      set { dataTypeCode = value; } 
    }
    [XmlAttribute("Length")]
    public byte Length 
    {
      get { return length; }
      set { length = value; } 
    }
    [XmlAttribute("Data")]
    public string Data 
    {
      get { return data; }
      set { data = value; } 
    }

    public DNP3DeviceAttribute()
    {
      variationCode = 0;
      description = "";
      dataType = "";
      dataTypeCode = 0;
      length = 0;
      data = "";
    }
    public void Encode()
    {
      byte[] byteData = new byte[0];

      // A Data string containing "none" anywhere gives an empty payload, so the record is just the
      // three header bytes.
      if (data.IndexOf("none") < 0)
        byteData = StringHelper.ConvertStringToByteArray(data);

      int bufferIdx = 0;
      int dataLength = 0;

      if (byteData != null)
        dataLength = byteData.Length;

      // The length is stored in a single byte, so longer payloads keep only their first 255 bytes.
      // For example, 300 data bytes encode as 3 + 255 = 258 bytes with a length byte of 255.
      if (dataLength > 255)
        dataLength = 255;

      int totalLength = 3 + dataLength;
      byte[] rawConfigData = new byte[totalLength];

      rawConfigData[bufferIdx] = variationCode;
      bufferIdx++;
      rawConfigData[bufferIdx] = dataTypeCode;
      bufferIdx++;
      rawConfigData[bufferIdx] = (byte)dataLength;
      bufferIdx++;

      Buffer.BlockCopy(byteData, 0, rawConfigData, bufferIdx, dataLength);
      bufferIdx += dataLength;

      rawData = rawConfigData;
    }
    public bool Decode()
    {
      // Any buffer shorter than the three header bytes is rejected.
      if (rawData.Length < 3)
        return false;

      int bufferIdx = 0;
      variationCode = rawData[bufferIdx];
      bufferIdx++;
      dataTypeCode = rawData[bufferIdx];
      bufferIdx++;

      int dataLength = rawData[bufferIdx];
      bufferIdx++;

      // A stated length longer than the bytes that follow fails: a length byte of 10 needs at
      // least 13 bytes in total. Bytes beyond the stated length are ignored.
      if (rawData.Length < bufferIdx + dataLength)
        return false;

      byte[] byteData = new byte[dataLength];

      Buffer.BlockCopy(rawData, bufferIdx, byteData, 0, dataLength);
      data = StringHelper.ConvertByteArrayToString(byteData);
      return true;
    }
  }
}
